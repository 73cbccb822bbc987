/*
 * Checks the cutaway through its painted pixels. Each test makes a 40 x 120 control, mostly shows
 * it on a form through ControlTestHost, then sets properties and reads colours back at fixed
 * points. The constructor writes the test config before any control is made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using SymbolFactoryDotNet;
using Xunit;

namespace SymbolFactory.Tests
{
	/// <summary>
	/// A 40 x 120 cutaway with the inset border: levels 0 to 100 run from y 118 up to y 2, so level
	/// L is at y 118 - 1.16 L.
	/// </summary>
	public class CutawayControlTests
	{
		/// <summary>
		/// Using the level formula, Bottom is at about level 15.5, Top at about 84.5 and Surface at
		/// about 53.4. So at level 50 (y 60), Bottom is filled, Top is empty and Surface is four
		/// pixels above the line.
		/// </summary>
		private static readonly Point Bottom = new Point(20, 100), Top = new Point(20, 20), Surface = new Point(20, 56);
		private const int Blue = 0x0000FF, Empty = 0x323232, Yellow = 0xFFFF00, Red = 0xFF0000;

		public CutawayControlTests()
		{
			ControlTestConfig.Write();
		}

		private static CutawayControl NewCutaway()
		{
			CutawayControl control = new CutawayControl();
			control.Size = new Size(40, 120);
			return control;
		}

		[Fact]
		public void AConfigThatIsNoXmlLeavesAnEmptyConfig()
		{
			string startupConfig = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "SymbolFactoryDotNet.Config");
			System.IO.File.WriteAllText(startupConfig, "not xml");
			// As in a process where no cutaway has read a config yet.
			CutawayControl.config = null;
			try
			{
				using (CutawayControl control = NewCutaway())
				{
					// A config that fails to parse still lets the control be built, and the level
					// stays at its default of 50.
					Assert.Equal(50, control.Level);
				}
			}
			finally
			{
				// Deleting the file in finally keeps the broken config from reaching later tests.
				System.IO.File.Delete(startupConfig);
			}
		}

		[Fact]
		public void LevelBorderSurfaceAndColorsShowInThePaint()
		{
			using (CutawayControl control = NewCutaway())
			using (new ControlTestHost(control))
			{
				// The point (0, 100) is on the left edge, where the inset border paints grey.
				Assert.Equal(new[] { Blue, Empty, 0x808080 }, ControlTestHost.Colors(control, Bottom, Top, new Point(0, 100)));
				Assert.NotEqual(Empty, ControlTestHost.Colors(control, Surface)[0]);
				// Without the water surface, Surface shows the plain empty colour again.
				control.WaterSurface = false;
				Assert.Equal(Empty, ControlTestHost.Colors(control, Surface)[0]);

				control.Level = 80;
				// Level 80 is at about y 25, so y 40 (about level 67) is now under the fill.
				Assert.Equal(Blue, ControlTestHost.Colors(control, new Point(20, 40))[0]);
				// Levels past 100 are clamped, so 150 reads back as 100.
				control.Level = 150;
				Assert.Equal(100, control.Level);

				control.BorderType = BorderTypeOptions.BroderTypeFixedSingle;
				Assert.Equal(0x000000, ControlTestHost.Colors(control, new Point(0, 100))[0]);
				// With no border, the fill at level 100 reaches the edge pixel that the border had
				// covered.
				control.BorderType = BorderTypeOptions.BroderTypeNone;
				Assert.Equal(Blue, ControlTestHost.Colors(control, new Point(0, 100))[0]);

				control.Level = 50;
				control.FillColor = Color.Lime;
				control.EmptyColor = Color.White;
				Assert.Equal(new[] { 0x00FF00, 0xFFFFFF }, ControlTestHost.Colors(control, Bottom, Top));

				// In integer mode, LevelInt sets Level too. With Band2IntBreakpoint at 60, level
				// 75 fills yellow at y 40.
				control.AnimationMode = AnimationModeOptions.AnalogIntegerColorFill;
				control.Band2IntBreakpoint = 60;
				control.LevelInt = 75;
				Assert.Equal(75, control.Level);
				Assert.Equal(Yellow, ControlTestHost.Colors(control, new Point(20, 40))[0]);
			}
		}

		[Fact]
		public void BandsPickTheFillColor()
		{
			using (CutawayControl control = NewCutaway())
			using (new ControlTestHost(control))
			{
				control.AnimationMode = AnimationModeOptions.AnalogColorFill;
				// Levels 85 and 75 get different fill colours, so a band breakpoint lies between
				// them.
				control.Level = 85;
				Assert.Equal(Yellow, ControlTestHost.Colors(control, Bottom)[0]);
				control.Level = 75;
				Assert.Equal(Blue, ControlTestHost.Colors(control, Bottom)[0]);

				// At 95 the fill blinks, so over two seconds Bottom shows both red and blue.
				control.Level = 95;
				HashSet<int> blinking = ControlTestHost.ColorsOverTime(control, Bottom);
				Assert.Contains(Red, blinking);
				Assert.Contains(Blue, blinking);

				// With MultiColorFill, each height takes its own band's colour. The four points
				// sit at about levels 84.5, 75, 59.5 and 39.7, all under 88.
				control.Level = 88;
				control.MultiColorFill = true;
				Assert.Equal(new[] { Yellow, Blue, Yellow, Red }, ControlTestHost.Colors(control,
					new Point(20, 20), new Point(20, 31), new Point(20, 49), new Point(20, 72)));

				control.MultiColorFill = false;
				// In discrete mode, the DiscreteValue2 flag alone switches the fill between yellow
				// and blue.
				control.AnimationMode = AnimationModeOptions.DiscreteColorFill;
				control.DiscreteValue2 = true;
				Assert.Equal(Yellow, ControlTestHost.Colors(control, Bottom)[0]);
				control.DiscreteValue2 = false;
				Assert.Equal(Blue, ControlTestHost.Colors(control, Bottom)[0]);
			}
		}

		[Fact]
		public void BlinkingAlternatesTheColorsOnTheTimer()
		{
			using (CutawayControl control = NewCutaway())
			using (new ControlTestHost(control))
			{
				control.BlinkSpeed = BlinkSpeedOptions.Fast;
				Assert.Equal(BlinkSpeedOptions.Fast, control.BlinkSpeed);
				control.BlinkColor = Color.Red;
				control.BlinkMode = CutawayBlinkModeOptions.CutawayBlink;
				// Top (about level 84.5) is above the default level, so the blink shows there as
				// red alternating with the empty colour.
				HashSet<int> seen = ControlTestHost.ColorsOverTime(control, Top);
				Assert.Contains(Red, seen);
				Assert.Contains(Empty, seen);
			}
		}

		[Fact]
		public void CloneAndCopyDrawTheSame()
		{
			// Counts the handlers on the shared timer delegate before any cutaway exists, for
			// comparison at the end.
			int timerHandlers = TestData.Handlers(Cutaway.timerDelegate);
			using (CutawayControl control = NewCutaway())
			using (ControlTestHost host = new ControlTestHost(control))
			{
				control.Level = 80;
				control.FillColor = Color.Lime;
				control.BorderType = BorderTypeOptions.BroderTypeFixedSingle;
				// At level 80, y 40 is filled and y 8 (about level 94.8) is empty, while (0, 100)
				// is the single border's black edge.
				Point[] points = { new Point(20, 40), new Point(20, 8), new Point(0, 100) };
				using (CutawayControl clone = (CutawayControl)control.Clone())
				{
					// The clone joins the form so that it paints as a shown control does.
					host.Form.Controls.Add(clone);
					Assert.Equal(new[] { 0x00FF00, Empty, 0x000000 }, ControlTestHost.Colors(clone, points));
					Assert.Equal(ControlTestHost.Colors(control, points), ControlTestHost.Colors(clone, points));
					// The clone's bands are its own.
					clone.Band1Color = Color.Lime;
					Assert.Equal(Color.Red, control.Band1Color);
				}
				// Cloning leaves the original's seven bands in place.
				Assert.Equal(7, control.BandCount);

				CutawayControl copy = NewCutaway();
				host.Form.Controls.Add(copy);
				// CopyProperties fills a control that already exists, here one already on the
				// form.
				CutawayControl.CopyProperties(control, ref copy);
				Assert.Equal(ControlTestHost.Colors(control, points), ControlTestHost.Colors(copy, points));
				// The copy's blink ticks repaint it.
				int paints = 0;
				copy.Paint += delegate { paints++; };
				copy.BlinkSpeed = BlinkSpeedOptions.Fast;
				copy.BlinkMode = CutawayBlinkModeOptions.CutawayBlink;
				// Pumping messages for two seconds, instead of only sleeping, lets the timer ticks
				// and the paints they cause run on this thread.
				DateTime end = DateTime.Now.AddSeconds(2);
				while (DateTime.Now < end)
				{
					Application.DoEvents();
					System.Threading.Thread.Sleep(40);
				}
				Assert.True(paints > 1);
			}
			// Closing the form releases the copy too, and no cutaway stays on the shared timer.
			Assert.Equal(timerHandlers, TestData.Handlers(Cutaway.timerDelegate));
		}

		[Fact]
		public void BandValuesSetDuringInitializationAreKept()
		{
			using (CutawayControl control = NewCutaway())
			{
				// The band values are set before EndInit, as initialization code sets them. The
				// assertions check that EndInit keeps them and still leaves seven bands.
				control.BeginInit();
				control.Band2Color = Color.Lime;
				control.Band1Breakpoint = 85;
				control.EndInit();
				Assert.Equal(7, control.BandCount);
				Assert.Equal(new object[] { Color.Lime, 85.0, CutawayBandStyleOptions.BandBlink },
					new object[] { control.Band2Color, control.Band1Breakpoint, control.Band1Style });
				// A band colour set after EndInit reads back at once.
				control.Band3Color = Color.Blue;
				Assert.Equal(Color.Blue, control.Band3Color);
			}
		}
	}
}
