/*
 * Edits a CutawayControl through a copy made with CopyProperties, whose cutaway is handed to
 * CutawayStyles for the style controls and to BandAnimation for the band panel. Every change
 * handler writes into that shared cutaway and then refreshes the preview or the bands. OK copies
 * the edited control back onto the original only when BandAnimation accepts the band values.
 * Handlers are hooked only after the controls are filled, and the band notification is cleared
 * when the form closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NetToolKit;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// The CutawayControl's property dialog. It edits a copy of the control: CutawayStyles drives
	/// the style controls and BandAnimation the bands. OK copies the edits onto the control; Cancel
	/// leaves it as it was.
	/// </summary>
	internal class CutawayPropertyPage : Form
	{
		internal Panel CutawayPreviewPanel;
		internal Button EmptyColorButton;
		internal Button FillColorButton;
		internal Button BlinkColorButton;
		internal ComboBox BorderTypeComboBox;
		internal ComboBox BlinkModeComboBox;
		internal ComboBox BlinkSpeedComboBox;
		internal CheckBox WaterSurfaceCheckBox;
		internal TextBox LevelMaxTextBox;
		internal TextBox LevelMinTextBox;
		internal TextBox LevelTextBox;
		internal Label BlinkSpeedLabel;
		internal Label BlinkColorLabel;
		internal ComboBox AnimationModeComboBox;
		internal NumericUpDown BandCountUpDown;
		internal Label BandCountLabel;
		internal CheckBox MultiColorFillCheckBox;
		internal Panel BandPanel;
		internal Button DefaultsButton;
		internal Button OKButton;
		internal Button CancelPageButton;

		private CutawayControl cutawayControl;
		/// <summary>
		/// The copy the dialog edits; its cutaway is the one CutawayStyles and BandAnimation work on.
		/// </summary>
		private CutawayControl editedControl;
		/// <summary>
		/// The edited copy's cutaway, shared with CutawayStyles and BandAnimation, so a change made
		/// by either is seen by the other.
		/// </summary>
		private Cutaway cutaway;
		private CutawayStyles cutawayStyles;
		private BandAnimation bandAnimation;

		public CutawayPropertyPage(ref object control)
		{
			InitializeComponent();

			cutawayControl = (CutawayControl)control;
			editedControl = new CutawayControl();
			// The copy is filled before anything reads cutaway, so every edit lands on
			// editedControl and Cancel needs no undo.
			CutawayControl.CopyProperties(cutawayControl, ref editedControl);
			cutaway = editedControl.cutaway;

			cutawayStyles = new CutawayStyles(this, ref cutaway);
			cutawayStyles.InitializeControls();
			cutawayStyles.CutawayToPageControls();

			bandAnimation = new BandAnimation(BandPanel, cutaway);
			NetMisc.PopulateCombo(AnimationModeComboBox, bandAnimation.FillAnimationModeString());
			// The combo index is the AnimationModeOptions value, so the list from
			// FillAnimationModeString has to follow the enum's order.
			AnimationModeComboBox.SelectedIndex = (int)cutaway.AnimationMode;
			BandCountUpDown.Value = cutaway.BandCount;
			BandCountLabel.Visible = BandCountUpDown.Visible = !cutaway.HideBandCount;
			MultiColorFillCheckBox.Checked = cutaway.MultiColorFill;
			// Called again after each style, multi-colour or defaults change, so the band panel
			// follows the cutaway.
			bandAnimation.ExchangeCutawayBandProperties(cutaway);

			// Hooked last, so filling the controls above writes nothing back.
			EventHandler styleChanged = new EventHandler(this.Style_Changed);
			BorderTypeComboBox.SelectedIndexChanged += styleChanged;
			BlinkModeComboBox.SelectedIndexChanged += styleChanged;
			BlinkSpeedComboBox.SelectedIndexChanged += styleChanged;
			WaterSurfaceCheckBox.CheckedChanged += styleChanged;
			LevelMaxTextBox.TextChanged += styleChanged;
			LevelMinTextBox.TextChanged += styleChanged;
			LevelTextBox.TextChanged += styleChanged;
			AnimationModeComboBox.SelectedIndexChanged += new EventHandler(this.AnimationModeComboBox_SelectedIndexChanged);
			BandCountUpDown.ValueChanged += new EventHandler(this.BandCountUpDown_ValueChanged);
			MultiColorFillCheckBox.CheckedChanged += new EventHandler(this.MultiColorFillCheckBox_CheckedChanged);
			CutawayPreviewPanel.Paint += new PaintEventHandler(this.CutawayPreviewPanel_Paint);
			DefaultsButton.Click += new EventHandler(this.DefaultsButton_Click);
			OKButton.Click += new EventHandler(this.OKButton_Click);
			this.FormClosed += new FormClosedEventHandler(this.CutawayPropertyPage_FormClosed);
		}

		private void InitializeComponent()
		{
			this.CutawayPreviewPanel = new Panel();
			this.EmptyColorButton = new Button();
			this.FillColorButton = new Button();
			this.BlinkColorButton = new Button();
			this.BorderTypeComboBox = NewDropDownList();
			this.BlinkModeComboBox = NewDropDownList();
			this.BlinkSpeedComboBox = NewDropDownList();
			this.WaterSurfaceCheckBox = new CheckBox();
			this.LevelMaxTextBox = new TextBox();
			this.LevelMinTextBox = new TextBox();
			this.LevelTextBox = new TextBox();
			this.BlinkSpeedLabel = new Label();
			this.BlinkColorLabel = new Label();
			this.AnimationModeComboBox = NewDropDownList();
			this.BandCountUpDown = new NumericUpDown();
			this.BandCountLabel = new Label();
			this.MultiColorFillCheckBox = new CheckBox();
			this.BandPanel = new Panel();
			this.DefaultsButton = new Button();
			this.OKButton = new Button();
			this.CancelPageButton = new Button();
			this.SuspendLayout();

			this.CutawayPreviewPanel.Location = new Point(8, 8);
			this.CutawayPreviewPanel.Size = new Size(60, 200);
			this.CutawayPreviewPanel.BorderStyle = BorderStyle.FixedSingle;

			AddRow("Empty color:", this.EmptyColorButton, 8, null);
			AddRow("Fill color:", this.FillColorButton, 36, null);
			AddRow("Border type:", this.BorderTypeComboBox, 64, null);
			AddRow("Blink mode:", this.BlinkModeComboBox, 92, null);
			AddRow("Blink speed:", this.BlinkSpeedComboBox, 120, this.BlinkSpeedLabel);
			AddRow("Blink color:", this.BlinkColorButton, 148, this.BlinkColorLabel);
			AddRow("Level max:", this.LevelMaxTextBox, 176, null);
			AddRow("Level min:", this.LevelMinTextBox, 204, null);
			AddRow("Level:", this.LevelTextBox, 232, null);
			this.WaterSurfaceCheckBox.Text = "Water surface";
			this.WaterSurfaceCheckBox.Location = new Point(8, 216);
			this.WaterSurfaceCheckBox.Size = new Size(110, 20);
			this.Controls.Add(this.WaterSurfaceCheckBox);

			AddRow("Animation mode:", this.AnimationModeComboBox, 268, null);
			AddRow("Band count:", this.BandCountUpDown, 296, this.BandCountLabel);
			this.BandCountUpDown.Minimum = 1;
			this.BandCountUpDown.Maximum = 20;
			this.MultiColorFillCheckBox.Text = "Multi-color fill";
			this.MultiColorFillCheckBox.Location = new Point(8, 296);
			this.MultiColorFillCheckBox.Size = new Size(110, 20);
			this.Controls.Add(this.MultiColorFillCheckBox);

			this.BandPanel.Location = new Point(8, 328);
			this.BandPanel.Size = new Size(500, 260);
			this.BandPanel.AutoScroll = true;
			this.BandPanel.BorderStyle = BorderStyle.Fixed3D;

			this.OKButton.Text = "OK";
			this.OKButton.Location = new Point(520, 8);
			this.CancelPageButton.Text = "Cancel";
			this.CancelPageButton.Location = new Point(520, 40);
			this.CancelPageButton.DialogResult = DialogResult.Cancel;
			this.DefaultsButton.Text = "Defaults";
			this.DefaultsButton.Location = new Point(520, 88);

			this.Controls.Add(this.CutawayPreviewPanel);
			this.Controls.Add(this.BandPanel);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelPageButton);
			this.Controls.Add(this.DefaultsButton);
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelPageButton;
			this.ClientSize = new Size(604, 596);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Cutaway Properties";
			this.ResumeLayout(false);
		}

		private static ComboBox NewDropDownList()
		{
			ComboBox comboBox = new ComboBox();
			comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			return comboBox;
		}

		/// <summary>
		/// Places a caption and its control on one row of the right-hand column.
		/// </summary>
		private void AddRow(string caption, Control control, int y, Label label)
		{
			// A label the page keeps a field for is reused, so it can be hidden later; otherwise a
			// new one is made. Buttons get 40 pixels of width and other controls 120.
			if (label == null)
				label = new Label();
			label.Text = caption;
			label.Location = new Point(120, y + 3);
			label.Size = new Size(110, 20);
			control.Location = new Point(240, y);
			control.Size = new Size(control is Button ? 40 : 120, 22);
			this.Controls.Add(label);
			this.Controls.Add(control);
		}

		/// <summary>
		/// Shared by the border, blink and level controls; after the styles update, the bands are
		/// refreshed from the same cutaway.
		/// </summary>
		private void Style_Changed(object sender, EventArgs e)
		{
			// A level being typed is applied once it reads as a number.
			cutawayStyles.UpdateStyleAppearance();
			bandAnimation.ExchangeCutawayBandProperties(cutaway);
		}

		private void AnimationModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The control's setter keeps the mode to a single visible fill mode.
			editedControl.AnimationMode = (AnimationModeOptions)AnimationModeComboBox.SelectedIndex;
			// The mode is read back from the cutaway, so when the setter replaced the choice the
			// combo shows the mode that was kept.
			AnimationModeComboBox.SelectedIndex = (int)cutaway.AnimationMode;
			// BandAnimation gets the kept mode, not the one picked, so the bands match the
			// cutaway.
			bandAnimation.Mode = cutaway.AnimationMode;
			cutawayStyles.UpdateStylePreview();
		}

		private void BandCountUpDown_ValueChanged(object sender, EventArgs e)
		{
			bandAnimation.BandCount = (short)BandCountUpDown.Value;
			cutawayStyles.UpdateStylePreview();
		}

		private void MultiColorFillCheckBox_CheckedChanged(object sender, EventArgs e)
		{
			cutaway.MultiColorFill = MultiColorFillCheckBox.Checked;
			bandAnimation.ExchangeCutawayBandProperties(cutaway);
			cutawayStyles.UpdateStylePreview();
		}

		private void CutawayPreviewPanel_Paint(object sender, PaintEventArgs e)
		{
			cutawayStyles.UpdateStylePreview();
		}

		private void DefaultsButton_Click(object sender, EventArgs e)
		{
			cutawayStyles.SetDefaultValues();
			// The reset cutaway is pushed into the band panel as well.
			bandAnimation.ExchangeCutawayBandProperties(cutaway);
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			// A breakpoint that is not a number keeps the dialog open.
			if (!bandAnimation.ExchangeBandValue())
				return;
			// CopyProperties takes the target by ref; it copies from the edited control onto the
			// original.
			CutawayControl target = cutawayControl;
			CutawayControl.CopyProperties(editedControl, ref target);
			// Setting DialogResult closes the modal form; Cancel needs no handler, as
			// CancelPageButton carries DialogResult.Cancel.
			this.DialogResult = DialogResult.OK;
		}

		private void CutawayPropertyPage_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Runs on OK and Cancel alike, so BandAnimation's notification is cleared whichever
			// way the dialog closes.
			bandAnimation.ClearBandNotification();
		}
	}
}
