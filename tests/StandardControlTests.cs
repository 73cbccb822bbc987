/*
 * Tests StandardControl from start to end: ControlTestHost puts each control on a form and paints
 * it, and single pixels are read back. The constructor writes the test config and creates a
 * category file next to the test assembly once, which SetSymbol then loads by name. Most tests set
 * a property and compare colours at fixed points, with 0x808080 as the default drawing's grey.
 * Region checks show where the control is clipped to its drawing. Config values that all controls
 * share are set back in finally.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SymbolFactoryDotNet;
using SymbolFactoryNetEngine;
using Xunit;

namespace SymbolFactory.Tests
{
	public class StandardControlTests
	{
		/// <summary>
		/// A category file beside the component, where SetSymbol looks: 901 is a red square, 902 the
		/// red and blue 100 x 50 drawing.
		/// </summary>
		private const string RuntimeCategory = "runtime-test";

		public StandardControlTests()
		{
			ControlTestConfig.Write();
			// The file is created only once, so later test instances do not rewrite it; handles
			// start at 901 in drawing order.
			TestData.MakeCategoryOnce(AppDomain.CurrentDomain.BaseDirectory, RuntimeCategory + ".cat2", 901,
				TestData.SquareXaml("#FFFF0000"), TestData.TwoColorXaml);
		}

		private static StandardControl TwoColorControl()
		{
			StandardControl control = new StandardControl();
			control.Size = new Size(120, 120);
			// The test fails at once unless the two-colour drawing, handle 902, loads and
			// SetSymbol returns 1.
			Assert.Equal(1, control.SetSymbol(RuntimeCategory, 902, "SwtbOnly"));
			return control;
		}

		[Fact]
		public void NewControlPaintsTheDefaultDrawingWithTheDemoMark()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			using (Bitmap painted = ControlTestHost.Paint(control))
			{
				Assert.Equal(0x808080, TestData.Rgb(painted.GetPixel(10, 10)));
				bool demoMark = false;
				// Scans the middle row for any strongly red pixel, which is the demo mark over the
				// grey drawing.
				for (int x = 0; x < painted.Width; x++)
				{
					Color pixel = painted.GetPixel(x, painted.Height / 2);
					demoMark |= pixel.R > 150 && pixel.G < 120 && pixel.B < 120;
				}
				Assert.True(demoMark);
				// The region follows the drawing, so (10,10) is inside it while the corner (1,1)
				// is clipped away.
				Assert.True(control.Region.IsVisible(10, 10));
				Assert.False(control.Region.IsVisible(1, 1));
			}
		}

		[Fact]
		public void SetSymbolLoadsFromTheCategoryBesideTheComponent()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			{
				Assert.Equal(1, control.SetSymbol(RuntimeCategory, 901, "SwtbOnly"));
				Assert.Equal(0xFF0000, ControlTestHost.Rgb(control, 10, 10));
				// A missing category, a handle not in the file, or a different last argument each
				// give -1 and leave the red symbol shown.
				Assert.Equal(-1, control.SetSymbol("no-such-category", 901, "SwtbOnly"));
				Assert.Equal(-1, control.SetSymbol(RuntimeCategory, 999, "SwtbOnly"));
				Assert.Equal(-1, control.SetSymbol(RuntimeCategory, 902, "other"));
				Assert.Equal(0xFF0000, ControlTestHost.Rgb(control, 10, 10));
			}
		}

		[Fact]
		public void AnalogValueCrossingABreakpointChangesTheColor()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			{
				control.AnimationMode = AnimationModeOptions.AnalogColorFill;
				// Band 1 starts at 60: 65 falls in it and paints blue, while 55 is below it and
				// stays grey.
				control.Band1Breakpoint = 60;
				control.Band1Style = BandStyleOptions.Solid;
				control.Band1Color = Color.Blue;
				control.AnalogValue1 = 65;
				Assert.Equal(0x0000FF, ControlTestHost.Rgb(control, 10, 10));
				control.AnalogValue1 = 55;
				Assert.Equal(0x808080, ControlTestHost.Rgb(control, 10, 10));
			}
		}

		[Fact]
		public void IntegerValueCrossingAnIntegerBreakpointChangesTheColor()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			{
				control.AnimationMode = AnimationModeOptions.AnalogIntegerColorFill;
				control.Band1Breakpoint = 60;
				// In integer mode, Band1IntBreakpoint decides the band, so it is set to 60 as
				// well.
				control.Band1IntBreakpoint = 60;
				control.Band1Style = BandStyleOptions.Solid;
				control.Band1Color = Color.Blue;
				control.AnalogIntValue1 = 65;
				Assert.Equal(0x0000FF, ControlTestHost.Rgb(control, 10, 10));
				control.AnalogIntValue1 = 55;
				Assert.Equal(0x808080, ControlTestHost.Rgb(control, 10, 10));
			}
		}

		[Fact]
		public void DiscreteValuesPickTheBand()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			{
				control.AnimationMode = AnimationModeOptions.DiscreteColorFill;
				control.Band2Style = BandStyleOptions.Solid;
				control.Band2Color = Color.Blue;
				control.DiscreteValue2 = true;
				Assert.Equal(0x0000FF, ControlTestHost.Rgb(control, 10, 10));
				control.DiscreteValue2 = false;
				Assert.Equal(0x808080, ControlTestHost.Rgb(control, 10, 10));
			}
		}

		[Fact]
		public void BlinkingAlternatesTheColorOnTheTimer()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			{
				control.BlinkSpeed = BlinkSpeedOptions.Fast;
				Assert.Equal(BlinkSpeedOptions.Fast, control.BlinkSpeed);
				control.BlinkColor = Color.Blue;
				control.BlinkMode = BlinkModeOptions.Solid;
				// The pixel is sampled over time, and both the blink colour and the drawing's grey
				// must appear.
				HashSet<int> seen = ControlTestHost.ColorsOverTime(control, new Point(10, 10));
				Assert.Contains(0x0000FF, seen);
				Assert.Contains(0x808080, seen);
			}
		}

		[Fact]
		public void AppearancePropertiesChangeThePaint()
		{
			using (StandardControl control = TwoColorControl())
			using (new ControlTestHost(control))
			{
				control.Padding = 0;
				control.Smoothing = false;
				// The 100 x 50 drawing scales by 1.2 to 120 x 60 on rows 30 to 89, so (30,60) is
				// red, (90,60) is blue, (30,10) is above the drawing and (2,60) is red with no
				// padding.
				Point left = new Point(30, 60), right = new Point(90, 60), top = new Point(30, 10), edge = new Point(2, 60);
				Assert.Equal(new[] { 0xFF0000, 0x0000FF, 0xFF0000 }, ControlTestHost.Colors(control, left, right, edge));
				Assert.NotEqual(0xFF0000, ControlTestHost.Colors(control, top)[0]);

				// Stretch fills all 120 rows, so the top point turns red.
				control.Stretch = true;
				Assert.Equal(0xFF0000, ControlTestHost.Colors(control, top)[0]);
				control.Stretch = false;

				// Rotated by 90, red moves above and blue below along x = 60.
				control.Rotation = RotationOptions.Rotate90;
				Assert.Equal(new[] { 0xFF0000, 0x0000FF }, ControlTestHost.Colors(control, new Point(60, 30), new Point(60, 90)));
				control.Rotation = RotationOptions.Rotate0;

				control.Flip = FlipOptions.Horizontal;
				Assert.Equal(new[] { 0x0000FF, 0xFF0000 }, ControlTestHost.Colors(control, left, right));
				control.Flip = FlipOptions.None;

				// A padding of 20 moves the drawing in past x = 2.
				control.Padding = 20;
				Assert.NotEqual(0xFF0000, ControlTestHost.Colors(control, edge)[0]);
				control.Padding = 0;

				control.FillColor = Color.Lime;
				control.FillColorMode = FillColorModeOptions.Solid;
				Assert.Equal(new[] { 0x00FF00, 0x00FF00 }, ControlTestHost.Colors(control, left, right));
				control.FillColorMode = FillColorModeOptions.Original;

				control.BackStyle = BackStyleOptions.Opaque;
				control.BackColor = Color.Yellow;
				// An opaque back paints yellow above the drawing and puts that area inside the
				// region.
				Assert.Equal(0xFFFF00, ControlTestHost.Colors(control, top)[0]);
				Assert.True(control.Region.IsVisible(top));
				control.BackStyle = BackStyleOptions.Transparent;
				// The control is painted again before the region check, as in the opaque case, and
				// the transparent back clips the top point out.
				ControlTestHost.Colors(control, top);
				Assert.False(control.Region.IsVisible(top));
			}
		}

		[Fact]
		public void SmoothingSoftensTheEdges()
		{
			using (StandardControl control = new StandardControl())
			using (new ControlTestHost(control))
			{
				// Counts the distinct colours along row 40; smoothing adds blended shades at the
				// edges, so the count rises.
				Func<int> edgeShades = () =>
				{
					HashSet<int> shades = new HashSet<int>();
					using (Bitmap painted = ControlTestHost.Paint(control))
					{
						for (int x = 0; x < painted.Width; x++)
							shades.Add(TestData.Rgb(painted.GetPixel(x, 40)));
					}
					return shades.Count;
				};
				control.Smoothing = false;
				int rough = edgeShades();
				control.Smoothing = true;
				Assert.True(edgeShades() > rough);
			}
		}

		[Fact]
		public void CloneDrawsTheSameSymbolAndSettings()
		{
			// Handlers on the static timer delegate are counted first, so the count after disposal
			// can be checked against it.
			int timerHandlers = TestData.Handlers(ActiveSymbol.timerDelegate);
			StandardControl clone;
			using (StandardControl control = TwoColorControl())
			using (ControlTestHost host = new ControlTestHost(control))
			{
				control.Padding = 0;
				control.Flip = FlipOptions.Horizontal;
				control.BackStyle = BackStyleOptions.Opaque;
				control.BackColor = Color.Yellow;
				clone = (StandardControl)control.Clone();
				// The clone is added to the same form, so closing the host disposes it along with
				// the control.
				host.Form.Controls.Add(clone);
				Point[] points = { new Point(30, 60), new Point(90, 60), new Point(30, 10) };
				Assert.Equal(new[] { 0x0000FF, 0xFF0000, 0xFFFF00 }, ControlTestHost.Colors(clone, points));
				Assert.Equal(ControlTestHost.Colors(control, points), ControlTestHost.Colors(clone, points));

				// The clone's bands are its own.
				clone.Band1Color = Color.Lime;
				Assert.NotEqual(Color.Lime, control.Band1Color);
			}
			// Closing the form releases the clone's symbol, and no symbol stays on the shared timer.
			Assert.Null(clone.activeSymbol);
			Assert.Equal(timerHandlers, TestData.Handlers(ActiveSymbol.timerDelegate));
		}

		[Fact]
		public void ConfigValuesApplyOnLoad()
		{
			SymbolConfig shared = null;
			try
			{
				using (StandardControl first = new StandardControl())
				using (new ControlTestHost(first))
				{
					// Padding 4, the caption and HideBandCount all come from the test config.
					Assert.Equal(4, first.Padding);
					Assert.Equal("Test caption", first.activeSymbol.AnimationModeCaptionText);
					Assert.True(first.activeSymbol.HideBandCount);
					shared = first.GetConfig();
				}
				// A change to the shared config after the first control reaches the next control
				// created, and finally sets the value back to "99" for the other tests.
				shared.SetItem("VisibleAnimationMode", "3");
				using (StandardControl second = new StandardControl())
				using (new ControlTestHost(second))
				{
					Assert.Equal(3, second.VisibleAnimationMode);
				}
			}
			finally
			{
				if (shared != null)
					shared.SetItem("VisibleAnimationMode", "99");
			}
		}
	}
}
