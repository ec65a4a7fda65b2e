/*
 * A settings dialog that reads its starting values from Form4's stored entries when it loads. On
 * OK it writes every field back under the same keys, then copies them onto the live Form4 fields
 * so they take effect at once. Cancel, or Escape through CancelButton, closes the dialog without
 * writing anything.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolvaFen
{
	public class Options : Form
	{
		private IContainer components = null;

		private Label lblUnit;

		private ComboBox cmbUnit;

		private Label lblStyle;

		private ComboBox cmbStyle;

		private Label lblIconStyle;

		private ComboBox cmbIconStyle;

		private Label lblOpacity;

		private NumericUpDown numOpacity;

		private CheckBox chkStartupDisplay;

		private Label lblCid;

		private TextBox txtCid;

		private Button btnOK;

		private Button btnCancel;

		public Options()
		{
			InitializeComponent();
		}

		private void Options_Load(object sender, EventArgs e)
		{
			Form4 form = Form4.THIS;
			cmbUnit.SelectedItem = form.readEntry("unit");
			cmbStyle.SelectedItem = form.readEntry("style1");
			cmbIconStyle.SelectedItem = form.readEntry("iconstyle");
			// Any stored value other than exactly "0" checks the box.
			chkStartupDisplay.Checked = form.readEntry("startup_display") != "0";
			txtCid.Text = form.readEntry("cid");
			// Convert.ToInt32 throws on text that is not a number, and setting Value outside the
			// control's range (minimum 10, default maximum 100) throws too; the empty catch then
			// keeps the designer default of 80.
			try
			{
				numOpacity.Value = Convert.ToInt32(form.readEntry("opacity"));
			}
			catch
			{
			}
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			Form4 form = Form4.THIS;
			// The combo boxes are read through Text rather than SelectedItem, so an empty
			// selection is stored as an empty string.
			form.writeEntry("unit", cmbUnit.Text);
			form.writeEntry("style1", cmbStyle.Text);
			form.writeEntry("iconstyle", cmbIconStyle.Text);
			form.writeEntry("opacity", numOpacity.Value.ToString());
			form.writeEntry("startup_display", chkStartupDisplay.Checked ? "1" : "0");
			form.writeEntry("cid", txtCid.Text.Trim());
			form.reg_unit = cmbUnit.Text;
			form.graphStyle = cmbStyle.Text;
			form.iconStyle = cmbIconStyle.Text;
			// The stored value is a percentage and Form.Opacity takes 0 to 1, so 80 becomes 0.8
			// and the minimum of 10 becomes 0.1.
			form.Opacity = (double)numOpacity.Value / 100.0;
			form.cid = txtCid.Text.Trim();
			Close();
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.lblUnit = new System.Windows.Forms.Label();
			this.cmbUnit = new System.Windows.Forms.ComboBox();
			this.lblStyle = new System.Windows.Forms.Label();
			this.cmbStyle = new System.Windows.Forms.ComboBox();
			this.lblIconStyle = new System.Windows.Forms.Label();
			this.cmbIconStyle = new System.Windows.Forms.ComboBox();
			this.lblOpacity = new System.Windows.Forms.Label();
			this.numOpacity = new System.Windows.Forms.NumericUpDown();
			this.chkStartupDisplay = new System.Windows.Forms.CheckBox();
			this.lblCid = new System.Windows.Forms.Label();
			this.txtCid = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numOpacity)).BeginInit();
			this.SuspendLayout();
			// 
			// lblUnit
			// 
			this.lblUnit.AutoSize = true;
			this.lblUnit.Location = new System.Drawing.Point(12, 15);
			this.lblUnit.Name = "lblUnit";
			this.lblUnit.TabIndex = 0;
			this.lblUnit.Text = "Unit:";
			// 
			// cmbUnit
			// 
			this.cmbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUnit.Items.AddRange(new object[] {
            "Auto",
            "KB/s",
            "Kbps",
            "Mbps"});
			this.cmbUnit.Location = new System.Drawing.Point(110, 12);
			this.cmbUnit.Name = "cmbUnit";
			this.cmbUnit.Size = new System.Drawing.Size(150, 21);
			this.cmbUnit.TabIndex = 1;
			// 
			// lblStyle
			// 
			this.lblStyle.AutoSize = true;
			this.lblStyle.Location = new System.Drawing.Point(12, 42);
			this.lblStyle.Name = "lblStyle";
			this.lblStyle.TabIndex = 2;
			this.lblStyle.Text = "Graph style:";
			// 
			// cmbStyle
			// 
			this.cmbStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbStyle.Items.AddRange(new object[] {
            "Line Graph Double",
            "Line Graph Single",
            "Flip Graph",
            "Vertical Lines"});
			this.cmbStyle.Location = new System.Drawing.Point(110, 39);
			this.cmbStyle.Name = "cmbStyle";
			this.cmbStyle.Size = new System.Drawing.Size(150, 21);
			this.cmbStyle.TabIndex = 3;
			// 
			// lblIconStyle
			// 
			this.lblIconStyle.AutoSize = true;
			this.lblIconStyle.Location = new System.Drawing.Point(12, 69);
			this.lblIconStyle.Name = "lblIconStyle";
			this.lblIconStyle.TabIndex = 4;
			this.lblIconStyle.Text = "Tray icon style:";
			// 
			// cmbIconStyle
			// 
			this.cmbIconStyle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbIconStyle.Items.AddRange(new object[] {
            "Line Graph Double",
            "Line Graph Single",
            "Flip Graph",
            "Vertical Lines"});
			this.cmbIconStyle.Location = new System.Drawing.Point(110, 66);
			this.cmbIconStyle.Name = "cmbIconStyle";
			this.cmbIconStyle.Size = new System.Drawing.Size(150, 21);
			this.cmbIconStyle.TabIndex = 5;
			// 
			// lblOpacity
			// 
			this.lblOpacity.AutoSize = true;
			this.lblOpacity.Location = new System.Drawing.Point(12, 96);
			this.lblOpacity.Name = "lblOpacity";
			this.lblOpacity.TabIndex = 6;
			this.lblOpacity.Text = "Opacity (%):";
			// 
			// numOpacity
			// 
			this.numOpacity.Location = new System.Drawing.Point(110, 94);
			this.numOpacity.Minimum = new decimal(new int[] {
            10,
            0,
            0,
            0});
			this.numOpacity.Name = "numOpacity";
			this.numOpacity.Size = new System.Drawing.Size(60, 20);
			this.numOpacity.TabIndex = 7;
			this.numOpacity.Value = new decimal(new int[] {
            80,
            0,
            0,
            0});
			// 
			// chkStartupDisplay
			// 
			this.chkStartupDisplay.AutoSize = true;
			this.chkStartupDisplay.Location = new System.Drawing.Point(15, 122);
			this.chkStartupDisplay.Name = "chkStartupDisplay";
			this.chkStartupDisplay.TabIndex = 8;
			this.chkStartupDisplay.Text = "Show the widget at start";
			// 
			// lblCid
			// 
			this.lblCid.AutoSize = true;
			this.lblCid.Location = new System.Drawing.Point(12, 151);
			this.lblCid.Name = "lblCid";
			this.lblCid.TabIndex = 9;
			this.lblCid.Text = "Client id:";
			// 
			// txtCid
			// 
			this.txtCid.Location = new System.Drawing.Point(110, 148);
			this.txtCid.Name = "txtCid";
			this.txtCid.Size = new System.Drawing.Size(150, 20);
			this.txtCid.TabIndex = 10;
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(104, 182);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(185, 182);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// Options
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(272, 217);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtCid);
			this.Controls.Add(this.lblCid);
			this.Controls.Add(this.chkStartupDisplay);
			this.Controls.Add(this.numOpacity);
			this.Controls.Add(this.lblOpacity);
			this.Controls.Add(this.cmbIconStyle);
			this.Controls.Add(this.lblIconStyle);
			this.Controls.Add(this.cmbStyle);
			this.Controls.Add(this.lblStyle);
			this.Controls.Add(this.cmbUnit);
			this.Controls.Add(this.lblUnit);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Options";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Settings";
			this.Load += new System.EventHandler(this.Options_Load);
			((System.ComponentModel.ISupportInitialize)(this.numOpacity)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
