/*
 * Keeps a cutaway property page and a Cutaway object in step in both directions, and redraws a
 * preview after each edit. InitializeControls wraps the three colour buttons and fills the three
 * combo boxes. CutawayToPageControls and SetDefaultValues then write values into the controls
 * while a flag blocks change handling. UpdateStyleAppearance reads every control back into the
 * cutaway and asks the preview to draw. The preview is built in the constructor over this same
 * cutaway field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using NetToolKit;

namespace SymbolFactoryDotNet
{
	internal class CutawayStyles
	{
		#region cutaway properties
		/// <summary>
		/// The constructor hands this field by ref to CutawayPreview, and UpdateStyleAppearance
		/// writes the control values into it.
		/// </summary>
		private Cutaway cutawayStyle = null;
		private CutawayPropertyPage propertyPage = null;
		/// <summary>
		/// True while code writes values into the controls. UpdateStyleAppearance returns at once
		/// while it is set, so change handlers fired by those writes don't copy half-written
		/// control values back into the cutaway.
		/// </summary>
		private bool stopUpdating = false;
		private CutawayPreview cutawayPreview = null;

		private NetColorButton	buttonNetEmptyColor = null;
		private NetColorButton	buttonNetFillColor = null;
		private NetColorButton	buttonNetBlinkColor = null;

		/// <summary>
		/// Source of the values SetDefaultValues puts into the controls.
		/// </summary>
		private DefaultValues defaultValues = new DefaultValues();
		#endregion
		#region constructors
		/// <summary>
		/// Leaves every field except defaultValues null, so each public method returns without
		/// doing anything.
		/// </summary>
		public CutawayStyles()
		{
		}

		/// <summary>
		/// The preview panel is read from the page here, so page must not be null.
		/// </summary>
		public CutawayStyles(CutawayPropertyPage page, ref Cutaway cutaway)
		{
			propertyPage = page;
			cutawayStyle = cutaway;

			// create instance of cutaway preview
			cutawayPreview = new CutawayPreview(propertyPage.CutawayPreviewPanel, ref cutawayStyle);

		}
		#endregion
		#region Public Methods
		/// <summary>
		/// Must run before CutawayToPageControls or SetDefaultValues, since both set colours
		/// through the button wrappers created here.
		/// </summary>
		public void InitializeControls()
		{
			if(propertyPage == null)
				return;

			// set initial values of controls and draw inital preview

			if(cutawayStyle != null)
			{
				//  build a NetColorButton for the EmptyColorButton
				buttonNetEmptyColor = new NetColorButton(this.propertyPage.EmptyColorButton);
				// subscribe to the colorButton EventHandler
				buttonNetEmptyColor.ColorChangedEvent += new NetColorButton.ColorChangedDelegate(buttonNetEmptyColor_ColorChangedEvent);

				//  build a NetColorButton for the FillColorButton
				buttonNetFillColor = new NetColorButton(this.propertyPage.FillColorButton);
				// subscribe to the color button EventHandler
				buttonNetFillColor.ColorChangedEvent += new NetColorButton.ColorChangedDelegate(buttonNetFillColor_ColorChangedEvent);

				//  build a NetColorButton for the BlinkColorButton
				buttonNetBlinkColor = new NetColorButton(this.propertyPage.BlinkColorButton);
				// subscribe to the color button EventHandler
				buttonNetBlinkColor.ColorChangedEvent += new NetColorButton.ColorChangedDelegate(buttonNetBlinkColor_ColorChangedEvent);

				// The item order must match the enum order, because later code maps SelectedIndex
				// to and from BorderType and blink mode by plain casts.
				NetMisc.PopulateCombo(propertyPage.BorderTypeComboBox, cutawayStyle.BorderTypeString());
				NetMisc.PopulateCombo(propertyPage.BlinkModeComboBox, cutawayStyle.BlinkModeString());
				NetMisc.PopulateCombo(propertyPage.BlinkSpeedComboBox, cutawayStyle.BlinkSpeedString());

			}
		}
		#region Cutaway functions
		public void CutawayToPageControls()
		{
			if(cutawayStyle == null || propertyPage == null)
				return;

			// Set before touching any control so that updates triggered by these writes are
			// skipped; it is cleared at the end.
			stopUpdating = true;

			propertyPage.BlinkModeComboBox.SelectedIndex = (int) cutawayStyle.BlinkMode;  

			buttonNetBlinkColor.ButtonColor = cutawayStyle.ActiveBlinkColor;  

			BlinkSpeedOptions blinkSpeed = cutawayStyle.BlinkSpeed;

			// Fast, Medium and Slow map to combo positions 0, 1 and 2. Any other speed leaves the
			// current selection as it is.
			if(blinkSpeed == BlinkSpeedOptions.Fast) 
				propertyPage.BlinkSpeedComboBox.SelectedIndex = 0;
			else if(blinkSpeed == BlinkSpeedOptions.Medium) 
				propertyPage.BlinkSpeedComboBox.SelectedIndex = 1;
			else if(blinkSpeed == BlinkSpeedOptions.Slow) 
				propertyPage.BlinkSpeedComboBox.SelectedIndex = 2;  

			propertyPage.BorderTypeComboBox.SelectedIndex = (int) cutawayStyle.BorderType;  

			if(cutawayStyle.WaterSurface)
			{
				propertyPage.WaterSurfaceCheckBox.CheckState = CheckState.Checked;
			}
			else
			{
				propertyPage.WaterSurfaceCheckBox.CheckState = CheckState.Unchecked;
			}

			buttonNetEmptyColor.ButtonColor = cutawayStyle.EmptyColor;  
			buttonNetFillColor.ButtonColor = cutawayStyle.ActiveFillColor;  
			
			// Levels go out as plain text, and UpdateStyleAppearance parses them back through
			// ReadLevel.
			propertyPage.LevelMaxTextBox.Text = System.Convert.ToString(cutawayStyle.LevelMax);
			propertyPage.LevelMinTextBox.Text = System.Convert.ToString(cutawayStyle.LevelMin);
			propertyPage.LevelTextBox.Text = System.Convert.ToString(cutawayStyle.Level);

			// Unlike SetDefaultValues, this does not call UpdateStyleAppearance, so the preview is
			// not redrawn here.
			stopUpdating = false;
		}

		/// <summary>
		/// Called by each colour-change handler and at the end of SetDefaultValues. It copies every
		/// control into the cutaway, not just the one that changed, then redraws.
		/// </summary>
		internal void UpdateStyleAppearance()
		{
			// user has made changes to controls
			// update cutaway object and preview

			if(stopUpdating)
				return;		// don't update when setting initial values

			// Needs InitializeControls to have run, since the colour buttons are null before it.
			cutawayStyle.ActiveFillColor = this.buttonNetFillColor.ButtonColor;
			cutawayStyle.EmptyColor = this.buttonNetEmptyColor.ButtonColor;
			// With no selection the index is -1, and it is cast to the enum as is.
			cutawayStyle.BorderType = (BorderTypeOptions) this.propertyPage.BorderTypeComboBox.SelectedIndex;
			if(propertyPage.WaterSurfaceCheckBox.CheckState == CheckState.Checked)
				cutawayStyle.WaterSurface = true;
			else
				cutawayStyle.WaterSurface = false;

			cutawayStyle.ActiveBlinkMode = (CutawayBlinkModeOptions) this.propertyPage.BlinkModeComboBox.SelectedIndex;
   
			// When no blinking is chosen, the blink speed and colour controls are greyed out, but
			// their values are still copied below.
			if(cutawayStyle.ActiveBlinkMode == CutawayBlinkModeOptions.CutawayNoBlink)
			{
				this.propertyPage.BlinkSpeedComboBox.Enabled = false; 
				this.propertyPage.BlinkSpeedLabel.Enabled = false; 
				this.propertyPage.BlinkColorLabel.Enabled = false; 
				this.propertyPage.BlinkColorButton.Enabled = false; 
			}
			else
			{
				this.propertyPage.BlinkSpeedComboBox.Enabled = true; 
				this.propertyPage.BlinkSpeedLabel.Enabled = true; 
				this.propertyPage.BlinkColorLabel.Enabled = true; 
				this.propertyPage.BlinkColorButton.Enabled = true; 
			}

			cutawayStyle.ActiveBlinkColor = this.buttonNetBlinkColor.ButtonColor;
			// Index 0, 1 or 2 becomes Fast, Medium or Slow; any other index, such as -1 with
			// nothing selected, gives Medium.
			cutawayStyle.BlinkSpeed = (BlinkSpeedOptions)MiscFunctions.GetBlinkValue(this.propertyPage.BlinkSpeedComboBox.SelectedIndex);
			// For example, "12" sets LevelMax to 12, while "" keeps the old LevelMax. Each box is
			// read on its own, so one bad entry doesn't stop the others.
			cutawayStyle.LevelMax = ReadLevel(this.propertyPage.LevelMaxTextBox, cutawayStyle.LevelMax);
			cutawayStyle.LevelMin = ReadLevel(this.propertyPage.LevelMinTextBox, cutawayStyle.LevelMin);
			cutawayStyle.Level = ReadLevel(this.propertyPage.LevelTextBox, cutawayStyle.Level);

			UpdateStylePreview();
		}

		/// <summary>
		/// A level box that is empty or holds no number yet keeps the level it had, so the other
		/// changes are still applied and drawn.
		/// </summary>
		private static double ReadLevel(TextBox levelBox, double currentLevel)
		{
			double level;
			// TryParse uses the current culture, so the accepted decimal separator follows the
			// system settings.
			return Double.TryParse(levelBox.Text, out level) ? level : currentLevel;
		}

		public void UpdateStylePreview()
		{
			// Null only when the parameterless constructor was used.
			if(cutawayPreview == null)
				return;

			cutawayPreview.DrawPreview();

		}
		#endregion  // Cutaway functions
		/// <summary>
		/// Writes the defaults into the controls, not into the cutaway. The closing
		/// UpdateStyleAppearance call then copies them across and redraws.
		/// </summary>
		public void SetDefaultValues()
		{
			// set controls to default values
			if(cutawayStyle == null || propertyPage == null)
				return;

			stopUpdating = true;

			propertyPage.BlinkModeComboBox.SelectedIndex = (int) defaultValues.DefaultBlinkMode;

			buttonNetBlinkColor.ButtonColor = defaultValues.DefaultBlinkColor;  

			BlinkSpeedOptions blinkSpeed = defaultValues.DefaultBlinkSpeed;

			if(blinkSpeed == BlinkSpeedOptions.Fast) 
				propertyPage.BlinkSpeedComboBox.SelectedIndex = 0;
			else if(blinkSpeed == BlinkSpeedOptions.Medium) 
				propertyPage.BlinkSpeedComboBox.SelectedIndex = 1;
			else if(blinkSpeed == BlinkSpeedOptions.Slow) 
				propertyPage.BlinkSpeedComboBox.SelectedIndex = 2;  

			propertyPage.BorderTypeComboBox.SelectedIndex = (int) defaultValues.DefaultBorderType;  

			if(defaultValues.DefaultWaterSurface)
			{
				propertyPage.WaterSurfaceCheckBox.CheckState = CheckState.Checked;
			}
			else
			{
				propertyPage.WaterSurfaceCheckBox.CheckState = CheckState.Unchecked;
			}

			buttonNetEmptyColor.ButtonColor = defaultValues.DefaultEmptyColor;  
			buttonNetFillColor.ButtonColor = defaultValues.DefaultFillColor;  
			
			propertyPage.LevelMaxTextBox.Text = System.Convert.ToString(defaultValues.DefaultLevelMax);
			propertyPage.LevelMinTextBox.Text = System.Convert.ToString(defaultValues.DefaultLevelMin);
			propertyPage.LevelTextBox.Text = System.Convert.ToString(defaultValues.DefaultLevel);

			// Must be cleared before the call below, which otherwise returns without doing
			// anything.
			stopUpdating = false;

			// update cutaway appearance
			UpdateStyleAppearance();
		}
		#endregion

		#region Private Event Handlers
		/// <summary>
		/// Each colour handler ignores the colour it is given and rereads all controls, the changed
		/// button included.
		/// </summary>
		private void buttonNetEmptyColor_ColorChangedEvent(object sender, Color color) 
		{
			UpdateStyleAppearance();
		}
		private void buttonNetFillColor_ColorChangedEvent(object sender, Color color)
		{
			UpdateStyleAppearance();
		}
		private void buttonNetBlinkColor_ColorChangedEvent(object sender, Color color)
		{
			UpdateStyleAppearance();
		}
		#endregion
	}
}
