using System.Drawing;
using System.Windows.Forms;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// Cutaway Preview Class
	/// </summary>
	class CutawayPreview
	{
		private Cutaway cutaway = null;
		private System.Windows.Forms.Control previewControl = null;

		public CutawayPreview()
		{
		}

		// Overloaded constructor to initialize the control and cutaway from the Form
		public CutawayPreview(System.Windows.Forms.Control control, ref Cutaway cutaway)
		{
			this.cutaway = cutaway;
			previewControl = control;
		}

		// Draw the cutaway into the preview control.
		public void DrawPreview()
		{
			// Does nothing when built with the parameterless constructor, so a preview without a
			// control or cutaway is a silent no-op.
			if (previewControl == null || cutaway == null)
				return;
			Graphics g = previewControl.CreateGraphics();
			// The client rectangle is passed as both rectangles, so the cutaway fills the whole
			// control.
			cutaway.Draw(g, previewControl.ClientRectangle, previewControl.ClientRectangle);
			// Disposed here because CreateGraphics hands ownership to the caller.
			g.Dispose();
		}
	}
}
