/*
 * Shows live download and upload speeds in a small always-on-top tool window and as a 16-pixel
 * tray icon. A one-second timer reads a comma-separated sample from a dump file in the common
 * application data folder and pushes it into two 2000-entry history arrays. It then recomputes
 * peaks and redraws the graph, labels, tooltip and tray icon in one of four styles. Settings live
 * in a key:value text file loaded into a Hashtable at construction, and every write rewrites the
 * whole file. Every 300 ticks the timer checks that a Windows service is running, and a background
 * thread started at load asks a web endpoint for a newer version.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.ServiceProcess;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

namespace SolvaFen
{
	public class Form4 : Form
	{
		/// <summary>
		/// Win32 message for a left button press in the non-client area; pictureBox1_MouseDown
		/// sends it with HT_CAPTION so that dragging the graph moves the window.
		/// </summary>
		public const int WM_NCLBUTTONDOWN = 161;

		public const int HT_CAPTION = 2;

		private IContainer components;

		private PictureBox pictureBox1;

		/// <summary>
		/// The child forms are created along with the main form. The About, StopWatch and Options
		/// handlers replace their instance with a new one when showing it throws.
		/// </summary>
		private About about = new About();

		/// <summary>
		/// Unit label for the peak speeds, refreshed in loadValues and getMaxValues from reg_unit.
		/// </summary>
		private string maxDownloadValueSign = "";

		private string maxUploadValueSign = "";

		private string myIP = "";

		public string currentClientVersionStr = "0.0.0.0";

		public string newClientVersionStr = "0.0.0.0";

		/// <summary>
		/// Speed history with index 0 as the newest sample; fillArray shifts it by one slot per
		/// tick. The speed conversions treat each value as bytes per second.
		/// </summary>
		private int[] downloadSpeedArr = new int[2000];

		private int[] uploadSpeedArr = new int[2000];

		private double testCnt;

		private bool isResized = true;

		private Bitmap theBitmap;

		private IntPtr Hicon;

		private Icon newIcon;

		private Graphics G2;

		/// <summary>
		/// Latest values from loadValues: cumulative totals come from dump fields 2 and 3, and
		/// current rates from fields 0 and 1.
		/// </summary>
		public double totalBytesSent;

		public double totalBytesReceived;

		public double currentDownloadSpeed;

		public double currentUploadSpeed;

		/// <summary>
		/// Counts timer ticks toward the service check at 300. After a failed check it is set to
		/// 240, so the next try comes 60 ticks later.
		/// </summary>
		private int serviceCheckTime;

		/// <summary>
		/// Set by a single left press on the tray icon; while it is true, every redraw shows the
		/// quick-report balloon.
		/// </summary>
		private bool displayInfoBaloon;

		private bool serviceStarting;

		/// <summary>
		/// Ticks since the dump file content last changed; above 5, loadValues treats the sample as
		/// stale.
		/// </summary>
		private int allTimeSeconds;

		/// <summary>
		/// Raw text of the previous dump read, compared against the next read to detect an
		/// unchanged file.
		/// </summary>
		private string lastReturnString = "";

		private int xShift;

		/// <summary>
		/// Peak samples across the visible history, at least 1, so the scale divisions in the draw
		/// methods never divide by zero. maxBandwidthValue is the largest download plus upload sum.
		/// </summary>
		private int maxDownloadValue;

		private int maxUploadValue;

		private double maxBandwidthValue;

		private int maxDownloadValueSTray;

		private int maxUploadValueSTray;

		private double maxBandwidthValueSTray;

		public Hashtable hashTable = new Hashtable();

		public string cid = "";

		/// <summary>
		/// Speed unit from settings; convertSpeedInSign recognises Auto, KB/s, Kbps and Mbps in any
		/// letter case.
		/// </summary>
		public string reg_unit = "";

		/// <summary>
		/// Style names are matched exactly in drawGraphNew. A name that matches none of the four
		/// leaves only the grid drawn, as with the default "1" for graphStyle.
		/// </summary>
		public string iconStyle = "Vertical Lines";

		public string graphStyle = "1";

		private Graphics G;

		private Pen pen1;

		private Pen penGraph;

		private Pen pen2;

		private Pen pen3;

		private Pen penMid;

		/// <summary>
		/// Five fields from the last loadValues call: upload rate, download rate, bytes sent, bytes
		/// received and IP.
		/// </summary>
		private string[] latestValuesArr;

		/// <summary>
		/// Both static references are set to the same instance in the constructor.
		/// </summary>
		public static Form4 THIS;

		public static Form4 mainForm;

		/// <summary>
		/// When false, FormClosing cancels the close and hides the window instead.
		/// </summary>
		private bool forceClose;

		/// <summary>
		/// Background thread that runs checkVersion, started once in Form4_Load.
		/// </summary>
		private Thread th2;

		/// <summary>
		/// Left, Top, Width and Height strings from the pos setting, applied in Form4_Load.
		/// </summary>
		private string[] lastPosition;

		private System.Windows.Forms.Timer timer1;

		private Panel panel1;

		private Panel panel2;

		private ContextMenuStrip contextMenuStrip1;

		private ToolStripMenuItem showHideToolStripMenuItem;

		private ToolStripMenuItem reportsToolStripMenuItem;

		private ToolStripMenuItem stopWatchToolStripMenuItem;

		private ToolStripMenuItem optionsToolStripMenuItem;

		private ToolStripMenuItem aboutToolStripMenuItem;

		private ToolStripMenuItem checkForUpdatesToolStripMenuItem;

		private ToolStripSeparator toolStripMenuItem1;

		private ToolStripMenuItem exitToolStripMenuItem;

		private NotifyIcon notifyIcon1;

		private ToolTip toolTip1;

		private PictureBox pic_dl;

		private PictureBox pic_ul;

		private Label lblDownload;

		private Label lblUpload;

		private PictureBox pbSystemTray;

		private UsageReport usageReport = new UsageReport();

		private StopWatch stopWatch = new StopWatch();

		private Options optionsForm = new Options();

		public Form4()
		{
			InitializeComponent();
			try
			{
				currentClientVersionStr = Application.ProductVersion;
			}
			catch
			{
			}
			THIS = this;
			mainForm = this;
			pen1 = new Pen(Color.FromArgb(0, 255, 0), 1f);
			pen2 = new Pen(Color.Yellow, 1f);
			pen3 = new Pen(Color.FromArgb(255, 0, 0), 1f);
			penMid = new Pen(Color.FromArgb(128, 128, 128), 1f);
			penGraph = new Pen(Color.FromArgb(0, 60, 0), 1f);
			// Order matters here. readEntry and checkOrSetDefault need the table loaded, and
			// RunOneInstance ends this process before any defaults are written if another copy is
			// running.
			try
			{
				loadHashtable();
				RunOneInstance();
				checkOrSetDefault();
				cid = readEntry("cid");
				// graphStyle is taken as stored even when empty, while iconStyle keeps its default
				// unless the setting has text.
				graphStyle = readEntry("style1");
				if (readEntry("iconstyle") != "")
				{
					iconStyle = readEntry("iconstyle");
				}
			}
			catch
			{
			}
		}

		public string getThisAppVersion()
		{
			string result = "0.0.0.0";
			try
			{
				result = Application.ProductVersion;
			}
			catch
			{
			}
			return result;
		}

		private void checkOrSetDefault()
		{
			// A missing unit key, as on first run or when the settings file is absent, means no
			// settings exist. All defaults are then written, and each of these calls rewrites the
			// file.
			if (readEntry("unit") == "")
			{
				writeEntry("startup_display", "1");
				writeEntry("unit", "Auto");
				writeEntry("cid", "");
				writeEntry("pos", "745,131,211,77");
				writeEntry("style1", "Line Graph Double");
				writeEntry("opacity", "80");
				writeEntry("iconstyle", "Vertical Lines");
			}
			reg_unit = readEntry("unit");
			try
			{
				lastPosition = Regex.Split(readEntry("pos"), ",");
				// Opacity is stored as a percentage, so 80 gives 0.8. A non-numeric value leaves
				// the designer's 0.8 in place.
				Opacity = Convert.ToInt32(readEntry("opacity")) / 100.0;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Compares process names only. If any other process shares this one's name, the current
		/// process kills itself, so the copy already running survives. Returns true when no such
		/// process exists.
		/// </summary>
		public static bool RunOneInstance()
		{
			Process currentProcess = Process.GetCurrentProcess();
			Process[] processes = Process.GetProcesses();
			foreach (Process p in processes)
			{
				if (currentProcess.Id != p.Id && currentProcess.ProcessName == p.ProcessName)
				{
					currentProcess.Kill();
					currentProcess.Close();
					return false;
				}
			}
			return true;
		}

		public void loadHashtable()
		{
			hashTable = new Hashtable();
			string text = "";
			try
			{
				// A missing or unreadable file leaves the table empty, so every readEntry returns
				// an empty string.
				text = File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\tbconf.txt");
			}
			catch (Exception)
			{
				return;
			}
			string[] lines = Regex.Split(text, "\r\n");
			foreach (string line in lines)
			{
				// Each line is split on every colon, and only the first two pieces become key and
				// value. A repeated key keeps its last value.
				string[] pair = Regex.Split(line, ":");
				if (pair[0].Trim() != "")
				{
					hashTable[pair[0].Trim()] = pair[1].Trim();
				}
			}
		}

		public string readEntry(string key)
		{
			try
			{
				// A missing key yields null, whose ToString throws; the catch turns that into an
				// empty string.
				return hashTable[key].ToString();
			}
			catch (Exception)
			{
				return "";
			}
		}

		/// <summary>
		/// Updates the in-memory table, then rebuilds the entire file from it in Hashtable
		/// enumeration order, so line order is not kept. File errors are ignored, and the table
		/// keeps the new value even when the file is not written.
		/// </summary>
		public void writeEntry(string key, string value)
		{
			try
			{
				string text = "";
				hashTable[key] = value;
				foreach (DictionaryEntry item in hashTable)
				{
					text += item.Key.ToString() + ":" + item.Value.ToString() + "\r\n";
				}
				try
				{
					File.WriteAllText(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\tbconf.txt", text);
				}
				catch (Exception)
				{
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Keeps layout, stored position, peaks and graph in step with the new size. getMaxValues
		/// runs before drawGraphNew because the number of visible samples depends on the width.
		/// </summary>
		private void Form4_Resize(object sender, EventArgs e)
		{
			try
			{
				adjustItems();
				try
				{
					string val = Left.ToString() + "," + Top.ToString() + "," + Width.ToString() + "," + Height.ToString();
					writeEntry("pos", val);
				}
				catch (Exception)
				{
				}
				getMaxValues();
				drawGraphNew();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Splits the bottom strip into two equal halves for the download and upload labels and
		/// keeps it at the bottom edge. Each arrow icon is hidden when it would sit left of its area.
		/// </summary>
		private void adjustItems()
		{
			try
			{
				pictureBox1.Width = ClientSize.Width;
				pictureBox1.Height = ClientSize.Height;
				pictureBox1.Left = 0;
				pictureBox1.Top = 0;
				panel1.Width = pictureBox1.Width / 2;
				panel1.Top = ClientSize.Height - panel1.Height;
				panel2.Top = panel1.Top;
				panel2.Left = panel1.Width;
				panel2.Width = panel1.Width;
				pic_dl.Left = lblDownload.Left - pic_dl.Width;
				pic_ul.Left = lblUpload.Left - pic_ul.Width;
				if (pic_dl.Left < pictureBox1.Left)
				{
					pic_dl.Visible = false;
				}
				else
				{
					pic_dl.Visible = true;
				}
				// The download check compares with pictureBox1.Left, which is 0 after the lines
				// above, while the upload check compares with 2.
				if (pic_ul.Left < 2)
				{
					pic_ul.Visible = false;
				}
				else
				{
					pic_ul.Visible = true;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Reads the dump file as comma-separated fields: upload rate, download rate, bytes sent,
		/// bytes received and IP. Rates below 1 are raised to 1. A read or parse error substitutes
		/// 1, 1, 0, 0 and 0.0.0.0.
		/// </summary>
		private void loadValues()
		{
			string text = "";
			string[] values = new string[5];
			try
			{
				text = File.ReadAllText(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + "\\SolvaFen\\dump.txt");
				values = Regex.Split(text, ",");
				if (Convert.ToInt32(values[0]) < 1)
				{
					values[0] = "1";
				}
				if (Convert.ToInt32(values[1]) < 1)
				{
					values[1] = "1";
				}
				// Field 1 is the download rate and field 0 the upload rate. The peaks raised here
				// are recomputed from history by getMaxValues on the next draw.
				if (Convert.ToInt32(values[1]) > maxDownloadValue)
				{
					maxDownloadValue = Convert.ToInt32(values[1]);
					maxDownloadValueSign = convertSpeedInSign(maxDownloadValue, reg_unit)[1].ToString();
				}
				if (Convert.ToInt32(values[0]) > maxUploadValue)
				{
					maxUploadValue = Convert.ToInt32(values[0]);
					maxUploadValueSign = convertSpeedInSign(maxUploadValue, reg_unit)[1].ToString();
				}
			}
			catch (Exception)
			{
				values[0] = "1";
				values[1] = "1";
				values[2] = "0";
				values[3] = "0";
				values[4] = "0.0.0.0";
				myIP = "0.0.0.0";
			}
			if (text == lastReturnString)
			{
				if (allTimeSeconds > 5)
				{
					values[0] = "1";
					values[1] = "1";
					values[4] = "0.0.0.0";
				}
			}
			else
			{
				allTimeSeconds = 0;
			}
			lastReturnString = text;
			myIP = values[4];
			currentUploadSpeed = Convert.ToDouble(values[0]);
			currentDownloadSpeed = Convert.ToDouble(values[1]);
			totalBytesReceived = Convert.ToDouble(values[3]);
			totalBytesSent = Convert.ToDouble(values[2]);
			latestValuesArr = values;
		}

		/// <summary>
		/// Returns the MD5 digest of the UTF-8 bytes as 32 lowercase hex characters.
		/// </summary>
		public static string md5(string input)
		{
			MD5 md5Hasher = MD5.Create();
			byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));
			StringBuilder stringBuilder = new StringBuilder();
			for (int i = 0; i < data.Length; i++)
			{
				stringBuilder.Append(data[i].ToString("x2"));
			}
			return stringBuilder.ToString();
		}

		/// <summary>
		/// Lays out the controls, then starts the one-second sampling timer and the version-check
		/// thread.
		/// </summary>
		private void Form4_Load(object sender, EventArgs e)
		{
			newClientVersionStr = currentClientVersionStr;
			adjustItems();
			getMaxValues();
			timer1.Enabled = true;
			try
			{
				notifyIcon1.Icon = Icon.FromHandle(Properties.Resources.icon.GetHicon());
				// lastPosition was read in the constructor. The pos writes that each assignment
				// triggers through Move and Resize therefore do not change the values read on the
				// following lines.
				Left = Convert.ToInt32(lastPosition[0]);
				Top = Convert.ToInt32(lastPosition[1]);
				Width = Convert.ToInt32(lastPosition[2]);
				Height = Convert.ToInt32(lastPosition[3]);
			}
			catch (Exception)
			{
			}
			// checkVersion runs off the UI thread and reaches controls only through Invoke.
			th2 = new Thread(checkVersion);
			th2.Start();
		}

		private void fillArray()
		{
			// Starting at 1998 keeps i + 1 within the 2000-entry arrays.
			for (int i = 1998; i >= 0; i--)
			{
				downloadSpeedArr[i + 1] = downloadSpeedArr[i];
				uploadSpeedArr[i + 1] = uploadSpeedArr[i];
			}
			// Field 1 goes to the download history and field 0 to the upload history; every path
			// through loadValues leaves both rates at 1 or more.
			downloadSpeedArr[0] = Convert.ToInt32(latestValuesArr[1]);
			uploadSpeedArr[0] = Convert.ToInt32(latestValuesArr[0]);
		}

		private void drawGrids(Graphics G)
		{
			// Draws vertical lines every 6 pixels across the whole 2000-pixel history span.
			// Horizontal lines, also every 6 pixels, go only down to the picture height.
			for (int i = 0; i < 2000; i += 6)
			{
				G.DrawLine(penGraph, i, 0, i, pictureBox1.Height);
				if (i <= pictureBox1.Height)
				{
					G.DrawLine(penGraph, 0, i, pictureBox1.Width, i);
				}
			}
		}

		private void drawGridsForSystemTray(Graphics G)
		{
			// Same grid at a 3-pixel step for the 16-pixel tray canvas, with lines at 0, 3, 6, 9,
			// 12 and 15.
			for (int i = 0; i < 16; i += 3)
			{
				G.DrawLine(penGraph, i, 0, i, pbSystemTray.Height);
				if (i <= pbSystemTray.Height)
				{
					G.DrawLine(penGraph, 0, i, pbSystemTray.Width, i);
				}
			}
		}

		/// <summary>
		/// Redraws everything from the current fields: labels, tooltip report, optional balloon,
		/// main graph and tray icon. The draw methods also recompute peaks themselves before
		/// scaling.
		/// </summary>
		private void drawGraphNew()
		{
			pictureBox1.BackColor = Color.Black;
			// The previous image is disposed before it is replaced, because every call makes a new
			// bitmap at the current size.
			pictureBox1.Image?.Dispose();
			pictureBox1.Image = new Bitmap(pictureBox1.Width, pictureBox1.Height);
			G = Graphics.FromImage(pictureBox1.Image);
			double downloaded = (double)convertInSign(totalBytesReceived, "Auto")[0];
			double uploaded = (double)convertInSign(totalBytesSent, "Auto")[0];
			double total = (double)convertInSign(totalBytesReceived + totalBytesSent, "Auto")[0];
			double maxDownload = (double)convertSpeedInSign(maxDownloadValue, reg_unit)[0];
			double maxUpload = (double)convertSpeedInSign(maxUploadValue, reg_unit)[0];
			double downloadSpeed = (double)convertSpeedInSign(currentDownloadSpeed, reg_unit)[0];
			double uploadSpeed = (double)convertSpeedInSign(currentUploadSpeed, reg_unit)[0];
			string downloadedSign = convertInSign(totalBytesReceived, "Auto")[1].ToString();
			string uploadedSign = convertInSign(totalBytesSent, "Auto")[1].ToString();
			string totalSign = convertInSign(totalBytesReceived + totalBytesSent, "Auto")[1].ToString();
			// Labels use one decimal and the configured unit; for example, 64000 with Auto gives
			// "DL: 500.0 Kbps".
			lblDownload.Text = string.Concat("DL: ", $"{downloadSpeed:f1}", " ", convertSpeedInSign(currentDownloadSpeed, reg_unit)[1]);
			lblUpload.Text = string.Concat("UL: ", $"{uploadSpeed:f1}", " ", convertSpeedInSign(currentUploadSpeed, reg_unit)[1]);
			// Totals always use Auto byte units, while the peaks use the configured speed unit.
			string text = "Max DL Speed............ " + $"{maxDownload:f2}" + " " + maxDownloadValueSign + "\r\nMax UP Speed............ " + $"{maxUpload:f2}" + " " + maxUploadValueSign + "\r\n\r\nDownloaded Bytes.... " + string.Format("{0:N2}", downloaded) + " " + downloadedSign + "\r\nUploaded Bytes.......... " + string.Format("{0:N2}", uploaded) + " " + uploadedSign + "\r\nTotal Bandwidth......... " + string.Format("{0:N2}", total) + " " + totalSign;
			toolTip1.SetToolTip(pictureBox1, text);
			if (displayInfoBaloon)
			{
				// Shown on every redraw while displayInfoBaloon stays set. With a one-second
				// timer, the balloon is issued again each tick until it is clicked or the icon
				// gets a press other than a single left click.
				notifyIcon1.ShowBalloonTip(10000, "Quick Report (" + myIP + ")", "(Since Last System Restarted)\r\n\r\n" + text, ToolTipIcon.Info);
			}
			try
			{
				drawGrids(G);
				if (graphStyle == "Line Graph Double")
				{
					drawLineGraphDouble(G);
				}
				if (graphStyle == "Line Graph Single")
				{
					drawLineGraphSingle(G);
				}
				if (graphStyle == "Flip Graph")
				{
					drawFlipGraph(G);
				}
				if (graphStyle == "Vertical Lines")
				{
					drawVerticalLines(G);
				}
			}
			catch
			{
			}
			// pbSystemTray is hidden and serves only as a 16 by 16 canvas for the tray icon.
			pbSystemTray.Image?.Dispose();
			pbSystemTray.Image = new Bitmap(pbSystemTray.Width, pbSystemTray.Height);
			G2 = Graphics.FromImage(pbSystemTray.Image);
			G2.FillRectangle(Brushes.Black, 0, 0, 16, 16);
			drawGridsForSystemTray(G2);
			if (iconStyle == "Line Graph Double")
			{
				drawLineGraphDoubleForSystemTray(G2);
			}
			if (iconStyle == "Line Graph Single")
			{
				drawLineGraphSingleForSystemTray(G2);
			}
			if (iconStyle == "Flip Graph")
			{
				drawFlipGraphForSystemTray(G2);
			}
			if (iconStyle == "Vertical Lines")
			{
				drawVerticalLinesForSystemTray(G2);
			}
			// Each call makes a new icon handle through GetHicon. It is destroyed here, together
			// with the Icon, the bitmap and both Graphics objects made in this call.
			theBitmap = new Bitmap(pbSystemTray.Image, new Size(16, 16));
			Hicon = theBitmap.GetHicon();
			newIcon = Icon.FromHandle(Hicon);
			notifyIcon1.Icon = newIcon;
			DestroyIcon(newIcon.Handle);
			newIcon.Dispose();
			G2.Dispose();
			theBitmap.Dispose();
			G.Dispose();
		}

		/// <summary>
		/// Scales a byte count by powers of 1024 to Bytes, KB, MB or GB; 5,000,000 is at least
		/// 1,048,576, so it yields about 4.77 MB. Any unit other than auto returns two nulls.
		/// </summary>
		public object[] convertInSign(double value, string unit)
		{
			object[] array = new object[2];
			try
			{
				if (unit.ToLower() == "auto")
				{
					if (value < 1024.0)
					{
						array[0] = value;
						array[1] = "Bytes";
					}
					else if (value >= 1024.0 && value < 1048576.0)
					{
						array[0] = value / 1024.0;
						array[1] = "KB";
					}
					else if (value >= 1048576.0 && value < 1073741824.0)
					{
						array[0] = value / 1024.0 / 1024.0;
						array[1] = "MB";
					}
					else if (value >= 1073741824.0)
					{
						array[0] = value / 1024.0 / 1024.0 / 1024.0;
						array[1] = "GB";
					}
				}
				return array;
			}
			catch
			{
				return array;
			}
		}

		/// <summary>
		/// Converts a byte rate to the named unit. Auto picks Kbps below 1024 Kbps and Mbps
		/// otherwise: 64000 gives 500 Kbps, while 200000 gives 1562.5 Kbps and so becomes about
		/// 1.53 Mbps. An unknown unit returns two nulls, and callers that call ToString on the sign
		/// then land in their own catch.
		/// </summary>
		private object[] convertSpeedInSign(double value, string unit)
		{
			object[] array = new object[2];
			try
			{
				if (unit.ToLower() == "auto")
				{
					if (value / 1024.0 * 8.0 < 1024.0)
					{
						array[0] = value / 1024.0 * 8.0;
						array[1] = "Kbps";
					}
					else
					{
						array[0] = value / 1024.0 / 1024.0 * 8.0;
						array[1] = "Mbps";
					}
				}
				else if (unit.ToLower() == "kb/s")
				{
					array[0] = value / 1024.0;
					array[1] = "KB/s";
				}
				else if (unit.ToLower() == "kbps")
				{
					array[0] = value * 8.0 / 1024.0;
					array[1] = "Kbps";
				}
				else if (unit.ToLower() == "mbps")
				{
					array[0] = value * 8.0 / 1024.0 / 1024.0;
					array[1] = "Mbps";
				}
				return array;
			}
			catch
			{
				return array;
			}
		}

		private void drawLineGraphDouble(Graphics G)
		{
			getMaxValues();
			// Integer division happens before conversion. With height 74, (74 - 19) / 2 = 27, so
			// download rises from y 26 and upload from y 54, each with 27 pixels of range.
			float midLine = (pictureBox1.Height - 19) / 2;
			float downloadScale = midLine / maxDownloadValue;
			float uploadScale = midLine / maxUploadValue;
			for (int i = 0; i < 1999; i++)
			{
				// The loop ends only when i exceeds both the width and the height. Each segment
				// joins sample i at x = Width - i to sample i + 1 one pixel further left.
				if (i > pictureBox1.Width && i > pictureBox1.Height)
				{
					break;
				}
				try
				{
					G.DrawLine(penMid, 0f, midLine, pictureBox1.Width, midLine);
				}
				catch
				{
				}
				try
				{
					// A sample equal to the peak reaches one pixel above the top edge: midLine - 1 -
					// max * (midLine / max).
					G.DrawLine(pen1, pictureBox1.Width - i, midLine - 1f - downloadSpeedArr[i] * downloadScale, pictureBox1.Width - (i + 1), midLine - 1f - downloadSpeedArr[i + 1] * downloadScale);
				}
				catch
				{
				}
				try
				{
					G.DrawLine(pen2, pictureBox1.Width - i, midLine * 2f - uploadSpeedArr[i] * uploadScale, pictureBox1.Width - (i + 1), midLine * 2f - uploadSpeedArr[i + 1] * uploadScale);
				}
				catch
				{
				}
			}
		}

		private void drawLineGraphSingle(Graphics G)
		{
			getMaxValues();
			// Both series share one baseline 19 pixels above the bottom, but each is scaled to its
			// own peak.
			float baseLine = pictureBox1.Height - 19;
			float downloadScale = baseLine / maxDownloadValue;
			float uploadScale = baseLine / maxUploadValue;
			for (int i = 0; i < 1999; i++)
			{
				if (i > pictureBox1.Width && i > pictureBox1.Height)
				{
					break;
				}
				try
				{
					G.DrawLine(pen2, pictureBox1.Width - i, baseLine - uploadSpeedArr[i] * uploadScale, pictureBox1.Width - (i + 1), baseLine - uploadSpeedArr[i + 1] * uploadScale);
					G.DrawLine(pen1, pictureBox1.Width - i, baseLine - downloadSpeedArr[i] * downloadScale, pictureBox1.Width - (i + 1), baseLine - downloadSpeedArr[i + 1] * downloadScale);
				}
				catch (Exception)
				{
				}
			}
		}

		private void drawFlipGraph(Graphics G)
		{
			getMaxValues();
			// Download grows up from midLine and upload grows down from one pixel below it, each
			// scaled to its own peak over midLine pixels.
			float midLine = (pictureBox1.Height - 19) / 2;
			float downloadScale = midLine / maxDownloadValue;
			float uploadScale = midLine / maxUploadValue;
			for (int i = 0; i < 1999; i++)
			{
				if (i > pictureBox1.Width && i > pictureBox1.Height)
				{
					break;
				}
				try
				{
					G.DrawLine(pen1, pictureBox1.Width - i, midLine - downloadSpeedArr[i] * downloadScale, pictureBox1.Width - (i + 1), midLine - downloadSpeedArr[i + 1] * downloadScale);
				}
				catch
				{
				}
				try
				{
					G.DrawLine(pen2, pictureBox1.Width - i, midLine + 1f + uploadSpeedArr[i] * uploadScale, pictureBox1.Width - (i + 1), midLine + 1f + uploadSpeedArr[i + 1] * uploadScale);
				}
				catch
				{
				}
			}
		}

		private void drawVerticalLines(Graphics G)
		{
			getMaxValues();
			float baseLine = pictureBox1.Height - 19;
			// Bars are stacked, with upload from the baseline up and download on top, both scaled
			// by the peak sum. With height 74, baseline 55 and a peak sum of 1000, a sample of 400
			// up and 600 down gives yellow from 55 to 33 and green from 33 to 0.
			float scale = baseLine / (float)maxBandwidthValue;
			for (int i = 0; i < 1999; i++)
			{
				if (i > pictureBox1.Width && i > pictureBox1.Height)
				{
					break;
				}
				try
				{
					// These widths stay on the shared pens, so pen1 and pen2 draw at 1.5 in every
					// later call of any style.
					pen1.Width = 1.5f;
					pen2.Width = 1.5f;
					G.DrawLine(pen2, pictureBox1.Width - i, baseLine, pictureBox1.Width - i, baseLine - uploadSpeedArr[i] * scale);
					G.DrawLine(pen1, pictureBox1.Width - i, baseLine - uploadSpeedArr[i] * scale, pictureBox1.Width - i, baseLine - downloadSpeedArr[i] * scale - uploadSpeedArr[i] * scale);
				}
				catch (Exception)
				{
				}
			}
		}

		private void drawLineGraphDoubleForSystemTray(Graphics G)
		{
			getMaxValues();
			// On the 16-pixel canvas midLine is 8. The loop draws the 16 newest samples and reads
			// index 16 for the last segment.
			float midLine = pbSystemTray.Height / 2;
			float downloadScale = midLine / maxDownloadValue;
			float uploadScale = midLine / maxUploadValue;
			for (int i = 0; i < 16; i++)
			{
				try
				{
					G.DrawLine(penMid, 0f, midLine, pbSystemTray.Width, midLine);
				}
				catch
				{
				}
				try
				{
					G.DrawLine(pen1, pbSystemTray.Width - i, midLine - 1f - downloadSpeedArr[i] * downloadScale, pbSystemTray.Width - (i + 1), midLine - 1f - downloadSpeedArr[i + 1] * downloadScale);
				}
				catch
				{
				}
				try
				{
					G.DrawLine(pen2, pbSystemTray.Width - i, midLine * 2f - uploadSpeedArr[i] * uploadScale, pbSystemTray.Width - (i + 1), midLine * 2f - uploadSpeedArr[i + 1] * uploadScale);
				}
				catch
				{
				}
			}
		}

		private void drawLineGraphSingleForSystemTray(Graphics G)
		{
			getMaxValues();
			// The baseline is the full 16-pixel height, with no reserved strip as in the main
			// graph.
			float baseLine = pbSystemTray.Height;
			float downloadScale = baseLine / maxDownloadValue;
			float uploadScale = baseLine / maxUploadValue;
			for (int i = 0; i < 16; i++)
			{
				try
				{
					G.DrawLine(pen2, pbSystemTray.Width - i, baseLine - uploadSpeedArr[i] * uploadScale, pbSystemTray.Width - (i + 1), baseLine - uploadSpeedArr[i + 1] * uploadScale);
					G.DrawLine(pen1, pbSystemTray.Width - i, baseLine - downloadSpeedArr[i] * downloadScale, pbSystemTray.Width - (i + 1), baseLine - downloadSpeedArr[i + 1] * downloadScale);
				}
				catch (Exception)
				{
				}
			}
		}

		private void drawFlipGraphForSystemTray(Graphics G)
		{
			getMaxValues();
			float midLine = pbSystemTray.Height / 2;
			float downloadScale = midLine / maxDownloadValue;
			float uploadScale = midLine / maxUploadValue;
			for (int i = 0; i < 16; i++)
			{
				try
				{
					G.DrawLine(pen1, pbSystemTray.Width - i, midLine - downloadSpeedArr[i] * downloadScale, pbSystemTray.Width - (i + 1), midLine - downloadSpeedArr[i + 1] * downloadScale);
				}
				catch
				{
				}
				try
				{
					G.DrawLine(pen2, pbSystemTray.Width - i, midLine + 1f + uploadSpeedArr[i] * uploadScale, pbSystemTray.Width - (i + 1), midLine + 1f + uploadSpeedArr[i + 1] * uploadScale);
				}
				catch
				{
				}
			}
		}

		private void drawVerticalLinesForSystemTray(Graphics G)
		{
			getMaxValues();
			// A baseline of 15 keeps the bars on the bottom pixel row of the 16-pixel canvas.
			float baseLine = pbSystemTray.Height - 1;
			float scale = baseLine / (float)maxBandwidthValue;
			for (int i = 0; i < 16; i++)
			{
				try
				{
					pen1.Width = 1.5f;
					pen2.Width = 1.5f;
					G.DrawLine(pen2, pbSystemTray.Width - i, baseLine, pbSystemTray.Width - i, baseLine - uploadSpeedArr[i] * scale);
					G.DrawLine(pen1, pbSystemTray.Width - i, baseLine - uploadSpeedArr[i] * scale, pbSystemTray.Width - i, baseLine - downloadSpeedArr[i] * scale - uploadSpeedArr[i] * scale);
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Scans samples 0 through the picture width, so the peaks follow only what the main graph
		/// can show; a width of 115 reads 116 samples. Starting at 1 keeps every divisor in the
		/// draw methods positive even for an empty history.
		/// </summary>
		private void getMaxValues()
		{
			try
			{
				int maxDownload = 1;
				int maxUpload = 1;
				double maxBandwidth = 1.0;
				for (int i = 0; i < 2000; i++)
				{
					if (i > pictureBox1.Width)
					{
						break;
					}
					if (downloadSpeedArr[i] > maxDownload)
					{
						maxDownload = downloadSpeedArr[i];
					}
					if (uploadSpeedArr[i] > maxUpload)
					{
						maxUpload = uploadSpeedArr[i];
					}
					if ((double)downloadSpeedArr[i] + uploadSpeedArr[i] > maxBandwidth)
					{
						maxBandwidth = (double)downloadSpeedArr[i] + uploadSpeedArr[i];
					}
				}
				maxBandwidthValue = maxBandwidth;
				maxDownloadValue = maxDownload;
				maxUploadValue = maxUpload;
				// Refreshes the unit labels used in the tooltip to match the peaks just found.
				maxDownloadValueSign = convertSpeedInSign(maxDownloadValue, reg_unit)[1].ToString();
				maxUploadValueSign = convertSpeedInSign(maxUploadValue, reg_unit)[1].ToString();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same scan over the 16 newest samples, with floors of 0, storing into the STray fields.
		/// </summary>
		private void getMaxValuesForSystemTray()
		{
			try
			{
				int maxDownload = 0;
				int maxUpload = 0;
				double maxBandwidth = 0.0;
				for (int i = 0; i < 16; i++)
				{
					if (downloadSpeedArr[i] > maxDownload)
					{
						maxDownload = downloadSpeedArr[i];
					}
					if (uploadSpeedArr[i] > maxUpload)
					{
						maxUpload = uploadSpeedArr[i];
					}
					if ((double)downloadSpeedArr[i] + uploadSpeedArr[i] > maxBandwidth)
					{
						maxBandwidth = (double)downloadSpeedArr[i] + uploadSpeedArr[i];
					}
				}
				maxBandwidthValueSTray = maxBandwidth;
				maxDownloadValueSTray = maxDownload;
				maxUploadValueSTray = maxUpload;
			}
			catch
			{
			}
		}

		/// <summary>
		/// Runs once a second, per the designer interval. It ends the message loop if the
		/// executable file no longer exists, then handles the service check and one sample cycle.
		/// </summary>
		private void timer1_Tick(object sender, EventArgs e)
		{
			try
			{
				if (!File.Exists(Application.ExecutablePath))
				{
					Application.ExitThread();
				}
			}
			catch
			{
			}
			serviceCheckTime++;
			// serviceStarting blocks a new check while one is flagged. checkAndRunService clears
			// the flag and the counter itself when it finds the service stopped.
			if (serviceCheckTime >= 300 && !serviceStarting)
			{
				serviceStarting = true;
				try
				{
					checkAndRunService();
					serviceStarting = false;
					serviceCheckTime = 0;
				}
				catch
				{
					serviceStarting = false;
					// An error, such as the service not being installed, schedules the next try 60
					// ticks later instead of 300.
					serviceCheckTime = 240;
				}
			}
			allTimeSeconds++;
			try
			{
				// The timer is off during the load, shift and draw sequence and is turned back on
				// in both the normal and the error path.
				timer1.Enabled = false;
				// loadValues must run first, because fillArray reads latestValuesArr and
				// drawGraphNew reads the rates and totals it sets.
				loadValues();
				fillArray();
				drawGraphNew();
				timer1.Enabled = true;
			}
			catch
			{
				timer1.Enabled = true;
			}
		}

		/// <summary>
		/// Reading Status throws when the service does not exist, and that reaches the caller's
		/// catch. When the service is stopped, it informs the user and launches net start through
		/// the shell with the runas verb, which requests elevation. The started process is not
		/// waited on.
		/// </summary>
		private void checkAndRunService()
		{
			ServiceController serviceController = new ServiceController("SolvaFenSrvc");
			if (serviceController.Status.Equals(ServiceControllerStatus.Stopped))
			{
				MessageBox.Show("SolvaFen Client will reload itself to properly calculate the bandwidth!\n\nClick OK to proceed!", "SolvaFen Client", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				serviceStarting = false;
				serviceCheckTime = 0;
				try
				{
					Process process = new Process();
					process.StartInfo.FileName = "net";
					process.StartInfo.Arguments = "start SolvaFenSrvc";
					process.StartInfo.UseShellExecute = true;
					process.StartInfo.Verb = "runas";
					process.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
					process.StartInfo.CreateNoWindow = false;
					process.Start();
					process.Close();
				}
				catch
				{
				}
			}
		}

		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		public static extern bool ReleaseCapture();

		/// <summary>
		/// Releases an icon handle; drawGraphNew uses it for the handle from GetHicon.
		/// </summary>
		[DllImport("user32", EntryPoint = "DestroyIcon")]
		private static extern bool DestroyIcon(IntPtr hIcon);

		private void showHideToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!Visible)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		/// <summary>
		/// Opens the report modally; the designer sets this menu item hidden.
		/// </summary>
		private void reportsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!usageReport.Visible)
			{
				try
				{
					usageReport.ShowDialog();
				}
				catch
				{
				}
			}
		}

		/// <summary>
		/// If Show throws, for example on a disposed form, a new StopWatch replaces it and is
		/// shown.
		/// </summary>
		private void stopWatchToolStripMenuItem_Click(object sender, EventArgs e)
		{
			if (!stopWatch.Visible)
			{
				try
				{
					if (!stopWatch.Visible)
					{
						stopWatch.Show(this);
					}
				}
				catch
				{
					stopWatch = new StopWatch();
					stopWatch.Show(this);
				}
			}
		}

		private void optionsToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (!optionsForm.Visible)
				{
					optionsForm.Show(this);
				}
			}
			catch
			{
				optionsForm = new Options();
				optionsForm.Show(this);
			}
		}

		private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
		{
			try
			{
				if (!about.Visible)
				{
					about.Show(this);
				}
			}
			catch
			{
				about = new About();
				about.Show(this);
			}
		}

		private void checkForUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Process.Start("http://www.netmeter.example/download");
		}

		/// <summary>
		/// Setting forceClose first lets FormClosing allow the close instead of hiding the window.
		/// </summary>
		private void exitToolStripMenuItem_Click(object sender, EventArgs e)
		{
			forceClose = true;
			Close();
		}

		/// <summary>
		/// Blocking GET with a 20-second timeout and the current user's default credentials that
		/// returns the whole body as text. Network errors propagate to the caller.
		/// </summary>
		public string simpleGetRequest(string url)
		{
			WebRequest webRequest = WebRequest.Create(url);
			webRequest.Timeout = 20000;
			webRequest.Credentials = CredentialCache.DefaultCredentials;
			using (WebResponse response = webRequest.GetResponse())
			{
				Stream responseStream = response.GetResponseStream();
				StreamReader streamReader = new StreamReader(responseStream);
				string result = streamReader.ReadToEnd();
				streamReader.Close();
				response.Close();
				return result;
			}
		}

		/// <summary>
		/// Expects a comma-separated reply: 1, then a version string, then a flag. A higher version
		/// reveals the update menu item. Flag cl closes the main form through Invoke, then shows a
		/// message and opens the site, while nv only shows a message. Any error, including a
		/// malformed version or too few fields, is ignored.
		/// </summary>
		private void checkVersion()
		{
			try
			{
				string[] reply = Regex.Split(simpleGetRequest("http://netmeter.example/clientlib/ver.php?v=" + currentClientVersionStr), ",");
				if (reply[0] == "1")
				{
					newClientVersionStr = reply[1];
					Version version = new Version(newClientVersionStr);
					if (version.CompareTo(new Version(currentClientVersionStr)) > 0)
					{
						Invoke((MethodInvoker)delegate
						{
							checkForUpdatesToolStripMenuItem.Visible = true;
						});
					}
					if (reply[2] == "cl")
					{
						Invoke((MethodInvoker)delegate
						{
							forceClose = true;
							Close();
						});
						// These message boxes are shown from the background thread after the
						// Invoke above has closed the form.
						MessageBox.Show("This is strongly recommended to upgrade your SolvaFen Client software.", "Update Required", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						Process.Start("http://www.netmeter.example");
					}
					if (reply[2] == "nv")
					{
						MessageBox.Show("New version is available.", "New Version Available", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					}
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Any close without forceClose, including the double click in pictureBox1_MouseDown,
		/// becomes a hide.
		/// </summary>
		private void Form4_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!forceClose)
			{
				Hide();
				e.Cancel = true;
			}
		}

		/// <summary>
		/// Every move rewrites the settings file with the current bounds.
		/// </summary>
		private void Form4_Move(object sender, EventArgs e)
		{
			string val = Left.ToString() + "," + Top.ToString() + "," + Width.ToString() + "," + Height.ToString();
			writeEntry("pos", val);
		}

		/// <summary>
		/// Releasing capture and sending a caption press lets Windows drag the window as if its
		/// title bar were grabbed. A double click then also calls Close, which hides the window
		/// unless forceClose is set.
		/// </summary>
		private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
			{
				ReleaseCapture();
				SendMessage(Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
			}
			if (e.Button == MouseButtons.Left && e.Clicks == 2)
			{
				Close();
			}
		}

		/// <summary>
		/// A startup_display value of 0 hides the window right after it first appears, leaving only
		/// the tray icon.
		/// </summary>
		private void Form4_Shown(object sender, EventArgs e)
		{
			if (readEntry("startup_display") == "0")
			{
				Hide();
			}
		}

		private void notifyIcon1_BalloonTipClicked(object sender, EventArgs e)
		{
			displayInfoBaloon = false;
		}

		/// <summary>
		/// Only a single left press arms the balloon. Right presses, which open the context menu,
		/// and the second press of a double click disarm it.
		/// </summary>
		private void notifyIcon1_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && e.Clicks == 1)
			{
				displayInfoBaloon = true;
			}
			else
			{
				displayInfoBaloon = false;
			}
		}

		/// <summary>
		/// Same toggle as the Show/Hide menu item.
		/// </summary>
		private void notifyIcon1_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			if (!Visible)
			{
				Show();
			}
			else
			{
				Hide();
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout. The timer ticks every 1000 ms but stays disabled until Form4_Load, and
		/// the context menu is attached to the tray icon.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.panel1 = new System.Windows.Forms.Panel();
			this.lblDownload = new System.Windows.Forms.Label();
			this.pic_dl = new System.Windows.Forms.PictureBox();
			this.panel2 = new System.Windows.Forms.Panel();
			this.lblUpload = new System.Windows.Forms.Label();
			this.pic_ul = new System.Windows.Forms.PictureBox();
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.showHideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.reportsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.stopWatchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.optionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.checkForUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.pbSystemTray = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic_dl)).BeginInit();
			this.panel2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic_ul)).BeginInit();
			this.contextMenuStrip1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pbSystemTray)).BeginInit();
			this.SuspendLayout();
			// 
			// pictureBox1
			// 
			this.pictureBox1.Location = new System.Drawing.Point(9, 9);
			this.pictureBox1.Margin = new System.Windows.Forms.Padding(0);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(115, 74);
			this.pictureBox1.TabIndex = 0;
			this.pictureBox1.TabStop = false;
			this.pictureBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
			// 
			// timer1
			// 
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// panel1
			// 
			this.panel1.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.lblDownload);
			this.panel1.Controls.Add(this.pic_dl);
			this.panel1.Location = new System.Drawing.Point(0, 144);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(134, 20);
			this.panel1.TabIndex = 1;
			// 
			// lblDownload
			// 
			this.lblDownload.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblDownload.AutoSize = true;
			this.lblDownload.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblDownload.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
			this.lblDownload.Location = new System.Drawing.Point(30, 2);
			this.lblDownload.Name = "lblDownload";
			this.lblDownload.Size = new System.Drawing.Size(69, 12);
			this.lblDownload.TabIndex = 13;
			this.lblDownload.Text = "DL: 0.0 KB/s";
			this.lblDownload.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pic_dl
			// 
			this.pic_dl.Image = global::SolvaFen.Properties.Resources.down;
			this.pic_dl.Location = new System.Drawing.Point(3, 3);
			this.pic_dl.Name = "pic_dl";
			this.pic_dl.Size = new System.Drawing.Size(8, 11);
			this.pic_dl.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pic_dl.TabIndex = 12;
			this.pic_dl.TabStop = false;
			// 
			// panel2
			// 
			this.panel2.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
			this.panel2.BackColor = System.Drawing.Color.Black;
			this.panel2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel2.Controls.Add(this.lblUpload);
			this.panel2.Controls.Add(this.pic_ul);
			this.panel2.Location = new System.Drawing.Point(302, 144);
			this.panel2.Name = "panel2";
			this.panel2.Size = new System.Drawing.Size(134, 20);
			this.panel2.TabIndex = 2;
			// 
			// lblUpload
			// 
			this.lblUpload.Anchor = System.Windows.Forms.AnchorStyles.None;
			this.lblUpload.AutoSize = true;
			this.lblUpload.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.lblUpload.ForeColor = System.Drawing.Color.Yellow;
			this.lblUpload.Location = new System.Drawing.Point(32, 2);
			this.lblUpload.Name = "lblUpload";
			this.lblUpload.Size = new System.Drawing.Size(69, 12);
			this.lblUpload.TabIndex = 15;
			this.lblUpload.Text = "UL: 0.0 KB/s";
			this.lblUpload.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// pic_ul
			// 
			this.pic_ul.Image = global::SolvaFen.Properties.Resources.up;
			this.pic_ul.Location = new System.Drawing.Point(3, 2);
			this.pic_ul.Name = "pic_ul";
			this.pic_ul.Size = new System.Drawing.Size(8, 11);
			this.pic_ul.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
			this.pic_ul.TabIndex = 13;
			this.pic_ul.TabStop = false;
			// 
			// contextMenuStrip1
			// 
			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showHideToolStripMenuItem,
            this.reportsToolStripMenuItem,
            this.stopWatchToolStripMenuItem,
            this.optionsToolStripMenuItem,
            this.aboutToolStripMenuItem,
            this.checkForUpdatesToolStripMenuItem,
            this.toolStripMenuItem1,
            this.exitToolStripMenuItem});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(226, 164);
			// 
			// showHideToolStripMenuItem
			// 
			this.showHideToolStripMenuItem.Name = "showHideToolStripMenuItem";
			this.showHideToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.showHideToolStripMenuItem.Text = "Show/Hide SolvaFen";
			this.showHideToolStripMenuItem.Click += new System.EventHandler(this.showHideToolStripMenuItem_Click);
			// 
			// reportsToolStripMenuItem
			// 
			this.reportsToolStripMenuItem.Name = "reportsToolStripMenuItem";
			this.reportsToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.reportsToolStripMenuItem.Text = "Usage Report...";
			this.reportsToolStripMenuItem.Visible = false;
			this.reportsToolStripMenuItem.Click += new System.EventHandler(this.reportsToolStripMenuItem_Click);
			// 
			// stopWatchToolStripMenuItem
			// 
			this.stopWatchToolStripMenuItem.Name = "stopWatchToolStripMenuItem";
			this.stopWatchToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.stopWatchToolStripMenuItem.Text = "Stop Watch...";
			this.stopWatchToolStripMenuItem.Click += new System.EventHandler(this.stopWatchToolStripMenuItem_Click);
			// 
			// optionsToolStripMenuItem
			// 
			this.optionsToolStripMenuItem.Name = "optionsToolStripMenuItem";
			this.optionsToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.optionsToolStripMenuItem.Text = "Settings...";
			this.optionsToolStripMenuItem.Click += new System.EventHandler(this.optionsToolStripMenuItem_Click);
			// 
			// aboutToolStripMenuItem
			// 
			this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
			this.aboutToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.aboutToolStripMenuItem.Text = "About";
			this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
			// 
			// checkForUpdatesToolStripMenuItem
			// 
			this.checkForUpdatesToolStripMenuItem.Name = "checkForUpdatesToolStripMenuItem";
			this.checkForUpdatesToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.checkForUpdatesToolStripMenuItem.Text = "New Version Available...";
			this.checkForUpdatesToolStripMenuItem.Visible = false;
			this.checkForUpdatesToolStripMenuItem.Click += new System.EventHandler(this.checkForUpdatesToolStripMenuItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(222, 6);
			// 
			// exitToolStripMenuItem
			// 
			this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
			this.exitToolStripMenuItem.Size = new System.Drawing.Size(225, 22);
			this.exitToolStripMenuItem.Text = "Exit";
			this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;
			this.notifyIcon1.Text = "SolvaFen";
			this.notifyIcon1.Visible = true;
			this.notifyIcon1.BalloonTipClicked += new System.EventHandler(this.notifyIcon1_BalloonTipClicked);
			this.notifyIcon1.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDoubleClick);
			this.notifyIcon1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.notifyIcon1_MouseDown);
			// 
			// pbSystemTray
			// 
			this.pbSystemTray.Location = new System.Drawing.Point(210, 9);
			this.pbSystemTray.Margin = new System.Windows.Forms.Padding(0);
			this.pbSystemTray.Name = "pbSystemTray";
			this.pbSystemTray.Size = new System.Drawing.Size(16, 16);
			this.pbSystemTray.TabIndex = 3;
			this.pbSystemTray.TabStop = false;
			this.pbSystemTray.Visible = false;
			// 
			// Form4
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(448, 162);
			this.ControlBox = false;
			this.Controls.Add(this.pbSystemTray);
			this.Controls.Add(this.panel2);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form4";
			this.Opacity = 0.8;
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.TopMost = true;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form4_FormClosing);
			this.Load += new System.EventHandler(this.Form4_Load);
			this.Shown += new System.EventHandler(this.Form4_Shown);
			this.Move += new System.EventHandler(this.Form4_Move);
			this.Resize += new System.EventHandler(this.Form4_Resize);
			((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic_dl)).EndInit();
			this.panel2.ResumeLayout(false);
			this.panel2.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pic_ul)).EndInit();
			this.contextMenuStrip1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pbSystemTray)).EndInit();
			this.ResumeLayout(false);

		}
	}
}
