using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace SymbolFactory.Tests
{
	/// <summary>
	/// Shows a control on a form, as a program places it, and paints it through its own paint path.
	/// </summary>
	internal sealed class ControlTestHost : IDisposable
	{
		public readonly Form Form = new Form();

		public ControlTestHost(Control control)
		{
			Form.ClientSize = new Size(300, 300);
			Form.Controls.Add(control);
			Form.Show();
			Application.DoEvents();
		}

		/// <summary>
		/// One paint of the control, background then foreground, into a bitmap of its size, once the
		/// paints the program's message loop has pending are done.
		/// (DrawToBitmap under Mono shifts a control whose Region is not its whole rectangle.)
		/// </summary>
		public static Bitmap Paint(Control control)
		{
			Application.DoEvents();
			Bitmap bitmap = new Bitmap(control.Width, control.Height);
			using (Graphics g = Graphics.FromImage(bitmap))
			using (PaintEventArgs e = new PaintEventArgs(g, control.ClientRectangle))
			{
				Invoke(control, "OnPaintBackground", e);
				Invoke(control, "OnPaint", e);
			}
			return bitmap;
		}

		private static void Invoke(Control control, string method, PaintEventArgs e)
		{
			typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });
		}

		/// <summary>
		/// The colours one paint shows at the points asked for.
		/// </summary>
		public static int[] Colors(Control control, params Point[] points)
		{
			using (Bitmap painted = ControlTestHost.Paint(control))
			{
				return Array.ConvertAll(points, point => TestData.Rgb(painted.GetPixel(point.X, point.Y)));
			}
		}

		/// <summary>
		/// The colours painted at point over about two seconds of the control's own timer.
		/// </summary>
		public static HashSet<int> ColorsOverTime(Control control, Point point)
		{
			HashSet<int> seen = new HashSet<int>();
			DateTime end = DateTime.Now.AddSeconds(2);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				seen.Add(Colors(control, point)[0]);
				System.Threading.Thread.Sleep(40);
			}
			return seen;
		}

		public static int Rgb(Control control, int x, int y)
		{
			using (Bitmap bitmap = Paint(control))
			{
				return TestData.Rgb(bitmap.GetPixel(x, y));
			}
		}

		public void Dispose()
		{
			Form.Dispose();
		}
	}
}
