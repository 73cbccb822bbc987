/*
 * Lays out a fixed-size "Add to Category" dialog with a preview group box, a description box, a
 * picture-type combo box, a disabled category list and OK, Cancel and a disabled Help button. No
 * event handlers or dialog results are wired here, so the form only provides the layout.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SymbolFactoryNetEngine
{
	/// <summary>
	/// used to add a symbol 
	/// </summary>
	public class AddSymbolForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox PreviewControl;
		private System.Windows.Forms.TextBox textBoxDescription;
		private System.Windows.Forms.ComboBox comboBoxPictureType;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.ListBox CategoryTreeListBox;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Button buttonCancel;
		private System.Windows.Forms.Button buttonHelp;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// create a new AddSymbolForm 
		/// </summary>
		public AddSymbolForm()
		{
			InitializeComponent();
		}

		/// <summary>
		///  clean up after form goes out of scope
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The component container is disposed only on an explicit Dispose, not from a
			// finalizer.
			if( disposing )
				if(components != null)
				{
					components.Dispose();
				}
			
			base.Dispose( disposing );
		}

		/// <summary>
		/// initialize form controls
		/// </summary>
		private void InitializeComponent()
		{
			this.PreviewControl = new System.Windows.Forms.GroupBox();
			this.textBoxDescription = new System.Windows.Forms.TextBox();
			this.comboBoxPictureType = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.CategoryTreeListBox = new System.Windows.Forms.ListBox();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.buttonHelp = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// PreviewControl
			// 
			this.PreviewControl.Location = new System.Drawing.Point(0, 0);
			this.PreviewControl.Name = "PreviewControl";
			this.PreviewControl.Size = new System.Drawing.Size(224, 213);
			this.PreviewControl.TabIndex = 2;
			this.PreviewControl.TabStop = false;
			// 
			// textBoxDescription
			// 
			this.textBoxDescription.Location = new System.Drawing.Point(0, 256);
			this.textBoxDescription.Multiline = true;
			this.textBoxDescription.Name = "textBoxDescription";
			this.textBoxDescription.Size = new System.Drawing.Size(224, 56);
			this.textBoxDescription.TabIndex = 3;
			this.textBoxDescription.Text = "";
			// 
			// comboBoxPictureType
			// 
			this.comboBoxPictureType.Location = new System.Drawing.Point(0, 360);
			this.comboBoxPictureType.Name = "comboBoxPictureType";
			this.comboBoxPictureType.Size = new System.Drawing.Size(224, 21);
			this.comboBoxPictureType.TabIndex = 4;
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(2, 339);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Picture Type :";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(0, 234);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 6;
			this.label2.Text = "Description :";
			// 
			// CategoryTreeListBox
			// 
			this.CategoryTreeListBox.Enabled = false;
			this.CategoryTreeListBox.Location = new System.Drawing.Point(264, 8);
			this.CategoryTreeListBox.Name = "CategoryTreeListBox";
			this.CategoryTreeListBox.Size = new System.Drawing.Size(240, 368);
			this.CategoryTreeListBox.TabIndex = 7;
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(520, 40);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 8;
			this.buttonOK.Text = "OK";
			// 
			// buttonCancel
			// 
			this.buttonCancel.Location = new System.Drawing.Point(520, 72);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.TabIndex = 9;
			this.buttonCancel.Text = "Cancel";
			// 
			// buttonHelp
			// 
			this.buttonHelp.Enabled = false;
			this.buttonHelp.Location = new System.Drawing.Point(520, 120);
			this.buttonHelp.Name = "buttonHelp";
			this.buttonHelp.TabIndex = 10;
			this.buttonHelp.Text = "Help";
			// 
			// AddSymbolForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(624, 437);
			this.Controls.Add(this.buttonHelp);
			this.Controls.Add(this.buttonCancel);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.CategoryTreeListBox);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.comboBoxPictureType);
			this.Controls.Add(this.textBoxDescription);
			this.Controls.Add(this.PreviewControl);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddSymbolForm";
			this.Text = "Add to Category";
			this.ResumeLayout(false);

		}
	}
}
