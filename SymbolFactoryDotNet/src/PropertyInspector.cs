/*
 * Fills a UserControl with a PropertyGrid above a bottom panel holding the visible animation mode
 * choice, the demo timer interval, and OK and Cancel. Setting SelectedObject to a StandardControl
 * relabels the mode entries from its ActiveSymbol and loads the mode and interval from its config
 * when present; SelectedAnimationMode and TimerInterval read the choices back. OK and Cancel only
 * set the hosting form's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// The property grid PropertyDesigner puts on its form: the grid over the edited object, the
	/// choice of the visible animation mode, the demo timer interval, and OK and Cancel buttons that
	/// close the form with that result.
	/// </summary>
	internal class PropertyInspector : UserControl
	{
		/// <summary>
		/// The visible animation mode of each entry of AnimationModeComboBox; 99 shows them all.
		/// </summary>
		private static readonly long[] AnimationModeValues = { 0, 1, 2, 3, 99 };

		internal PropertyGrid PropertyGrid;
		internal Label AnimationModeLabel;
		internal ComboBox AnimationModeComboBox;
		internal NumericUpDown TimerIntervalUpDown;
		internal Button OKButton;
		internal Button CancelInspectorButton;

		public PropertyInspector()
		{
			PropertyGrid = new PropertyGrid();
			AnimationModeComboBox = new ComboBox();
			TimerIntervalUpDown = new NumericUpDown();
			OKButton = new Button();
			CancelInspectorButton = new Button();
			Panel bottom = new Panel();
			AnimationModeLabel = new Label();
			Label intervalLabel = new Label();

			PropertyGrid.Dock = DockStyle.Fill;
			bottom.Dock = DockStyle.Bottom;
			bottom.Height = 64;
			AnimationModeLabel.Text = "Visible animation mode:";
			AnimationModeLabel.Location = new Point(8, 10);
			AnimationModeLabel.Size = new Size(140, 20);
			AnimationModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			AnimationModeComboBox.Items.AddRange(new object[] { "None", "AnalogColorFill", "DiscreteColorFill", "AnalogIntegerColorFill", "All" });
			// The last entry, All (99), is selected by default.
			AnimationModeComboBox.SelectedIndex = AnimationModeValues.Length - 1;
			AnimationModeComboBox.Location = new Point(150, 6);
			AnimationModeComboBox.Size = new Size(170, 22);
			intervalLabel.Text = "Demo timer interval (ms):";
			intervalLabel.Location = new Point(8, 38);
			intervalLabel.Size = new Size(140, 20);
			TimerIntervalUpDown.Minimum = 10;
			TimerIntervalUpDown.Maximum = 60000;
			TimerIntervalUpDown.Value = 300;
			TimerIntervalUpDown.Location = new Point(150, 34);
			TimerIntervalUpDown.Size = new Size(80, 22);
			OKButton.Text = "OK";
			OKButton.Location = new Point(340, 6);
			OKButton.Click += new EventHandler(this.OKButton_Click);
			CancelInspectorButton.Text = "Cancel";
			CancelInspectorButton.Location = new Point(340, 34);
			CancelInspectorButton.Click += new EventHandler(this.CancelInspectorButton_Click);
			bottom.Controls.AddRange(new Control[] { AnimationModeLabel, AnimationModeComboBox, intervalLabel, TimerIntervalUpDown, OKButton, CancelInspectorButton });

			// The Fill grid is added before the Bottom panel, so the panel claims its strip first
			// and the grid fills what remains.
			Dock = DockStyle.Fill;
			Controls.Add(PropertyGrid);
			Controls.Add(bottom);
		}

		/// <summary>
		/// The object the grid edits. A StandardControl also sets the animation mode caption and
		/// texts from its ActiveSymbol, and the mode and timer interval from its config.
		/// </summary>
		public object SelectedObject
		{
			get { return PropertyGrid.SelectedObject; }
			set
			{
				// Any object can go into the grid; only a StandardControl updates the bottom
				// panel, and any other object leaves the earlier captions and choices.
				PropertyGrid.SelectedObject = value;
				StandardControl control = value as StandardControl;
				if (control != null)
				{
					// An empty caption keeps the default label text.
					if (control.activeSymbol.AnimationModeCaptionText != "")
						AnimationModeLabel.Text = control.activeSymbol.AnimationModeCaptionText;
					// Entries 1 to 3 take the symbol's names; None and All keep theirs.
					AnimationModeComboBox.Items[1] = control.activeSymbol.AnalogColorFillModeText;
					AnimationModeComboBox.Items[2] = control.activeSymbol.DiscreteColorFillModeText;
					AnimationModeComboBox.Items[3] = control.activeSymbol.AnalogIntegerColorFillModeText;
					SymbolConfig config = control.GetConfig();
					// The control's VisibleAnimationMode is used unless the config holds a
					// VisibleAnimationMode item, read as a base-10 number.
					long mode = control.VisibleAnimationMode;
					if (config != null && config.GetItemValue("VisibleAnimationMode") != null)
						mode = Convert.ToInt64(config.GetItemValue("VisibleAnimationMode"), 10);
					// A mode not in AnimationModeValues leaves the selection as it was; for
					// example 5 keeps All if nothing else was chosen.
					int index = Array.IndexOf(AnimationModeValues, mode);
					if (index >= 0)
						AnimationModeComboBox.SelectedIndex = index;
					if (config != null && config.GetItemValue("DemoTimerInterval") != null)
						TimerIntervalUpDown.Value = Convert.ToInt32(config.GetItemValue("DemoTimerInterval"), 10);
				}
			}
		}

		public bool HelpVisible
		{
			get { return PropertyGrid.HelpVisible; }
			set { PropertyGrid.HelpVisible = value; }
		}

		public long SelectedAnimationMode
		{
			// Maps the selected entry back through AnimationModeValues, so index 4 gives 99.
			get { return AnimationModeValues[AnimationModeComboBox.SelectedIndex]; }
		}

		public int TimerInterval
		{
			// The interval is only ever set from whole numbers, so the cast drops nothing.
			get { return (int)TimerIntervalUpDown.Value; }
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			CloseForm(DialogResult.OK);
		}

		private void CancelInspectorButton_Click(object sender, EventArgs e)
		{
			CloseForm(DialogResult.Cancel);
		}

		private void CloseForm(DialogResult result)
		{
			// FindForm gives null when the inspector is on no form, and the buttons then do
			// nothing; setting DialogResult on a modal form closes it.
			Form form = FindForm();
			if (form != null)
				form.DialogResult = result;
		}
	}
}
