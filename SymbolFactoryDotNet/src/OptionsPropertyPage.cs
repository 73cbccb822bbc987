/*
 * Edits an ActiveSymbol through a clone. The constructor fills the mode, band, rotation and blink
 * controls from the clone, builds a SymbolView and a CategoryTree over the symbol's CategoryPath,
 * and selects the symbol's own category while loading is set. CategoryTree calls CategoryChanged,
 * which reloads SymbolView; SymbolView calls SymbolChanged, which gives the clone the chosen
 * drawing. Apply and OK copy the clone onto the ActiveSymbol; closing clears the band notification
 * and disposes SymbolView.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NetToolKit;
using SymbolFactoryNetEngine;

namespace SymbolFactoryDotNet
{
	/// <summary>
	/// The StandardControl's property dialog. It lists the category files of the symbol's
	/// CategoryPath, shows the chosen category's symbols, and edits the drawing, the bands, the
	/// animation mode, rotation and blink speed of a copy of the ActiveSymbol. Apply and OK copy the
	/// edits onto the ActiveSymbol; Cancel leaves it as it was.
	/// </summary>
	internal class OptionsPropertyPage : Form
	{
		internal ListBox CategoryListBox;
		internal Panel SymbolViewPanel;
		internal Panel SymbolPreviewPanel;
		internal ComboBox AnimationModeComboBox;
		internal NumericUpDown BandCountUpDown;
		internal Label BandCountLabel;
		internal ComboBox RotationComboBox;
		internal ComboBox BlinkSpeedComboBox;
		internal Panel BandPanel;
		internal Button OKButton;
		internal Button CancelPageButton;
		internal Button ApplyButton;
		internal CategoryTree CategoryTree;
		internal SymbolView SymbolView;

		/// <summary>
		/// May be null; Apply then updates the symbol without calling the designer.
		/// </summary>
		private PropertyDesigner designer;
		private ActiveSymbol activeSymbol;
		/// <summary>
		/// The copy the dialog edits, with bands of its own.
		/// </summary>
		private ActiveSymbol editedSymbol;
		private BandAnimation bandAnimation;
		/// <summary>
		/// Set while the dialog selects the symbol's own category and symbol, which is no choice.
		/// </summary>
		private bool loading = true;

		public OptionsPropertyPage(PropertyDesigner designer, ref object activeSymbol, int controlType)
		{
			InitializeComponent();
			this.designer = designer;
			this.activeSymbol = (ActiveSymbol)activeSymbol;
			// The clone takes every edit, so Cancel leaves the ActiveSymbol untouched.
			editedSymbol = (ActiveSymbol)this.activeSymbol.Clone();

			bandAnimation = new BandAnimation(BandPanel, editedSymbol);
			NetMisc.PopulateCombo(AnimationModeComboBox, bandAnimation.FillAnimationModeString());
			AnimationModeComboBox.SelectedIndex = (int)editedSymbol.AnimationMode;
			BandCountUpDown.Value = editedSymbol.BandCount;
			BandCountLabel.Visible = BandCountUpDown.Visible = !this.activeSymbol.HideBandCount;
			NetMisc.PopulateCombo(RotationComboBox, "0,90,180,270");
			// Rotation and blink speed are turned into list indices by MiscFunctions and turned
			// back in the handlers, so each list's order must match those mappings.
			RotationComboBox.SelectedIndex = MiscFunctions.GetRotationIndex(editedSymbol.Rotation);
			NetMisc.PopulateCombo(BlinkSpeedComboBox, "Fast,Medium,Slow");
			BlinkSpeedComboBox.SelectedIndex = MiscFunctions.GetBlinkIndex((short)editedSymbol.BlinkSpeed);

			SymbolView = new SymbolView(SymbolViewPanel);
			// Both callbacks are set before FillTree and SelectByName run, so a selection made
			// during loading can reach CategoryChanged and SymbolChanged; that is why loading is
			// still set.
			SymbolView.callbackNotifySymbolView = new SymbolView.NotifySymbolViewSelChangedDelegate(this.SymbolChanged);
			CategoryTree = new CategoryTree(CategoryListBox, editedSymbol.CategoryPath);
			CategoryTree.callbackNotifyCategoryTree = new CategoryTree.NotifyCategoryTreeSelChangedDelegate(this.CategoryChanged);
			CategoryTree.FillTree();
			CategoryTree.SelectByName(editedSymbol.CategoryName);
			// From here on a symbol selection counts as a choice and replaces the clone's drawing.
			loading = false;

			AnimationModeComboBox.SelectedIndexChanged += new EventHandler(this.AnimationModeComboBox_SelectedIndexChanged);
			BandCountUpDown.ValueChanged += new EventHandler(this.BandCountUpDown_ValueChanged);
			RotationComboBox.SelectedIndexChanged += new EventHandler(this.RotationComboBox_SelectedIndexChanged);
			BlinkSpeedComboBox.SelectedIndexChanged += new EventHandler(this.BlinkSpeedComboBox_SelectedIndexChanged);
			SymbolPreviewPanel.Paint += new PaintEventHandler(this.SymbolPreviewPanel_Paint);
			ApplyButton.Click += new EventHandler(this.ApplyButton_Click);
			OKButton.Click += new EventHandler(this.OKButton_Click);
			this.FormClosed += new FormClosedEventHandler(this.OptionsPropertyPage_FormClosed);
		}

		private void InitializeComponent()
		{
			this.CategoryListBox = new ListBox();
			this.SymbolViewPanel = new Panel();
			this.SymbolPreviewPanel = new Panel();
			this.AnimationModeComboBox = new ComboBox();
			this.BandCountUpDown = new NumericUpDown();
			this.RotationComboBox = new ComboBox();
			this.BlinkSpeedComboBox = new ComboBox();
			this.BandPanel = new Panel();
			this.OKButton = new Button();
			this.CancelPageButton = new Button();
			this.ApplyButton = new Button();
			this.SuspendLayout();

			this.CategoryListBox.Location = new Point(8, 8);
			this.CategoryListBox.Size = new Size(180, 240);
			this.SymbolViewPanel.Location = new Point(196, 8);
			this.SymbolViewPanel.Size = new Size(300, 240);
			this.SymbolViewPanel.BackColor = SystemColors.Window;
			this.SymbolViewPanel.BorderStyle = BorderStyle.Fixed3D;
			this.SymbolPreviewPanel.Location = new Point(504, 8);
			this.SymbolPreviewPanel.Size = new Size(96, 96);
			this.SymbolPreviewPanel.BorderStyle = BorderStyle.FixedSingle;

			AddRow("Animation mode:", this.AnimationModeComboBox, 8, 256);
			this.BandCountLabel = AddRow("Band count:", this.BandCountUpDown, 8, 284);
			this.BandCountUpDown.Minimum = 1;
			this.BandCountUpDown.Maximum = 20;
			AddRow("Rotation:", this.RotationComboBox, 260, 256);
			AddRow("Blink speed:", this.BlinkSpeedComboBox, 260, 284);

			this.BandPanel.Location = new Point(8, 316);
			this.BandPanel.Size = new Size(500, 260);
			this.BandPanel.AutoScroll = true;
			this.BandPanel.BorderStyle = BorderStyle.Fixed3D;

			this.OKButton.Text = "OK";
			this.OKButton.Location = new Point(520, 316);
			this.CancelPageButton.Text = "Cancel";
			this.CancelPageButton.Location = new Point(520, 348);
			this.CancelPageButton.DialogResult = DialogResult.Cancel;
			this.ApplyButton.Text = "Apply";
			this.ApplyButton.Location = new Point(520, 380);

			this.Controls.Add(this.CategoryListBox);
			this.Controls.Add(this.SymbolViewPanel);
			this.Controls.Add(this.SymbolPreviewPanel);
			this.Controls.Add(this.BandPanel);
			this.Controls.Add(this.OKButton);
			this.Controls.Add(this.CancelPageButton);
			this.Controls.Add(this.ApplyButton);
			this.AcceptButton = this.OKButton;
			this.CancelButton = this.CancelPageButton;
			this.ClientSize = new Size(608, 584);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Symbol Factory .NET Properties";
			this.ResumeLayout(false);
		}

		private Label AddRow(string caption, Control control, int x, int y)
		{
			Label label = new Label();
			label.Text = caption;
			label.Location = new Point(x, y + 3);
			label.Size = new Size(100, 20);
			// The control sits 104 pixels right of its caption; for example x = 260 puts the
			// caption at 260 and the control at 364.
			control.Location = new Point(x + 104, y);
			control.Size = new Size(130, 22);
			ComboBox comboBox = control as ComboBox;
			if (comboBox != null)
				comboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.Controls.Add(label);
			this.Controls.Add(control);
			return label;
		}

		private void CategoryChanged()
		{
			// The view is reset with no symbol selected; the clone's symbol is selected again by
			// handle only when the category file's name matches the clone's CategoryName, compared
			// ignoring case.
			SymbolView.SetCategory(CategoryTree.CategoryFile, 0, (int)SymbolSelectionOptions.NoSymbol);
			if (CategoryTree.CategoryFile != null
				&& String.Compare(CategoryTree.CategoryFile.FileName, editedSymbol.CategoryName, true) == 0)
			{
				SymbolView.SelectByHandle(editedSymbol.SymbolHandle);
			}
		}

		/// <summary>
		/// The chosen symbol becomes the edited symbol's drawing.
		/// </summary>
		private void SymbolChanged()
		{
			Symbol symbol = SymbolView.CurrentSymbol;
			// While loading, re-selecting the clone's own symbol must not rewrite it; a symbol
			// without data is ignored.
			if (loading || symbol == null || symbol.Data == null)
				return;
			editedSymbol.SetData(symbol.Data, "SwtbOnly");
			editedSymbol.SymbolHandle = symbol.SymbolHandle;
			editedSymbol.SymbolType = symbol.SymbolType;
			editedSymbol.CategoryName = symbol.CategoryName;
			// Band properties are exchanged again for the new drawing, then each band preview and
			// the main preview are repainted.
			bandAnimation.ExchangeStandardBandProperties(editedSymbol);
			foreach (Control preview in bandAnimation.PreviewPanelList)
			{
				preview.Invalidate();
			}
			SymbolPreviewPanel.Invalidate();
		}

		private void AnimationModeComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			AnimationModeOptions mode = (AnimationModeOptions)AnimationModeComboBox.SelectedIndex;
			long visible = editedSymbol.VisibleAnimationMode;
			// As in StandardControl.AnimationMode: a single visible fill mode replaces any other
			// animating mode.
			if (mode != AnimationModeOptions.None && visible >= (long)AnimationModeOptions.AnalogColorFill
				&& visible <= (long)AnimationModeOptions.AnalogIntegerColorFill)
			{
				// For example, with VisibleAnimationMode set to the DiscreteColorFill value,
				// picking any mode but None selects DiscreteColorFill instead; moving the index
				// re-enters this handler with that mode.
				mode = (AnimationModeOptions)visible;
				AnimationModeComboBox.SelectedIndex = (int)mode;
			}
			editedSymbol.AnimationMode = mode;
			bandAnimation.Mode = editedSymbol.AnimationMode;
			SymbolPreviewPanel.Invalidate();
		}

		private void BandCountUpDown_ValueChanged(object sender, EventArgs e)
		{
			bandAnimation.BandCount = (short)BandCountUpDown.Value;
			SymbolPreviewPanel.Invalidate();
		}

		private void RotationComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			editedSymbol.Rotation = MiscFunctions.GetRotationValue(RotationComboBox.SelectedIndex);
			SymbolPreviewPanel.Invalidate();
		}

		private void BlinkSpeedComboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The index is mapped to the speed value by MiscFunctions and cast to
			// BlinkSpeedOptions; the preview is not repainted.
			editedSymbol.BlinkSpeed = (BlinkSpeedOptions)MiscFunctions.GetBlinkValue(BlinkSpeedComboBox.SelectedIndex);
		}

		private void SymbolPreviewPanel_Paint(object sender, PaintEventArgs e)
		{
			editedSymbol.Draw(e.Graphics, SymbolPreviewPanel.ClientRectangle, false);
		}

		/// <summary>
		/// Copies the edits onto the ActiveSymbol, which keeps bands of its own.
		/// </summary>
		private void ApplyEdits()
		{
			// Band values from the panel are taken into the clone first, so the copy below carries
			// them.
			bandAnimation.ExchangeBandValue();
			ActiveSymbol target = activeSymbol;
			ActiveSymbol.CopyProperties(editedSymbol, ref target);
			activeSymbol.SetModifiedFlag();
		}

		private void ApplyButton_Click(object sender, EventArgs e)
		{
			// Apply may run several times; each run copies the clone's current state again and
			// asks the designer to apply the StandardControl.
			ApplyEdits();
			if (designer != null)
				designer.ApplyStandardControl();
		}

		private void OKButton_Click(object sender, EventArgs e)
		{
			ApplyEdits();
			this.DialogResult = DialogResult.OK;
		}

		private void OptionsPropertyPage_FormClosed(object sender, FormClosedEventArgs e)
		{
			// SymbolView is disposed here because this form created it.
			bandAnimation.ClearBandNotification();
			SymbolView.Dispose();
		}
	}
}
