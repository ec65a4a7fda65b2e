/*
 * A stopwatch window that times an interval and counts the bytes received and sent during it,
 * reading Form4's running totals. Start records baselines, and a one-second timer subtracts them
 * from the current totals. Stop takes one last reading and freezes the figures, Start resumes from
 * them, and Reset zeroes both the time and the counts.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows.Forms;

namespace SolvaFen
{
	public class StopWatch : Form
	{
		private IContainer components;

		private Label lblTime;

		private Label lblDownloaded;

		private Label lblUploaded;

		private Button btnStart;

		private Button btnStop;

		private Button btnReset;

		private System.Windows.Forms.Timer timer1;

		private Stopwatch watch = new Stopwatch();

		/// <summary>
		/// Baselines: Form4's totals minus the amount already shown, so that the current total
		/// minus the baseline gives the count for the timed interval.
		/// </summary>
		private double receivedAtStart;

		private double sentAtStart;

		private double received;

		private double sent;

		public StopWatch()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A Start after Stop goes on from the frozen figures.
		/// </summary>
		private void btnStart_Click(object sender, EventArgs e)
		{
			// Example: after a Stop, received is frozen at 1200 while the total reads 5000, so the
			// baseline becomes 3800; when the total reaches 6000 the next tick shows 2200, which
			// is 1200 plus 1000 new bytes.
			receivedAtStart = Form4.THIS.totalBytesReceived - received;
			sentAtStart = Form4.THIS.totalBytesSent - sent;
			watch.Start();
			timer1.Enabled = true;
		}

		private void btnStop_Click(object sender, EventArgs e)
		{
			watch.Stop();
			timer1.Enabled = false;
			// Runs the tick once by hand so that the frozen figures include the bytes counted
			// since the last timer tick.
			timer1_Tick(sender, e);
		}

		private void btnReset_Click(object sender, EventArgs e)
		{
			watch.Reset();
			timer1.Enabled = false;
			// Zeroing these makes the next Start take its baseline from the current totals, so
			// counting begins again from zero.
			received = 0;
			sent = 0;
			showFigures();
		}

		private void timer1_Tick(object sender, EventArgs e)
		{
			received = Form4.THIS.totalBytesReceived - receivedAtStart;
			sent = Form4.THIS.totalBytesSent - sentAtStart;
			showFigures();
		}

		private void showFigures()
		{
			// convertInSign returns the scaled number at index 0 and its unit text at index 1, as
			// the formats below read them.
			object[] downloaded = Form4.THIS.convertInSign(received, "Auto");
			object[] uploaded = Form4.THIS.convertInSign(sent, "Auto");
			// The colons are escaped as TimeSpan custom formats require; hh shows only the hours
			// part, so whole days are left out.
			lblTime.Text = watch.Elapsed.ToString("hh\\:mm\\:ss");
			lblDownloaded.Text = string.Format("Downloaded: {0:N2} {1}", downloaded[0], downloaded[1]);
			lblUploaded.Text = string.Format("Uploaded: {0:N2} {1}", uploaded[0], uploaded[1]);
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
			this.components = new System.ComponentModel.Container();
			this.lblTime = new System.Windows.Forms.Label();
			this.lblDownloaded = new System.Windows.Forms.Label();
			this.lblUploaded = new System.Windows.Forms.Label();
			this.btnStart = new System.Windows.Forms.Button();
			this.btnStop = new System.Windows.Forms.Button();
			this.btnReset = new System.Windows.Forms.Button();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.SuspendLayout();
			// 
			// lblTime
			// 
			this.lblTime.AutoSize = true;
			this.lblTime.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold);
			this.lblTime.Location = new System.Drawing.Point(12, 9);
			this.lblTime.Name = "lblTime";
			this.lblTime.TabIndex = 0;
			this.lblTime.Text = "00:00:00";
			// 
			// lblDownloaded
			// 
			this.lblDownloaded.AutoSize = true;
			this.lblDownloaded.Location = new System.Drawing.Point(12, 42);
			this.lblDownloaded.Name = "lblDownloaded";
			this.lblDownloaded.TabIndex = 1;
			this.lblDownloaded.Text = "Downloaded: 0.00 Bytes";
			// 
			// lblUploaded
			// 
			this.lblUploaded.AutoSize = true;
			this.lblUploaded.Location = new System.Drawing.Point(12, 64);
			this.lblUploaded.Name = "lblUploaded";
			this.lblUploaded.TabIndex = 2;
			this.lblUploaded.Text = "Uploaded: 0.00 Bytes";
			// 
			// btnStart
			// 
			this.btnStart.Location = new System.Drawing.Point(12, 92);
			this.btnStart.Name = "btnStart";
			this.btnStart.Size = new System.Drawing.Size(75, 23);
			this.btnStart.TabIndex = 3;
			this.btnStart.Text = "Start";
			this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
			// 
			// btnStop
			// 
			this.btnStop.Location = new System.Drawing.Point(93, 92);
			this.btnStop.Name = "btnStop";
			this.btnStop.Size = new System.Drawing.Size(75, 23);
			this.btnStop.TabIndex = 4;
			this.btnStop.Text = "Stop";
			this.btnStop.Click += new System.EventHandler(this.btnStop_Click);
			// 
			// btnReset
			// 
			this.btnReset.Location = new System.Drawing.Point(174, 92);
			this.btnReset.Name = "btnReset";
			this.btnReset.Size = new System.Drawing.Size(75, 23);
			this.btnReset.TabIndex = 5;
			this.btnReset.Text = "Reset";
			this.btnReset.Click += new System.EventHandler(this.btnReset_Click);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// StopWatch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(261, 127);
			this.Controls.Add(this.btnReset);
			this.Controls.Add(this.btnStop);
			this.Controls.Add(this.btnStart);
			this.Controls.Add(this.lblUploaded);
			this.Controls.Add(this.lblDownloaded);
			this.Controls.Add(this.lblTime);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "StopWatch";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Stop Watch";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
