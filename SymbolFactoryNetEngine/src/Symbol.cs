using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using NetToolKit;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// A drawing parsed from XAML, with the look it is drawn in: fill mode and colour, background,
	/// rotation, flip, stretch, padding and smoothing. ActiveSymbol adds the animation on top.
	/// </summary>
	[Serializable]
	public class Symbol : IDisposable
	{
		/// <summary>
		/// The built-in placeholder drawing: a grey square with a round window.
		/// </summary>
		private const string DefaultXamlString =
			"<Canvas xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\" Width=\"100\" Height=\"100\">" +
			"<Polygon Points=\"0,0 100,0 100,100 0,100\" Fill=\"#FF808080\" Stroke=\"#FF000000\" />" +
			"<Ellipse Fill=\"#FFD0D0D0\" Stroke=\"#FF000000\" StrokeThickness=\"2\" Canvas.Left=\"25\" Canvas.Top=\"25\" Width=\"50\" Height=\"50\" />" +
			"</Canvas>";

		/// <summary>
		/// The size of the drawing's canvas when it was parsed.
		/// </summary>
		public Size originalSize;

		private long symbolHandle;
		private SymbolTypeOptions symbolType = SymbolTypeOptions.Xaml;
		private string categoryName = "";
		private int symbolIndex = -1;
		private string description = "";
		private string data;
		private string thumbData;
		private NetXamlParser originalFrameworkElement;
		private NetXamlParser cacheFrameworkElement;
		private Size symbolSize;
		private bool enableDefaultXamlFile;
		private Color fillColor = Color.DarkGreen;
		private FillColorModeOptions fillColorMode = FillColorModeOptions.Original;
		private Color backColor = Color.Transparent;
		private BackStyleOptions backStyle = BackStyleOptions.Transparent;
		private FlipOptions flip = FlipOptions.None;
		private short rotation;
		private bool stretch;
		private int padding = 1;
		private bool smoothing = true;
		private bool isDemo = true;
		private bool isModified;

		public Symbol()
		{
		}

		public Symbol(string xaml)
		{
			SetData(xaml, "SyrozaOnly");
		}

		public static string GetDefaultXamlString()
		{
			return DefaultXamlString;
		}

		public long SymbolHandle
		{
			get { return symbolHandle; }
			set { symbolHandle = value; }
		}

		public SymbolTypeOptions SymbolType
		{
			get { return symbolType; }
			set { symbolType = value; }
		}

		public string CategoryName
		{
			get { return categoryName; }
			set { categoryName = value; }
		}

		public int SymbolIndex
		{
			get { return symbolIndex; }
			set { symbolIndex = value; }
		}

		public string Description
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// The XAML text as stored; SetData stores and parses it.
		/// </summary>
		public string Data
		{
			get { return data; }
			set { data = value; }
		}

		public string ThumbData
		{
			get { return thumbData; }
			set { thumbData = value; }
		}

		/// <summary>
		/// The parsed drawing that Draw renders.
		/// </summary>
		public NetXamlParser OriginalFrameworkElement
		{
			get { return originalFrameworkElement; }
			set { originalFrameworkElement = value; }
		}

		public NetXamlParser CacheFrameworkElement
		{
			get { return cacheFrameworkElement; }
			set { cacheFrameworkElement = value; }
		}

		public Size SymbolSize
		{
			get { return symbolSize; }
			set { symbolSize = value; }
		}

		/// <summary>
		/// True loads the built-in default drawing whenever no drawing is set.
		/// </summary>
		public bool EnableDefaultXamlFile
		{
			get { return enableDefaultXamlFile; }
			set
			{
				enableDefaultXamlFile = value;
				LoadDefaultWhenEmpty();
			}
		}

		public Color FillColor
		{
			get { return fillColor; }
			set { fillColor = value; }
		}

		public FillColorModeOptions FillColorMode
		{
			get { return fillColorMode; }
			set { fillColorMode = value; }
		}

		public Color BackColor
		{
			get { return backColor; }
			set { backColor = value; }
		}

		public BackStyleOptions BackStyle
		{
			get { return backStyle; }
			set { backStyle = value; }
		}

		public FlipOptions Flip
		{
			get { return flip; }
			set { flip = value; }
		}

		/// <summary>
		/// Clockwise turn in degrees: 0, 90, 180 or 270.
		/// </summary>
		public short Rotation
		{
			get { return rotation; }
			set { rotation = value; }
		}

		/// <summary>
		/// True fills the bounds; false keeps the canvas proportions, centred.
		/// </summary>
		public bool Stretch
		{
			get { return stretch; }
			set { stretch = value; }
		}

		/// <summary>
		/// Pixels left free on each side of the bounds.
		/// </summary>
		public int Padding
		{
			get { return padding; }
			set { padding = value; }
		}

		public bool Smoothing
		{
			get { return smoothing; }
			set { smoothing = value; }
		}

		/// <summary>
		/// Starts true; only a licensed check clears it.
		/// </summary>
		public bool IsDemo
		{
			get { return isDemo; }
			set { isDemo = value; }
		}

		/// <summary>
		/// Stores and parses the XAML for the keys the engine and the controls pass; other keys are
		/// ignored.
		/// </summary>
		public void SetData(string xaml, string key)
		{
			if (!IsDataKey(key) || xaml == null || xaml.Length == 0)
				return;

			data = xaml;
			originalFrameworkElement = new NetXamlParser(xaml);
			cacheFrameworkElement = originalFrameworkElement.GetClone();
			originalSize = originalFrameworkElement.canvasSize;
			symbolSize = originalSize;
			SetModifiedFlag();
		}

		public string GetData(string key)
		{
			if (!IsDataKey(key))
				return null;
			return data;
		}

		private static bool IsDataKey(string key)
		{
			return key == "SyrozaOnly" || key == "SwtbOnly";
		}

		public Size GetCanvasSize()
		{
			if (originalFrameworkElement == null)
				return Size.Empty;
			return originalFrameworkElement.canvasSize;
		}

		public void SetModifiedFlag()
		{
			isModified = true;
		}

		private void LoadDefaultWhenEmpty()
		{
			if (enableDefaultXamlFile && (originalFrameworkElement == null || originalFrameworkElement.ElementList == null))
			{
				SetData(DefaultXamlString, "SyrozaOnly");
			}
		}

		/// <summary>
		/// Paints BackColor over the rectangle.
		/// </summary>
		public void DrawBackground(Graphics g, Rectangle rect)
		{
			using (SolidBrush brush = new SolidBrush(backColor))
			{
				g.FillRectangle(brush, rect);
			}
		}

		/// <summary>
		/// A plain DEMO mark across the rectangle.
		/// </summary>
		public void DrawDemo(Graphics g, Rectangle rect)
		{
			using (SolidBrush brush = new SolidBrush(Color.FromArgb(200, Color.Red)))
			using (StringFormat format = new StringFormat())
			{
				format.Alignment = StringAlignment.Center;
				format.LineAlignment = StringAlignment.Center;
				g.DrawString("DEMO", SystemFonts.DefaultFont, brush, rect, format);
			}
		}

		public void DrawThumb(Graphics g, Size size)
		{
			Draw(g, new Rectangle(new Point(0, 0), size), true);
		}

		/// <summary>
		/// Renders the drawing into the bounds less Padding. Returns 1 when drawn, -1 when there is
		/// no Graphics, no drawing or no room.
		/// </summary>
		public virtual Int16 Draw(Graphics g, Rectangle bounds, bool drawThumb)
		{
			if (g == null)
				return -1;

			LoadDefaultWhenEmpty();
			if (backStyle == BackStyleOptions.Opaque)
			{
				DrawBackground(g, bounds);
			}

			Size canvas = GetCanvasSize();
			Rectangle target = Rectangle.Inflate(bounds, -padding, -padding);
			if (originalFrameworkElement == null || originalFrameworkElement.ElementList == null
				|| canvas.Width <= 0 || canvas.Height <= 0 || target.Width <= 0 || target.Height <= 0)
			{
				return -1;
			}

			GraphicsState state = g.Save();
			g.SmoothingMode = smoothing ? SmoothingMode.AntiAlias : SmoothingMode.None;
			g.MultiplyTransform(GetDrawingTransform(canvas, target));
			foreach (Element element in originalFrameworkElement.ElementList)
			{
				DrawElement(g, element);
			}
			g.Restore(state);
			isModified = false;
			return 1;
		}

		/// <summary>
		/// Maps canvas coordinates into the target: flip and turn about the canvas centre, then
		/// scale to the target (evenly unless Stretch) and centre there.
		/// </summary>
		private Matrix GetDrawingTransform(Size canvas, Rectangle target)
		{
			bool sideways = rotation == 90 || rotation == 270;
			float turnedWidth = sideways ? canvas.Height : canvas.Width;
			float turnedHeight = sideways ? canvas.Width : canvas.Height;
			float scaleX = target.Width / turnedWidth;
			float scaleY = target.Height / turnedHeight;
			if (!stretch)
			{
				scaleX = scaleY = Math.Min(scaleX, scaleY);
			}

			Matrix matrix = new Matrix();
			matrix.Translate(-canvas.Width / 2f, -canvas.Height / 2f, MatrixOrder.Append);
			matrix.Scale((flip & FlipOptions.Horizontal) != 0 ? -1 : 1,
				(flip & FlipOptions.Vertical) != 0 ? -1 : 1, MatrixOrder.Append);
			matrix.Rotate(rotation, MatrixOrder.Append);
			matrix.Scale(scaleX, scaleY, MatrixOrder.Append);
			matrix.Translate(target.X + target.Width / 2f, target.Y + target.Height / 2f, MatrixOrder.Append);
			return matrix;
		}

		private void DrawElement(Graphics g, Element element)
		{
			if (element.points == null || element.points.Count == 0)
				return;

			Color fill = GetModeColor(element.fillColor);
			Color stroke = GetModeColor(element.stroke);
			int thickness = Math.Max(1, element.strokeThickness);
			if (fillColorMode == FillColorModeOptions.Hollow)
			{
				fill = Color.Transparent;
				stroke = fillColor;
			}

			using (GraphicsPath path = new GraphicsPath())
			{
				Point[] points = (Point[])element.points.ToArray(typeof(Point));
				if (element.type == 3)
				{
					path.AddEllipse(GetEllipseBounds(points));
				}
				else if (element.type == 2)
				{
					path.AddLines(points);
				}
				else
				{
					path.AddPolygon(points);
				}

				if (fill.A > 0 && element.type != 2)
				{
					using (SolidBrush brush = new SolidBrush(fill))
					{
						g.FillPath(brush, path);
					}
				}
				if (stroke.A > 0)
				{
					using (Pen pen = new Pen(stroke, thickness))
					{
						g.DrawPath(pen, path);
					}
				}
			}
		}

		/// <summary>
		/// An ellipse holds its left-top corner and its size; more points give their bounding box.
		/// </summary>
		private static Rectangle GetEllipseBounds(Point[] points)
		{
			if (points.Length == 2)
				return new Rectangle(points[0], new Size(points[1]));

			int left = points[0].X, top = points[0].Y, right = left, bottom = top;
			foreach (Point point in points)
			{
				left = Math.Min(left, point.X);
				top = Math.Min(top, point.Y);
				right = Math.Max(right, point.X);
				bottom = Math.Max(bottom, point.Y);
			}
			return Rectangle.FromLTRB(left, top, right, bottom);
		}

		/// <summary>
		/// Original keeps the element's colour; Shaded gives FillColor lightened or darkened by the
		/// element colour's own brightness; Solid gives FillColor. The element's alpha is kept, so a
		/// transparent part stays transparent.
		/// </summary>
		private Color GetModeColor(Color elementColor)
		{
			switch (fillColorMode)
			{
				case FillColorModeOptions.Shaded:
					Color shaded = NetColor.GetAdjustColorBrightness(fillColor, (int)((elementColor.GetBrightness() - 0.5f) * 120));
					return Color.FromArgb(elementColor.A, shaded);
				case FillColorModeOptions.Solid:
					return Color.FromArgb(elementColor.A, fillColor);
				default:
					return elementColor;
			}
		}

		public virtual void Dispose()
		{
			GC.SuppressFinalize(this);
		}
	}
}
