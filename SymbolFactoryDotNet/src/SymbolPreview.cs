using System.Drawing;
using System.Windows.Forms;
using SymbolFactoryNetEngine;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// Draws one band's copy of a symbol into its preview control, as CutawayPreview does for a
	/// cutaway.
	/// </summary>
	class SymbolPreview
	{
		private ActiveSymbol symbolPreview = null;
		private Control previewControl = null;

		public SymbolPreview(Control control, ref ActiveSymbol activeSymbol)
		{
			symbolPreview = activeSymbol;
			previewControl = control;
		}

		public void DrawPreview()
		{
			if (previewControl == null || symbolPreview == null)
				return;
			Graphics g = previewControl.CreateGraphics();
			symbolPreview.Draw(g, previewControl.ClientRectangle, false);
			g.Dispose();
		}
	}
}
