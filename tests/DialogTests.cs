/*
 * Tests the property pages and the config file by driving their Windows Forms controls directly.
 * Each dialog test opens a page on a control passed by ref, changes the page's own boxes and
 * combos, and presses OK or Cancel with PerformClick. It then checks which values reached the
 * control. Where no public member exposes a part of a page, the test reaches it by reflection. The
 * config test writes items to a new file and reads them back while another stream holds the file
 * open.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SymbolFactoryDotNet;
using SymbolFactoryNetEngine;
using Xunit;

namespace SymbolFactory.Tests
{
	public class DialogTests
	{
		public DialogTests()
		{
			// xUnit creates a new instance for each test, so the test config is written again
			// before every test in this class.
			ControlTestConfig.Write();
		}

		/// <summary>
		/// Only direct children of the panel are searched, in Controls order, so index 0 is the
		/// first combo added to the band panel.
		/// </summary>
		private static List<ComboBox> StyleCombos(Panel bandPanel)
		{
			List<ComboBox> combos = new List<ComboBox>();
			foreach (Control control in bandPanel.Controls)
			{
				if (control is ComboBox)
					combos.Add((ComboBox)control);
			}
			return combos;
		}

		private static void SetFillColor(CutawayPropertyPage page, Color color)
		{
			// What a colour picked in the fill colour button's dialog does.
			CutawayStyles styles = (CutawayStyles)typeof(CutawayPropertyPage).GetField("cutawayStyles", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(page);
			// Both private fields are found by name; if either is renamed, GetField returns null
			// and the chained GetValue call throws instead of setting a colour.
			NetToolKit.NetColorButton button = (NetToolKit.NetColorButton)typeof(CutawayStyles).GetField("buttonNetFillColor", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(styles);
			button.ButtonColor = color;
			// Runs after ButtonColor is set, so the appearance update picks up the new colour.
			styles.UpdateStyleAppearance();
		}

		/// <summary>
		/// Every edit differs from a new CutawayControl's defaults (inset border, level 50, band 1
		/// blinking), so an applied or a dropped edit shows in each assert.
		/// </summary>
		private static void EditCutaway(CutawayPropertyPage page)
		{
			page.BorderTypeComboBox.SelectedIndex = (int)BorderTypeOptions.BroderTypeFixedSingle;
			SetFillColor(page, Color.Orange);
			page.LevelTextBox.Text = "75";
			// The enum value is used as the item index, so the combo's item order has to follow
			// the enum's order.
			StyleCombos(page.BandPanel)[0].SelectedIndex = (int)CutawayBandStyleOptions.BandChangeColor;
		}

		[Fact]
		public void CutawayPageAppliesOnOkOnly()
		{
			using (CutawayControl control = new CutawayControl())
			{
				object target = control;
				// The page is given an object that refers to the control, so what OK applies lands
				// on the control itself.
				using (CutawayPropertyPage page = new CutawayPropertyPage(ref target))
				{
					page.Show();
					EditCutaway(page);
					// After Cancel, the asserts outside the using block find all three defaults
					// unchanged.
					page.CancelPageButton.PerformClick();
				}
				Assert.Equal(BorderTypeOptions.BroderTypeInset, control.BorderType);
				Assert.Equal(50, control.Level);
				Assert.Equal(CutawayBandStyleOptions.BandBlink, control.Band1Style);

				using (CutawayPropertyPage page = new CutawayPropertyPage(ref target))
				{
					page.Show();
					// A level box left empty keeps its level and lets the other edits through.
					page.LevelMaxTextBox.Text = "";
					EditCutaway(page);
					// On OK, all four edits are applied, while LevelMax keeps 100 because its box
					// was left empty.
					page.OKButton.PerformClick();
					Assert.Equal(DialogResult.OK, page.DialogResult);
				}
				Assert.Equal(BorderTypeOptions.BroderTypeFixedSingle, control.BorderType);
				// Colours are compared by ToArgb, because Color equality also compares whether the
				// colour is a named one and the applied value may be unnamed.
				Assert.Equal(Color.Orange.ToArgb(), control.FillColor.ToArgb());
				Assert.Equal(75, control.Level);
				Assert.Equal(100, control.LevelMax);
				Assert.Equal(CutawayBandStyleOptions.BandChangeColor, control.Band1Style);
			}
		}

		[Fact]
		public void CutawayPageKeepsOpenOnABreakpointThatIsNoNumber()
		{
			using (CutawayControl control = new CutawayControl())
			{
				// The value is saved so that the test can show a refused OK leaves the control
				// unchanged.
				double breakPoint = control.Band1Breakpoint;
				object target = control;
				using (CutawayPropertyPage page = new CutawayPropertyPage(ref target))
				{
					page.Show();
					TextBox box = ControlTestConfig.Find<TextBox>(page.BandPanel);
					// "abc" is not a number, so OK must refuse the band breakpoint.
					box.Text = "abc";
					bool told = false;
					// The handler catches the message form the page opens, records that it was
					// shown and closes it, so that PerformClick returns.
					ControlTestConfig.OnDialog<Form>(message => { told = true; message.Close(); });
					page.OKButton.PerformClick();
					Assert.True(told);
					// The refused text is cleared, the page stays visible and DialogResult stays
					// None, which means OK did not close the page.
					Assert.Equal("", box.Text);
					Assert.True(page.Visible);
					Assert.Equal(DialogResult.None, page.DialogResult);
				}
				Assert.Equal(breakPoint, control.Band1Breakpoint);
			}
		}

		[Fact]
		public void OptionsPageChangesTheDrawingAndBands()
		{
			string folder = TestData.NewFolder();
			// Handles are given out from 700 in order, so 700 is the red square and 701 the blue
			// one.
			TestData.MakeCategory(folder, "pick.cat2", "Picks", 700, TestData.SquareXaml("#FFFF0000"), TestData.SquareXaml("#FF0000FF"));
			using (StandardControl control = new StandardControl())
			{
				control.activeSymbol.CategoryPath = folder;
				control.activeSymbol.CategoryName = "pick.cat2";
				// Handle 701 makes the page open with the second symbol selected, which leaves the
				// test room to change the selection.
				control.activeSymbol.SymbolHandle = 701;
				control.BlinkSpeed = BlinkSpeedOptions.Fast;
				object symbol = control.activeSymbol;
				using (OptionsPropertyPage page = new OptionsPropertyPage(new PropertyDesigner(), ref symbol, 1))
				{
					page.Show();
					Assert.Equal("Picks", page.CategoryListBox.Items[0]);
					Assert.Equal(0, page.CategoryListBox.SelectedIndex);
					Assert.Equal(1, page.SymbolView.SelectedIndex);
					Assert.Equal("Fast", page.BlinkSpeedComboBox.Text);
					// Index 0 is handle 700, the red square, which is why after OK the control
					// reports 700 and draws red at its centre.
					page.SymbolView.SelectByIndex(0);
					StyleCombos(page.BandPanel)[0].SelectedIndex = (int)BandStyleOptions.Solid;
					page.OKButton.PerformClick();
				}
				Assert.Equal(700, control.SymbolHandle);
				Assert.Equal("pick.cat2", control.Category);
				Assert.Equal(BandStyleOptions.Solid, control.Band1Style);
				using (Bitmap drawn = TestData.Render(control.activeSymbol, 40, 40))
				{
					Assert.Equal(0xFF0000, TestData.Rgb(drawn.GetPixel(20, 20)));
				}
			}
		}

		[Fact]
		public void ConfigItemsAreSetWrittenAndReadBack()
		{
			// The folder is new, so the file does not exist yet, and the config read from it has
			// no items; GetItemValue returns null for Line1.
			string file = Path.Combine(TestData.NewFolder(), "SymbolFactoryDotNet.Config");
			SymbolConfig config = SymbolConfig.ReadConfig(file);
			Assert.Null(config.GetItemValue("Line1"));
			config.SetItem("Line1", "first");
			config.SetItem("Line2", "second");
			// Setting Line1 a second time replaces its value instead of adding an item, as the
			// count of 2 on read-back shows.
			config.SetItem("Line1", "replaced");
			config.WriteConfig();

			SymbolConfig readBack;
			// A file that another reader holds open for reading only is read as well.
			using (new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.Read))
			{
				// The open stream allows other readers only, so ReadConfig has to open the file
				// for reading alone; asking for write access would throw here.
				readBack = SymbolConfig.ReadConfig(file);
			}
			Assert.Equal(2, readBack.Items.Length);
			Assert.Equal("replaced", readBack.GetItemValue("Line1"));
			Assert.Equal("second", readBack.GetItemValue("Line2"));
		}
	}
}
