/*
 * An About dialog showing the product name and version, a set of text lines with built-in
 * fallbacks, and a live symbol preview. The name and version come from the file version resource
 * of the StandardControl assembly. The text lines come from a config file beside the executable.
 * On load, GetConfig must run before the SetLineLabel calls, because they read the config field it
 * fills. If reading fails, config stays null and every line shows its default text.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using SymbolFactoryNetEngine;

namespace SymbolFactoryDotNet
{
	internal class About : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Panel panelPreview;
		private System.Windows.Forms.Button buttonOK;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.TextBox textVersion;
		private System.Windows.Forms.TextBox textProductName;
		private System.Windows.Forms.Label Line1Label;
		private System.Windows.Forms.Label CopyrightLabel;
		private System.Windows.Forms.Label Line2Label;
		private System.Windows.Forms.Label Line3Label;
		private System.Windows.Forms.Label Line4Label;
		private System.Windows.Forms.Label Line5Label;
		private System.Windows.Forms.Label Line6Label;
		private System.Windows.Forms.Label Line7Label;
		private System.Windows.Forms.Label Line8Label;
		private System.Windows.Forms.Label Line9Label;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// Stays null until GetConfig reads the file successfully; null tells SetLineLabel to use
		/// defaults.
		/// </summary>
		private SymbolConfig config = null;


		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		public About()
		{
			// Required designer code
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Managed components are released only on an explicit Dispose, not from a finalizer.
			if(disposing)
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(About));
			this.panelPreview = new System.Windows.Forms.Panel();
			this.buttonOK = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.textVersion = new System.Windows.Forms.TextBox();
			this.textProductName = new System.Windows.Forms.TextBox();
			this.Line1Label = new System.Windows.Forms.Label();
			this.Line2Label = new System.Windows.Forms.Label();
			this.Line3Label = new System.Windows.Forms.Label();
			this.Line4Label = new System.Windows.Forms.Label();
			this.Line5Label = new System.Windows.Forms.Label();
			this.Line6Label = new System.Windows.Forms.Label();
			this.Line7Label = new System.Windows.Forms.Label();
			this.CopyrightLabel = new System.Windows.Forms.Label();
			this.Line8Label = new System.Windows.Forms.Label();
			this.Line9Label = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelPreview
			// 
			this.panelPreview.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.panelPreview.Location = new System.Drawing.Point(16, 8);
			this.panelPreview.Name = "panelPreview";
			this.panelPreview.Size = new System.Drawing.Size(120, 120);
			this.panelPreview.TabIndex = 0;
			this.panelPreview.Paint += new System.Windows.Forms.PaintEventHandler(this.panelPreview_Paint);
			// 
			// buttonOK
			// 
			this.buttonOK.Location = new System.Drawing.Point(264, 288);
			this.buttonOK.Name = "buttonOK";
			this.buttonOK.TabIndex = 1;
			this.buttonOK.Text = "OK";
			this.buttonOK.Click += new System.EventHandler(this.buttonOk_Click);
			// 
			// panel1
			// 
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.textVersion);
			this.panel1.Controls.Add(this.textProductName);
			this.panel1.Location = new System.Drawing.Point(161, 8);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(320, 72);
			this.panel1.TabIndex = 2;
			// 
			// textVersion
			// 
			this.textVersion.BackColor = System.Drawing.SystemColors.Control;
			this.textVersion.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textVersion.Location = new System.Drawing.Point(15, 29);
			this.textVersion.Name = "textVersion";
			this.textVersion.ReadOnly = true;
			this.textVersion.Size = new System.Drawing.Size(288, 13);
			this.textVersion.TabIndex = 2;
			this.textVersion.Text = "";
			this.textVersion.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// textProductName
			// 
			this.textProductName.BackColor = System.Drawing.SystemColors.Control;
			this.textProductName.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textProductName.Location = new System.Drawing.Point(16, 12);
			this.textProductName.Name = "textProductName";
			this.textProductName.ReadOnly = true;
			this.textProductName.Size = new System.Drawing.Size(288, 13);
			this.textProductName.TabIndex = 1;
			this.textProductName.Text = "";
			this.textProductName.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			// 
			// Line1Label
			// 
			this.Line1Label.Location = new System.Drawing.Point(161, 88);
			this.Line1Label.Name = "Line1Label";
			this.Line1Label.Size = new System.Drawing.Size(327, 16);
			this.Line1Label.TabIndex = 3;
			this.Line1Label.Text = "Line1";
			this.Line1Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line2Label
			// 
			this.Line2Label.Location = new System.Drawing.Point(161, 100);
			this.Line2Label.Name = "Line2Label";
			this.Line2Label.Size = new System.Drawing.Size(327, 16);
			this.Line2Label.TabIndex = 4;
			this.Line2Label.Text = "Line2";
			this.Line2Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line3Label
			// 
			this.Line3Label.Location = new System.Drawing.Point(161, 113);
			this.Line3Label.Name = "Line3Label";
			this.Line3Label.Size = new System.Drawing.Size(327, 16);
			this.Line3Label.TabIndex = 5;
			this.Line3Label.Text = "Line3";
			this.Line3Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line4Label
			// 
			this.Line4Label.Location = new System.Drawing.Point(161, 127);
			this.Line4Label.Name = "Line4Label";
			this.Line4Label.Size = new System.Drawing.Size(327, 16);
			this.Line4Label.TabIndex = 6;
			this.Line4Label.Text = "Line4";
			this.Line4Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line5Label
			// 
			this.Line5Label.Location = new System.Drawing.Point(161, 142);
			this.Line5Label.Name = "Line5Label";
			this.Line5Label.Size = new System.Drawing.Size(327, 16);
			this.Line5Label.TabIndex = 7;
			this.Line5Label.Text = "Line5";
			this.Line5Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line6Label
			// 
			this.Line6Label.Location = new System.Drawing.Point(161, 158);
			this.Line6Label.Name = "Line6Label";
			this.Line6Label.Size = new System.Drawing.Size(327, 16);
			this.Line6Label.TabIndex = 8;
			this.Line6Label.Text = "Line6";
			this.Line6Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line7Label
			// 
			this.Line7Label.Location = new System.Drawing.Point(161, 174);
			this.Line7Label.Name = "Line7Label";
			this.Line7Label.Size = new System.Drawing.Size(327, 16);
			this.Line7Label.TabIndex = 9;
			this.Line7Label.Text = "Line7";
			this.Line7Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// CopyrightLabel
			// 
			this.CopyrightLabel.Location = new System.Drawing.Point(161, 259);
			this.CopyrightLabel.Name = "CopyrightLabel";
			this.CopyrightLabel.Size = new System.Drawing.Size(327, 16);
			this.CopyrightLabel.TabIndex = 10;
			this.CopyrightLabel.Text = "CopyrightLabel";
			this.CopyrightLabel.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line8Label
			// 
			this.Line8Label.Location = new System.Drawing.Point(161, 190);
			this.Line8Label.Name = "Line8Label";
			this.Line8Label.Size = new System.Drawing.Size(327, 16);
			this.Line8Label.TabIndex = 11;
			this.Line8Label.Text = "Line8";
			this.Line8Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Line9Label
			// 
			this.Line9Label.Location = new System.Drawing.Point(161, 203);
			this.Line9Label.Name = "Line9Label";
			this.Line9Label.Size = new System.Drawing.Size(327, 16);
			this.Line9Label.TabIndex = 12;
			this.Line9Label.Text = "Line9";
			this.Line9Label.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(168, 96);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(312, 16);
			this.label5.TabIndex = 3;
			this.label5.Text = "Line1";
			this.label5.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// About
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 317);
			this.Controls.Add(this.Line9Label);
			this.Controls.Add(this.Line8Label);
			this.Controls.Add(this.CopyrightLabel);
			this.Controls.Add(this.Line7Label);
			this.Controls.Add(this.Line6Label);
			this.Controls.Add(this.Line5Label);
			this.Controls.Add(this.Line4Label);
			this.Controls.Add(this.Line3Label);
			this.Controls.Add(this.Line2Label);
			this.Controls.Add(this.Line1Label);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.buttonOK);
			this.Controls.Add(this.panelPreview);
			this.Controls.Add(this.label5);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "About";
			this.Text = "About Symbol Factory DotNet";
			this.Load += new System.EventHandler(this.About_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
 
		private void About_Load(object sender, System.EventArgs e)
		{
			// Get configuration
			GetConfig();	

			// Display product name and version
			// Product name and version come from the file version resource of the assembly that
			// defines StandardControl.
			FileVersionInfo fileVersionInfo = FileVersionInfo.GetVersionInfo(typeof(StandardControl).Assembly.Location);

			textProductName.Text = fileVersionInfo.FileDescription;
			textVersion.Text = "Version " + fileVersionInfo.FileVersion;

			// Display info from config
			SetLineLabel(Line1Label,"Line1","Example Vendor Inc.");
			// Lines whose default is a single space show blank unless the config supplies text for
			// that item.
			SetLineLabel(Line2Label,"Line2"," ");
			SetLineLabel(Line3Label,"Line3","100 Example Street, Sample City, 00000, USA");
			SetLineLabel(Line4Label,"Line4","Support E-Mail: support@vendor.example");
			SetLineLabel(Line5Label,"Line5","Sales EMail: sales@vendor.example");
			SetLineLabel(Line6Label,"Line6","www.vendor.example/SymbolFactoryDotNet");
			SetLineLabel(Line7Label,"Line7","Phone: (555) 010-0000   Fax: (555) 010-0001  ");
			SetLineLabel(Line8Label,"Line8"," ");
			SetLineLabel(Line9Label,"Line9"," ");
			SetLineLabel(CopyrightLabel,"AboutCopyRight","Copyright © Example Vendor Corp.");
		}

		// Get config from config file
		void GetConfig()
		{
			// The config is looked up only in the executable's startup folder, under a fixed file
			// name.
			string configPath = Application.StartupPath + "\\" + "SymbolFactoryDotNet.Config";
			// Any exception from reading, such as a missing or malformed file, is swallowed,
			// leaving config null so the labels fall back to their defaults.
			try
			{
				config = SymbolConfig.ReadConfig(configPath);
			}
			catch (Exception )
			{
			}
		}
	
		// Set the label text from config
		void SetLineLabel(Label label, string itemName, string defaultText)
		{
			// A null argument leaves the label untouched, so it keeps its designer text, such as
			// "Line1".
			if(label == null || defaultText == null || itemName == null)
				return;
			if(config == null)
			{
				label.Text = defaultText;
				return;
			}
			string text = defaultText;
			// A null result keeps the default; any non-null value, even an empty string, replaces
			// it.
			string configText = config.GetItemValue(itemName);
			if(configText != null)
				text = configText;
			label.Text = text;
		}

		private void panelPreview_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			// A new symbol is built and drawn on every paint of the preview panel, into the
			// paint's own graphics, and released again.
			ActiveSymbol symbol = new ActiveSymbol();
			symbol.EnableDefaultXamlFile = true;
			Graphics g = e.Graphics;
			symbol.Draw(g,panelPreview.ClientRectangle,false);
			symbol.Dispose();
		}

		private void buttonOk_Click(object sender, System.EventArgs e)
		{
			// Setting DialogResult on a form shown modally closes it and returns OK to the caller.
			DialogResult = DialogResult.OK;
		}
	}
}
