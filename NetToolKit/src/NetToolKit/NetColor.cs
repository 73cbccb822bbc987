using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;

namespace NetToolKit
{
	/// <summary>
	/// Colour helpers: XAML colour text, brightness changes and gradient fills.
	/// </summary>
	public class NetColor
	{
		/// <summary>
		/// Reads XAML colour text "#AARRGGBB" or "#RRGGBB"; any other text gives Transparent.
		/// </summary>
		public static Color HexToColor(string hexColor)
		{
			if (hexColor == null)
				return Color.Transparent;

			string hex = hexColor.Trim().TrimStart('#');
			uint value;
			if ((hex.Length != 6 && hex.Length != 8)
				|| !UInt32.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
			{
				return Color.Transparent;
			}
			if (hex.Length == 6)
			{
				value |= 0xFF000000;
			}
			return Color.FromArgb(unchecked((int)value));
		}

		/// <summary>
		/// A positive percentage moves each component toward white, a negative one toward black;
		/// alpha is kept.
		/// </summary>
		public static Color GetAdjustColorBrightness(Color color, int percent)
		{
			percent = NetMisc.NetClamp(percent, -100, 100);
			return Color.FromArgb(color.A, AdjustComponent(color.R, percent),
				AdjustComponent(color.G, percent), AdjustComponent(color.B, percent));
		}

		private static int AdjustComponent(int component, int percent)
		{
			if (percent >= 0)
				return component + (255 - component) * percent / 100;
			return component * (100 + percent) / 100;
		}

		/// <summary>
		/// Fills the rectangle with a linear gradient from startColor to endColor, top to bottom when
		/// vertical, else left to right. The angle tilts the gradient in degrees. An empty rectangle
		/// draws nothing.
		/// </summary>
		public static void DrawGradientRectangle(Graphics g, RectangleF rect, bool vertical, int angle, Color startColor, Color endColor)
		{
			if (g == null || rect.Width <= 0 || rect.Height <= 0)
				return;

			float direction = (vertical ? 90 : 0) + angle;
			using (LinearGradientBrush brush = new LinearGradientBrush(rect, startColor, endColor, direction))
			{
				g.FillRectangle(brush, rect);
			}
		}
	}
}
