/*
 * Tests the About form and the property inspector against the config that ControlTestConfig.Write
 * lays down before each test. About shows the config's text lines when the config sits at the
 * startup path, and its default text otherwise. The inspector test creates a StandardControl
 * inside a DesignSurface and puts values into the config that every control shares. A dialog
 * handler then reads and edits the inspector and presses OK. The test checks both the control and
 * the config file written on OK.
 */
using System;
using System.ComponentModel.Design;
using System.IO;
using System.Windows.Forms;
using SymbolFactoryDotNet;
using Xunit;

namespace SymbolFactory.Tests
{
	public class InspectorTests
	{
		public InspectorTests()
		{
			ControlTestConfig.Write();
		}

		private static Label LineLabel(Form form, string name)
		{
			// Looks the label up by its Name among the form's top-level controls; a missing name
			// gives null, and reading Text from it then throws.
			return (Label)form.Controls[name];
		}

		[Fact]
		public void AboutShowsConfigLinesOrDefaults()
		{
			// Inside AtStartupPath, the labels show the test config's lines; the second About,
			// created outside it, shows the default first line.
			ControlTestConfig.AtStartupPath(() =>
			{
				using (About about = new About())
				{
					about.Show();
					Assert.NotNull(about.Icon);
					Assert.Equal("Test Vendor Line", LineLabel(about, "Line1Label").Text);
					Assert.Equal("100 Example Street, Sample City, 00000, USA", LineLabel(about, "Line3Label").Text);
				}
			});
			using (About about = new About())
			{
				about.Show();
				Assert.Equal("Example Vendor Inc.", LineLabel(about, "Line1Label").Text);
			}
		}

		[Fact]
		public void InspectorStartsFromTheConfigAndOkWritesIt()
		{
			using (DesignSurface surface = new DesignSurface())
			{
				// Loading a Form as the root gives a designer host, so CreateComponent returns a
				// sited control whose designer is a PropertyDesigner.
				surface.BeginLoad(typeof(Form));
				IDesignerHost host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
				StandardControl control = (StandardControl)host.CreateComponent(typeof(StandardControl));
				PropertyDesigner designer = (PropertyDesigner)host.GetDesigner(control);
				SymbolConfig shared = control.GetConfig();
				shared.SetItem("DiscreteColorFillModeText", "Discrete from config");
				shared.SetItem("VisibleAnimationMode", "3");
				shared.SetItem("DemoTimerInterval", "700");
				object[] shown = null;
				// The handler runs when the inspector opens: it captures the starting values,
				// changes the handle, mode and interval, then presses OK.
				ControlTestConfig.OnDialog<PropertyInspector>(inspector =>
				{
					shown = new object[] { inspector.AnimationModeLabel.Text, inspector.AnimationModeComboBox.Items[1],
						inspector.AnimationModeComboBox.Items[2], inspector.AnimationModeComboBox.SelectedIndex, inspector.TimerInterval };
					((StandardControl)inspector.SelectedObject).SymbolHandle = 4242;
					inspector.AnimationModeComboBox.SelectedIndex = 2;
					inspector.TimerIntervalUpDown.Value = 500;
					inspector.OKButton.PerformClick();
				});
				try
				{
					designer.ShowPropertyInspector(designer, EventArgs.Empty);
				}
				finally
				{
					// The config is shared by every StandardControl of the process.
					control.GetConfig().SetItem("VisibleAnimationMode", "99");
				}

				// The inspector started from the shared config: item 2's text, mode 3 and interval
				// 700.
				Assert.Equal(new object[] { "Test caption", "Enable Analog Color Fill Animations", "Discrete from config", 3, 700 }, shown);
				Assert.Equal(4242, control.SymbolHandle);
				// On OK, the mode index 2 and interval 500 were written to the config file as
				// strings.
				SymbolConfig written = SymbolConfig.ReadConfig(ControlTestConfig.FileName);
				Assert.Equal("2", written.GetItemValue("VisibleAnimationMode"));
				Assert.Equal("500", written.GetItemValue("DemoTimerInterval"));
			}
		}
	}
}
