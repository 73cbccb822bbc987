/*
 * Binds a colour to a wrapped Button: the ButtonColor setter repaints the button, and a click
 * opens a ColorDialog seeded with that colour. Only an OK with a different colour is stored
 * through the setter, and ColorChangedEvent is raised after it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace NetToolKit
{
	/// <summary>
	/// Wraps an existing Button: the button shows ButtonColor, and a click opens a colour dialog
	/// whose new colour is raised through ColorChangedEvent.
	/// </summary>
	public class NetColorButton
	{
		public delegate void ColorChangedDelegate(object sender, Color color);
		public event ColorChangedDelegate ColorChangedEvent;

		private Button button;
		private Color buttonColor = Color.Black;

		public NetColorButton(Button button)
		{
			this.button = button;
			this.button.Click += new EventHandler(this.button_Click);
			ShowColor();
		}

		public Color ButtonColor
		{
			get { return buttonColor; }
			set
			{
				buttonColor = value;
				ShowColor();
			}
		}

		public bool Enabled
		{
			get { return button.Enabled; }
			set { button.Enabled = value; }
		}

		private void ShowColor()
		{
			// A fully transparent colour shows the system control colour; any other is shown
			// opaque, so #80FF0000 paints as plain red.
			button.BackColor = buttonColor.A == 0 ? SystemColors.Control : Color.FromArgb(255, buttonColor);
		}

		private void button_Click(object sender, EventArgs e)
		{
			using (ColorDialog dialog = new ColorDialog())
			{
				dialog.Color = buttonColor;
				if (dialog.ShowDialog() != DialogResult.OK || dialog.Color == buttonColor)
					return;
				ButtonColor = dialog.Color;
			}
			if (ColorChangedEvent != null)
				ColorChangedEvent(this, buttonColor);
		}
	}
}
