/*
 * Runs the controls' designer features on a real DesignSurface. The constructor writes the test
 * config, loads a Form as root component and shows its view in a window. Create then adds each
 * control through the designer host, so it gets a site and a PropertyDesigner. Dialogs opened by
 * verbs and actions are answered by ControlTestConfig.OnDialog timers while the call blocks.
 * Serialized designer code is compiled with CodeDom and run to show the drawing comes back.
 */
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.CSharp;
using SymbolFactoryDotNet;
using SymbolFactoryNetEngine;
using Xunit;

namespace SymbolFactory.Tests
{
	/// <summary>
	/// The designer's entry points, with the framework's own designer classes playing the host.
	/// </summary>
	public class DesignerTests : IDisposable
	{
		private readonly DesignSurface surface = new DesignSurface();
		private readonly Form window = new Form();
		private readonly IDesignerHost host;

		public DesignerTests()
		{
			ControlTestConfig.Write();
			// Loading the Form type makes a Form the root component, which Create adds controls
			// to.
			surface.BeginLoad(typeof(Form));
			host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
			Control view = (Control)surface.View;
			view.Dock = DockStyle.Fill;
			window.ClientSize = new Size(400, 400);
			window.Controls.Add(view);
			// Showing the window creates the design view's handles before any control is added.
			window.Show();
		}

		private T Create<T>(out PropertyDesigner designer) where T : Control
		{
			// CreateComponent sites the control under a name such as StandardControl1, which the
			// serialization test reuses as a field name.
			T control = (T)host.CreateComponent(typeof(T), typeof(T).Name + "1");
			((Control)host.RootComponent).Controls.Add(control);
			// DoEvents runs the messages queued by adding the control before its designer is
			// fetched.
			Application.DoEvents();
			designer = (PropertyDesigner)host.GetDesigner(control);
			return control;
		}

		public void Dispose()
		{
			window.Dispose();
		}

		[Fact]
		public void RunTimeShowPropertyPageOpensEachControlsDialogWhenAllowed()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			{
				bool opened = false;
				// The handler cancels the page so that ShowPropertyPage returns and the test goes
				// on.
				ControlTestConfig.OnDialog<OptionsPropertyPage>(page => { opened = true; page.CancelPageButton.PerformClick(); });
				control.ShowPropertyPage("SwtbOnly");
				Assert.True(opened);

				SymbolConfig shared = control.GetConfig();
				// With runtime pages not allowed, no dialog opens, so the watching timer is
				// stopped by hand.
				shared.SetItem("AllowPropertyPageRuntime", "0");
				try
				{
					opened = false;
					Timer timer = ControlTestConfig.OnDialog<Form>(form => { opened = true; form.Close(); });
					control.ShowPropertyPage("SwtbOnly");
					timer.Stop();
					Assert.False(opened);
				}
				finally
				{
					// The setting is restored because the config is read once a process and would
					// otherwise carry into later tests.
					shared.SetItem("AllowPropertyPageRuntime", "1");
				}
			}

			// The cutaway reads its config from the startup path, so the file is placed there only
			// for this block.
			ControlTestConfig.AtStartupPath(() =>
			{
				using (CutawayControl cutaway = new CutawayControl())
				using (new ControlTestHost(cutaway))
				{
					bool opened = false;
					ControlTestConfig.OnDialog<CutawayPropertyPage>(page => { opened = true; page.CancelPageButton.PerformClick(); });
					cutaway.ShowPropertyPage("SwtbOnly");
					Assert.True(opened);
				}
			});
			// Here the file is gone from the startup path, and the test expects no page to open.
			using (CutawayControl cutaway = new CutawayControl())
			{
				bool opened = false;
				Timer timer = ControlTestConfig.OnDialog<Form>(form => { opened = true; form.Close(); });
				cutaway.ShowPropertyPage("SwtbOnly");
				timer.Stop();
				Assert.False(opened);
			}
		}

		[Fact]
		public void PropertiesVerbAppliesTheChosenDrawing()
		{
			// Builds a category with handles from 600, holding a red square and then a blue
			// square, so the second one should carry handle 601.
			TestData.MakeCategoryOnce(AppDomain.CurrentDomain.BaseDirectory, "verb-test.cat2", 600, TestData.SquareXaml("#FFFF0000"), TestData.SquareXaml("#FF0000FF"));
			PropertyDesigner designer;
			StandardControl control = Create<StandardControl>(out designer);
			ControlTestConfig.OnDialog<OptionsPropertyPage>(page =>
			{
				page.CategoryTree.SelectByName("verb-test.cat2");
				page.SymbolView.SelectByIndex(1);
				page.OKButton.PerformClick();
			});
			// Verbs[0] opens the options page. The handler picks the second drawing and presses
			// OK, so the control takes handle 601.
			designer.Verbs[0].Invoke();
			Assert.Equal(601, control.SymbolHandle);
			Assert.StartsWith("40,40,1,255,0,0,255,", control.DebugData.DebugInfo);

			PropertyDesigner cutawayDesigner;
			CutawayControl cutaway = Create<CutawayControl>(out cutawayDesigner);
			ControlTestConfig.OnDialog<CutawayPropertyPage>(page =>
			{
				page.BorderTypeComboBox.SelectedIndex = (int)BorderTypeOptions.BroderTypeFixedSingle;
				page.OKButton.PerformClick();
			});
			// The cutaway's first verb opens its own page, and choosing the fixed single border
			// there and pressing OK sets BorderType.
			cutawayDesigner.Verbs[0].Invoke();
			Assert.Equal(BorderTypeOptions.BroderTypeFixedSingle, cutaway.BorderType);
		}

		[Fact]
		public void DoubleClickOpensTheInspectorAndTheAboutVerbTheAboutBox()
		{
			PropertyDesigner designer;
			Create<StandardControl>(out designer);
			bool inspected = false;
			ControlTestConfig.OnDialog<PropertyInspector>(inspector => { inspected = true; inspector.CancelInspectorButton.PerformClick(); });
			// DoDefaultAction opens the PropertyInspector, which the handler cancels so the call
			// returns.
			designer.DoDefaultAction();
			Assert.True(inspected);

			bool about = false;
			// Setting DialogResult closes the modal About box, so Verbs[1].Invoke returns.
			ControlTestConfig.OnDialog<About>(form => { about = true; form.DialogResult = DialogResult.OK; });
			designer.Verbs[1].Invoke();
			Assert.True(about);
		}

		[Fact]
		public void SerializedCodeCompilesAndBringsTheDrawingBack()
		{
			TestData.MakeCategoryOnce(AppDomain.CurrentDomain.BaseDirectory, "verb-test.cat2", 600, TestData.SquareXaml("#FFFF0000"), TestData.SquareXaml("#FF0000FF"));
			PropertyDesigner designer;
			StandardControl control = Create<StandardControl>(out designer);
			// The category is named here without its .cat2 extension, and SetSymbol returns 1 once
			// handle 601 is loaded.
			Assert.Equal(1, control.SetSymbol("verb-test", 601, "SwtbOnly"));

			DesignerSerializationManager manager = new DesignerSerializationManager(surface);
			CodeStatementCollection statements;
			using (manager.CreateSession())
			{
				CodeDomSerializer serializer = (CodeDomSerializer)manager.GetSerializer(typeof(StandardControl), typeof(CodeDomSerializer));
				Assert.IsType<StdControlCodeDomSerializer>(serializer);
				statements = (CodeStatementCollection)serializer.Serialize(manager, control);
			}

			CodeTypeDeclaration type = new CodeTypeDeclaration("Generated");
			// The statements refer to the control by its site name, so the generated class needs a
			// public field of that name for them to assign and the test to read.
			type.Members.Add(new CodeMemberField(typeof(StandardControl), control.Site.Name) { Attributes = MemberAttributes.Public });
			// The statements make the control themselves, then give it its drawing.
			CodeMemberMethod initialize = new CodeMemberMethod { Name = "InitializeComponent", Attributes = MemberAttributes.Public };
			initialize.Statements.AddRange(statements);
			type.Members.Add(initialize);
			CodeNamespace space = new CodeNamespace("Designed");
			space.Types.Add(type);
			CodeCompileUnit unit = new CodeCompileUnit();
			unit.Namespaces.Add(space);

			// References cover the framework assemblies the statements use, plus the control,
			// engine and parser assemblies, located from loaded types.
			CompilerParameters parameters = new CompilerParameters(new[] { "System.dll", "System.Drawing.dll", "System.Windows.Forms.dll",
				typeof(StandardControl).Assembly.Location, typeof(Symbol).Assembly.Location, typeof(NetToolKit.NetXamlParser).Assembly.Location });
			parameters.GenerateInMemory = true;
			CompilerResults results = new CSharpCodeProvider().CompileAssemblyFromDom(parameters, unit);
			// Compile failures are listed in Errors, so an empty list means the generated code
			// compiled.
			Assert.Empty(results.Errors);

			object generated = results.CompiledAssembly.CreateInstance("Designed.Generated");
			generated.GetType().GetMethod("InitializeComponent").Invoke(generated, null);
			StandardControl restored = (StandardControl)generated.GetType().GetField(control.Site.Name).GetValue(generated);
			using (Bitmap drawn = TestData.Render(restored.activeSymbol, 40, 40))
			{
				// The centre pixel is blue, the second square's fill, so the drawing for handle
				// 601 came back rather than the red first one.
				Assert.Equal(0x0000FF, TestData.Rgb(drawn.GetPixel(20, 20)));
			}
			Assert.Equal(new Size(40, 40), restored.activeSymbol.originalSize);
		}

		[Fact]
		public void DefaultCategoryShipsBesideTheComponent()
		{
			using (StandardControl control = new StandardControl())
			{
				// A new control starts on this category and handle, and SetSymbol can load that
				// drawing from beside the component.
				Assert.Equal("1PMP.cat2", control.Category);
				Assert.Equal(26978524, control.SymbolHandle);
				Assert.Equal(1, control.SetSymbol(control.Category, control.SymbolHandle, "SwtbOnly"));
			}
			Category category = new Category();
			category.SetcompleteFilename(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "1PMP.cat2"));
			// ReadCategoryHeader returns 1 on success. The file holds two drawings, and the first
			// has the control's default handle and the built-in default XAML.
			Assert.Equal(1, category.ReadCategoryHeader());
			Assert.Equal(2, category.SymbolCount);
			Symbol symbol = new Symbol();
			category.ReadSymbolFromFile(0, ref symbol, (long)CategoryDataFlag.AllFlag);
			Assert.Equal(26978524, symbol.SymbolHandle);
			Assert.Equal(Symbol.GetDefaultXamlString(), symbol.Data);
		}
	}
}
