/*
 * Drives both controls from one number: each tick of the form's timer adds step to value, then
 * hands the result to the symbol as AnalogValue1 and to the cutaway as Level. With AnalogColorFill
 * set on both, the two controls follow the same value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SymbolFactoryDotNet;

namespace SymbolFactoryExample
{
	/// <summary>
	/// One StandardControl and one CutawayControl on a form, driven by a value that a timer moves
	/// between 0 and 100.
	/// </summary>
	public class ExampleForm : Form
	{
		private readonly StandardControl symbol = new StandardControl();
		private readonly CutawayControl tank = new CutawayControl();
		private readonly Timer timer = new Timer();
		private double value;
		private double step = 5;

		public ExampleForm()
		{
			Text = "Symbol Factory example";
			ClientSize = new Size(260, 160);

			symbol.Location = new Point(10, 10);
			symbol.Size = new Size(121, 121);
			symbol.AnimationMode = AnimationModeOptions.AnalogColorFill;
			tank.Location = new Point(160, 10);
			tank.Size = new Size(40, 121);
			tank.AnimationMode = AnimationModeOptions.AnalogColorFill;
			Controls.Add(symbol);
			Controls.Add(tank);

			timer.Interval = 250;
			timer.Tick += new EventHandler(this.timer_Tick);
			timer.Start();
		}

		private void timer_Tick(object sender, EventArgs e)
		{
			// The step reverses before a move would leave 0 to 100: from 95 with step 5 the value
			// reaches 100, and on the next tick step flips to -5, giving 95.
			if (value + step > 100 || value + step < 0)
				step = -step;
			value += step;
			symbol.AnalogValue1 = value;
			tank.Level = value;
		}

		[STAThread]
		public static void Main()
		{
			Application.Run(new ExampleForm());
		}
	}
}
