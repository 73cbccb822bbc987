/*
 * Tests the drawing engine without a form: TestData.Render draws a symbol into a bitmap, and
 * single pixels are checked, with alpha 0 meaning nothing was painted there. Other classes write
 * category files with TestData.MakeCategory into a new folder and check that they read back, that
 * symbols can be appended and that descriptions can be rewritten. They also cover the category
 * list and symbol view over a ListBox and Panel, and the band and blink animation of ActiveSymbol.
 * No state is shared between tests except the TestData helpers.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using SymbolFactoryNetEngine;
using Xunit;

namespace SymbolFactory.Tests
{
	public class SymbolDrawTests
	{
		[Fact]
		public void DefaultDrawingFitsTheBoundsLessPadding()
		{
			Symbol symbol = new Symbol();
			symbol.EnableDefaultXamlFile = true;
			// With smoothing off, the checked pixels carry no blended edge shades.
			symbol.Smoothing = false;
			// A padding of 5 keeps a transparent margin: (2,30) lies inside it, while (10,10) and
			// (30,30) fall on the edge and the centre of the default drawing.
			symbol.Padding = 5;
			using (Bitmap bitmap = TestData.Render(symbol, 60, 60))
			{
				Assert.Equal(0, bitmap.GetPixel(2, 30).A);
				Assert.Equal(0x808080, TestData.Rgb(bitmap.GetPixel(10, 10)));
				Assert.Equal(0xD0D0D0, TestData.Rgb(bitmap.GetPixel(30, 30)));
			}
		}

		[Fact]
		public void StretchFillsTheBoundsWhileProportionsAreKeptOtherwise()
		{
			// TwoColorXaml is 100 x 50, red on the left and blue on the right. Keeping proportions
			// in a 100 x 100 box leaves it 100 x 50, centred on rows 25 to 74, so (20,10) is empty
			// and (20,50) is red.
			Symbol symbol = new Symbol(TestData.TwoColorXaml);
			symbol.Padding = 0;
			using (Bitmap kept = TestData.Render(symbol, 100, 100))
			{
				Assert.Equal(0, kept.GetPixel(20, 10).A);
				Assert.Equal(0xFF0000, TestData.Rgb(kept.GetPixel(20, 50)));
			}
			// Stretch scales the height to all 100 rows, so (20,10) turns red.
			symbol.Stretch = true;
			using (Bitmap stretched = TestData.Render(symbol, 100, 100))
			{
				Assert.Equal(0xFF0000, TestData.Rgb(stretched.GetPixel(20, 10)));
			}
		}

		[Fact]
		public void RotationAndFlipTurnTheDrawing()
		{
			Symbol symbol = new Symbol(TestData.TwoColorXaml);
			symbol.Padding = 0;
			// Turned by 90, the drawing becomes 50 x 100 centred on columns 25 to 74, so (10,50)
			// is empty, and red moves to the top half while blue moves to the bottom half.
			symbol.Rotation = 90;
			using (Bitmap turned = TestData.Render(symbol, 100, 100))
			{
				Assert.Equal(0, turned.GetPixel(10, 50).A);
				Assert.Equal(0xFF0000, TestData.Rgb(turned.GetPixel(50, 25)));
				Assert.Equal(0x0000FF, TestData.Rgb(turned.GetPixel(50, 75)));
			}
			symbol.Rotation = 0;
			symbol.Flip = FlipOptions.Horizontal;
			// A 100 x 50 bitmap fits the drawing exactly, so the horizontal flip shows plainly as
			// blue on the left and red on the right.
			using (Bitmap flipped = TestData.Render(symbol, 100, 50))
			{
				Assert.Equal(0x0000FF, TestData.Rgb(flipped.GetPixel(25, 25)));
				Assert.Equal(0xFF0000, TestData.Rgb(flipped.GetPixel(75, 25)));
			}
		}

		[Fact]
		public void FillModesAndBackStyleChangeThePaint()
		{
			Symbol symbol = new Symbol(TestData.TwoColorXaml);
			symbol.Padding = 0;
			symbol.Smoothing = false;
			symbol.FillColor = Color.Lime;
			// Solid paints both halves with FillColor, and the empty rows above the drawing stay
			// transparent.
			symbol.FillColorMode = FillColorModeOptions.Solid;
			using (Bitmap solid = TestData.Render(symbol, 100, 100))
			{
				Assert.Equal(0x00FF00, TestData.Rgb(solid.GetPixel(25, 50)));
				Assert.Equal(0x00FF00, TestData.Rgb(solid.GetPixel(75, 50)));
				Assert.Equal(0, solid.GetPixel(50, 10).A);
			}
			// Hollow leaves (25,50), inside the red half, unpainted, while (50,50), where the
			// halves meet, still shows the fill colour.
			symbol.FillColorMode = FillColorModeOptions.Hollow;
			using (Bitmap hollow = TestData.Render(symbol, 100, 100))
			{
				Assert.Equal(0, hollow.GetPixel(25, 50).A);
				Assert.Equal(0x00FF00, TestData.Rgb(hollow.GetPixel(50, 50)));
			}
			symbol.FillColorMode = FillColorModeOptions.Original;
			// FillColorMode goes back to Original first, so the opaque back shows yellow in the
			// empty rows while the drawing keeps its own red.
			symbol.BackStyle = BackStyleOptions.Opaque;
			symbol.BackColor = Color.Yellow;
			using (Bitmap opaque = TestData.Render(symbol, 100, 100))
			{
				Assert.Equal(0xFFFF00, TestData.Rgb(opaque.GetPixel(50, 10)));
				Assert.Equal(0xFF0000, TestData.Rgb(opaque.GetPixel(25, 50)));
			}
		}
	}

	public class CategoryTests
	{
		[Fact]
		public void BandConvertsToItsConstructorCall()
		{
			// The arguments are breakpoint, integer breakpoint, discrete value, style, colour and
			// caption, in the order the asserts read them back.
			Band band = new Band(12.5, 12, true, BandStyleOptions.Solid, Color.Blue, "B");
			TypeConverter converter = TypeDescriptor.GetConverter(band);
			// The InstanceDescriptor is the constructor call a designer would write out; invoking
			// it must build a Band with the same six values.
			InstanceDescriptor descriptor = (InstanceDescriptor)converter.ConvertTo(band, typeof(InstanceDescriptor));
			Band copy = (Band)descriptor.Invoke();
			Assert.Equal(new object[] { 12.5, 12, true, BandStyleOptions.Solid, Color.Blue, "B" },
				new object[] { copy.BandBreakPoint, copy.BandIntBreakPoint, copy.DiscreteValue, copy.BandStyle, copy.BandColor, copy.BandCaption });

			// The text a property grid shows reads back, where a comma is the decimal separator too.
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				// A colour with alpha 128 is checked as well, so the string form has to keep alpha
				// and not only RGB.
				foreach (Color color in new[] { Color.Blue, Color.FromArgb(128, 1, 2, 3) })
				{
					band.BandColor = color;
					Band read = (Band)converter.ConvertFrom(converter.ConvertToString(band));
					Assert.Equal(new object[] { 12.5, 12, true, BandStyleOptions.Solid, color, "B" },
						new object[] { read.BandBreakPoint, read.BandIntBreakPoint, read.DiscreteValue, read.BandStyle, read.BandColor, read.BandCaption });
				}
			}
			finally
			{
				// The thread's culture is put back in finally, so a failed assert does not leave
				// later tests on this thread in German formatting.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void AppendedSymbolsReadBack()
		{
			string folder = TestData.NewFolder();
			// Two symbols get handles 1001 and 1002: index 0 is red and index 1 is blue, described
			// as "symbol 0" and "symbol 1".
			TestData.MakeCategory(folder, "test.cat2", "Test category", 1001, TestData.SquareXaml("#FFFF0000"), TestData.SquareXaml("#FF0000FF"));

			Category category = new Category();
			category.SetcompleteFilename(System.IO.Path.Combine(folder, "test.cat2"));
			// A return of 1 means success; Description and SymbolCount are already filled from the
			// header alone.
			Assert.Equal(1, category.ReadCategoryHeader());
			Assert.Equal("Test category", category.Description);
			Assert.Equal(2, category.SymbolCount);

			Symbol symbol = new Symbol();
			// Indexes are zero-based, so index 1 is handle 1002, and AllFlag fills the handle, the
			// category name and the data.
			Assert.Equal(1, category.ReadSymbolFromFile(1, ref symbol, (long)CategoryDataFlag.AllFlag));
			Assert.Equal(1002, symbol.SymbolHandle);
			Assert.Equal("test.cat2", symbol.CategoryName);
			Assert.Equal(TestData.SquareXaml("#FF0000FF"), symbol.Data);
			Assert.Equal(0, category.GetIndexFromHandle(1001));
			string data;
			Assert.Equal(1, category.ReadSymData(0, out data));
			Assert.Equal(TestData.SquareXaml("#FFFF0000"), data);
			Assert.Equal("symbol 1", category.ReadSymDesc(1));
			// A handle that is not in the file gives -1.
			Assert.Equal(-1, category.GetIndexFromHandle(999));

			Symbol dataOnly = new Symbol();
			// DataFlag asks only for the drawing data.
			category.ReadSymbolFromFile(0, ref dataOnly, (long)CategoryDataFlag.DataFlag);
			Assert.Equal(TestData.SquareXaml("#FFFF0000"), dataOnly.Data);
			// Only the header is read here, yet ReadSymData still finds the data of symbol 1.
			Category headerOnly = new Category();
			headerOnly.SetcompleteFilename(System.IO.Path.Combine(folder, "test.cat2"));
			headerOnly.ReadCategoryHeader();
			Assert.Equal(1, headerOnly.ReadSymData(1, out data));
			Assert.Equal(TestData.SquareXaml("#FF0000FF"), data);
		}

		[Fact]
		public void ReopenedCategoryAppendsAndRewritesDescriptionsKeepingTheFileWhole()
		{
			string folder = TestData.NewFolder();
			string file = System.IO.Path.Combine(folder, "test.cat2");
			string[] drawings = { TestData.SquareXaml("#FFFF0000"), TestData.SquareXaml("#FF00FF00"), TestData.SquareXaml("#FF0000FF") };
			TestData.MakeCategory(folder, "test.cat2", "Test category", 1001, drawings[0]);
			// Each pass opens the file in a new Category and appends one symbol, handles 1002 and
			// 1003. The first pass reads only the header and the second reads the whole file, so
			// both ways of opening must leave the category ready to append.
			for (int i = 1; i < drawings.Length; i++)
			{
				Category reopened = new Category();
				reopened.SetcompleteFilename(file);
				Assert.Equal(1, i == 1 ? reopened.ReadCategoryHeader() : reopened.ReadCategoryFile(false));
				reopened.AppendSymbol(TestData.NewSymbol(1001 + i, i, drawings[i]));
			}

			Category category = new Category();
			category.SetcompleteFilename(file);
			// After SetcompleteFilename alone, with no explicit read, the category still answers
			// from the file: handle 1003 is at index 2.
			Assert.Equal(2, category.GetIndexFromHandle(1003));
			Assert.Equal(3, category.SymbolCount);
			for (int i = 0; i < drawings.Length; i++)
			{
				Symbol symbol = new Symbol();
				Assert.Equal(1, category.ReadSymbolFromFile(i, ref symbol, (long)CategoryDataFlag.AllFlag));
				Assert.Equal(new object[] { 1001L + i, "symbol " + i, drawings[i] }, new object[] { symbol.SymbolHandle, symbol.Description, symbol.Data });
			}

			// The description is rewritten in place; a new reader sees "renamed" and still three
			// symbols, so the symbols after it were not lost.
			Assert.Equal(1, category.WriteSymDesc(1, "renamed"));
			Assert.Equal("renamed", category.ReadSymDesc(1));
			Category again = new Category();
			again.SetcompleteFilename(file);
			Assert.Equal("renamed", again.ReadSymDesc(1));
			Assert.Equal(3, again.SymbolCount);
		}

		[Fact]
		public void CategoryTreeListsAndSelectsCategoryFiles()
		{
			string folder = TestData.NewFolder();
			TestData.MakeCategory(folder, "a.cat2", "Pumps", 1, TestData.SquareXaml("#FFFF0000"));
			TestData.MakeCategory(folder, "b.cat2", "Valves", 10, TestData.SquareXaml("#FF00FF00"), TestData.SquareXaml("#FF0000FF"));
			using (ListBox listBox = new ListBox())
			{
				// FillTree lists each category's description, not its file name, in the list box.
				CategoryTree tree = new CategoryTree(listBox, folder);
				int calls = 0;
				tree.callbackNotifyCategoryTree = delegate { calls++; };
				Assert.Equal(1, tree.FillTree());
				Assert.Equal(new object[] { "Pumps", "Valves" }, new object[] { listBox.Items[0], listBox.Items[1] });

				// The name is matched without regard to case, and a match selects the category,
				// calls the callback once and loads the file into CategoryFile; a name with no
				// file gives -1.
				Assert.Equal(1, tree.SelectByName("B.CAT2"));
				Assert.Equal(1, calls);
				Assert.Equal("b.cat2", tree.CategoryFile.FileName);
				Assert.Equal(2, tree.CategoryFile.SymbolCount);
				Assert.Equal(-1, tree.SelectByName("missing.cat2"));

				// A relative path is stored resolved against Application.StartupPath.
				tree.CategoryPath = "symbols";
				Assert.Equal(System.IO.Path.Combine(Application.StartupPath, "symbols"), tree.CategoryPath);
			}
		}
	}

	public class SymbolViewTests
	{
		/// <summary>
		/// The subclass exists only to read ThumbCount, the number of thumbnails still waiting to
		/// be drawn.
		/// </summary>
		private class ProbeQueue : ThumbQueue
		{
			public ProbeQueue(SymbolView view) : base(view) { }
			public int Pending { get { return ThumbCount; } }
		}

		[Fact]
		public void ViewSelectsSymbolsAndDrawsThumbnails()
		{
			string folder = TestData.NewFolder();
			TestData.MakeCategory(folder, "c.cat2", "Colours", 500, TestData.SquareXaml("#FFFF0000"), TestData.SquareXaml("#FF0000FF"));
			using (Form form = new Form())
			using (ListBox listBox = new ListBox())
			using (Panel panel = new Panel())
			{
				panel.Size = new Size(300, 200);
				panel.BackColor = Color.White;
				form.Controls.Add(panel);
				CategoryTree tree = new CategoryTree(listBox, folder);
				tree.FillTree();
				tree.SelectByName("c.cat2");

				SymbolView view = new SymbolView(panel);
				int notified = 0;
				view.callbackNotifySymbolView = delegate { notified++; };
				// The view takes the category the tree has just selected.
				Assert.Equal(1, view.SetCategory(tree.CategoryFile, 0, 0));
				Assert.Equal(2, view.SymbolCount);

				view.SelectByIndex(1);
				// Index 1 is handle 501, the blue square.
				Assert.Equal(500 + 1, view.CurrentSymbol.SymbolHandle);
				using (Bitmap drawing = TestData.Render(view.CurrentSymbol, 20, 20))
				{
					Assert.Equal(0x0000FF, TestData.Rgb(drawing.GetPixel(10, 10)));
				}
				// A handle in the category moves the selection and returns true; 42 is not in it,
				// so false.
				Assert.True(view.SelectByHandle(500));
				Assert.Equal(0, view.SelectedIndex);
				Assert.False(view.SelectByHandle(42));

				// The form is shown and events are run, so the panel has a window and a screen
				// position before thumbnails are drawn.
				form.Show();
				Application.DoEvents();
				ProbeQueue queue = new ProbeQueue(view);
				queue.CreateNewQueue(view.SymbolCount);
				queue.QueueThumb(0);
				queue.QueueThumb(1);
				// One DrawSomeThumbs call here draws both queued thumbnails, leaving none pending.
				queue.DrawSomeThumbs();
				Assert.Equal(0, queue.Pending);
				// The thumbnails are read back from the screen, so the form has to be visible and
				// uncovered; the two checked pixels are 65 pixels apart, in the first and second
				// thumbnail.
				Point origin = panel.PointToScreen(Point.Empty);
				using (Bitmap screen = new Bitmap(panel.Width, panel.Height))
				{
					using (Graphics g = Graphics.FromImage(screen))
					{
						g.CopyFromScreen(origin, Point.Empty, panel.Size);
					}
					Assert.Equal(0xFF0000, TestData.Rgb(screen.GetPixel(32, 32)));
					Assert.Equal(0x0000FF, TestData.Rgb(screen.GetPixel(65 + 32, 32)));
				}
				queue.Dispose();
				view.Dispose();
			}

			// A queue with no view, and one whose view has no category yet, draw nothing.
			ThumbQueue idle = new ThumbQueue();
			idle.DrawSomeThumbs();
			idle.Dispose();
			using (Panel panel = new Panel())
			{
				// A view over a panel with no category set is given to the queue, which must draw
				// without error.
				new ProbeQueue(new SymbolView(panel)).DrawSomeThumbs();
			}
		}
	}

	public class ActiveSymbolTests
	{
		/// <summary>
		/// Renders at 40 x 40 and returns the centre colour; the integer test calls it before
		/// reading FillColor and FillColorMode.
		/// </summary>
		private static int DrawnColor(ActiveSymbol symbol)
		{
			using (Bitmap bitmap = TestData.Render(symbol, 40, 40))
			{
				return TestData.Rgb(bitmap.GetPixel(20, 20));
			}
		}

		private static ActiveSymbol NewSymbol(AnimationModeOptions mode)
		{
			ActiveSymbol symbol = new ActiveSymbol();
			symbol.SetData(TestData.SquareXaml("#FF808080"), "SwtbOnly");
			symbol.Smoothing = false;
			symbol.AnimationMode = mode;
			return symbol;
		}

		[Fact]
		public void AnalogIntegerAndDiscreteValuesPickTheBand()
		{
			ActiveSymbol analog = NewSymbol(AnimationModeOptions.AnalogColorFill);
			// On analog input 0, a value of 25 paints yellow, while 55 falls in no coloured band
			// and keeps the drawing's grey.
			analog.SetAnalogValue(0, 25);
			Assert.Equal(0xFFFF00, DrawnColor(analog));
			analog.SetAnalogValue(0, 55);
			Assert.Equal(0x808080, DrawnColor(analog));

			ActiveSymbol integer = NewSymbol(AnimationModeOptions.AnalogIntegerColorFill);
			// An integer value of 35 turns the fill to red in Shaded mode once the symbol is
			// drawn.
			integer.AnalogIntValue1 = 35;
			DrawnColor(integer);
			Assert.Equal(Color.Red, integer.FillColor);
			Assert.Equal(FillColorModeOptions.Shaded, integer.FillColorMode);

			ActiveSymbol discrete = NewSymbol(AnimationModeOptions.DiscreteColorFill);
			// Discrete input 5 set to true paints yellow; set to false, the grey returns.
			discrete.SetDiscreteValue(5, true);
			Assert.Equal(0xFFFF00, DrawnColor(discrete));
			discrete.SetDiscreteValue(5, false);
			Assert.Equal(0x808080, DrawnColor(discrete));
		}

		[Fact]
		public void BlinkBandAlternatesOnTheTimer()
		{
			ActiveSymbol symbol = NewSymbol(AnimationModeOptions.AnalogColorFill);
			symbol.BlinkSpeed = BlinkSpeedOptions.Fast;
			// A value of 75 lands in band 2, which is set to blink blue; after one draw, the
			// symbol reports BlinkMode Solid.
			symbol.SetAnalogValue(0, 75);
			symbol.SetBandStyle(2, (short)BandStyleOptions.BlinkSolid);
			symbol.SetBandColor(2, Color.Blue);
			DrawnColor(symbol);
			Assert.Equal(BlinkModeOptions.Solid, symbol.BlinkMode);

			// The timer is ticked by hand, every 20 ms for up to 3 s until the blink state flips,
			// so the test does not depend on the exact Fast period.
			symbol.TimerNotify();
			bool first = symbol.BlinkStateOn;
			int firstColor = DrawnColor(symbol);
			DateTime end = DateTime.Now.AddSeconds(3);
			while (symbol.BlinkStateOn == first && DateTime.Now < end)
			{
				Thread.Sleep(20);
				symbol.TimerNotify();
			}
			Assert.NotEqual(first, symbol.BlinkStateOn);
			int secondColor = DrawnColor(symbol);
			// Whichever state came first, the on state must draw blue and the off state the
			// drawing's grey.
			Assert.Equal(new[] { 0x0000FF, 0x808080 }, first ? new[] { firstColor, secondColor } : new[] { secondColor, firstColor });
		}
	}
}
