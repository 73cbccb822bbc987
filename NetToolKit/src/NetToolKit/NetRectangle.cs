using System;
using System.Drawing;

namespace NetToolKit
{
	/// <summary>
	/// Rectangle and size fitting helpers.
	/// </summary>
	public class NetRectangle
	{
		/// <summary>
		/// Moves rect so that its centre is at center, on the axes asked for; the size is kept.
		/// </summary>
		public static Rectangle CenterRect(Rectangle rect, Point center, bool horizontal, bool vertical)
		{
			if (horizontal)
				rect.X = center.X - rect.Width / 2;
			if (vertical)
				rect.Y = center.Y - rect.Height / 2;
			return rect;
		}

		/// <summary>
		/// The largest size with the proportions of original that fits in bounds. A zero original
		/// gives bounds.
		/// </summary>
		public static Size GetAspectSize(Size original, Size bounds)
		{
			if (original.Width <= 0 || original.Height <= 0)
				return bounds;

			double scale = Math.Min((double)bounds.Width / original.Width, (double)bounds.Height / original.Height);
			return new Size(Math.Max(1, (int)(original.Width * scale)), Math.Max(1, (int)(original.Height * scale)));
		}

		/// <summary>
		/// Scales source to fit in target, keeping its proportions. A zero source gives target.
		/// </summary>
		public static Size NetScaleToSize(Size target, Size source)
		{
			return GetAspectSize(source, target);
		}
	}
}
