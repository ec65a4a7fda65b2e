/*
 * A small report of Form4's total received and sent bytes and their sum, each scaled to a unit by
 * convertInSign. The labels are empty in the designer and are filled only when the window becomes
 * visible.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace SolvaFen
{
	public class UsageReport : Form
	{
		private IContainer components = null;

		private Label lblDownloaded;

		private Label lblUploaded;

		private Label lblTotal;

		private Button btnClose;

		public UsageReport()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Form4 shows the same instance again after it is closed, so the figures are read each time
		/// it becomes visible.
		/// </summary>
		private void UsageReport_VisibleChanged(object sender, EventArgs e)
		{
			// VisibleChanged also fires when the window hides, and this check skips the refresh in
			// that case.
			if (Visible)
			{
				object[] downloaded = Form4.THIS.convertInSign(Form4.THIS.totalBytesReceived, "Auto");
				object[] uploaded = Form4.THIS.convertInSign(Form4.THIS.totalBytesSent, "Auto");
				// The raw byte counts are added before conversion, so the total gets its own unit,
				// which can differ from the units of the two lines above.
				object[] total = Form4.THIS.convertInSign(Form4.THIS.totalBytesReceived + Form4.THIS.totalBytesSent, "Auto");
				lblDownloaded.Text = string.Format("Downloaded Bytes: {0:N2} {1}", downloaded[0], downloaded[1]);
				lblUploaded.Text = string.Format("Uploaded Bytes: {0:N2} {1}", uploaded[0], uploaded[1]);
				lblTotal.Text = string.Format("Total Bandwidth: {0:N2} {1}", total[0], total[1]);
			}
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			// btnClose is also the CancelButton and has DialogResult Cancel, so Escape closes the
			// window as well.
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
			this.lblDownloaded = new System.Windows.Forms.Label();
			this.lblUploaded = new System.Windows.Forms.Label();
			this.lblTotal = new System.Windows.Forms.Label();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblDownloaded
			// 
			this.lblDownloaded.AutoSize = true;
			this.lblDownloaded.Location = new System.Drawing.Point(12, 12);
			this.lblDownloaded.Name = "lblDownloaded";
			this.lblDownloaded.TabIndex = 0;
			// 
			// lblUploaded
			// 
			this.lblUploaded.AutoSize = true;
			this.lblUploaded.Location = new System.Drawing.Point(12, 35);
			this.lblUploaded.Name = "lblUploaded";
			this.lblUploaded.TabIndex = 1;
			// 
			// lblTotal
			// 
			this.lblTotal.AutoSize = true;
			this.lblTotal.Location = new System.Drawing.Point(12, 58);
			this.lblTotal.Name = "lblTotal";
			this.lblTotal.TabIndex = 2;
			// 
			// btnClose
			// 
			this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnClose.Location = new System.Drawing.Point(167, 85);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(75, 23);
			this.btnClose.TabIndex = 3;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// UsageReport
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnClose;
			this.ClientSize = new System.Drawing.Size(254, 120);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.lblTotal);
			this.Controls.Add(this.lblUploaded);
			this.Controls.Add(this.lblDownloaded);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UsageReport";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Usage Report";
			this.VisibleChanged += new System.EventHandler(this.UsageReport_VisibleChanged);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
