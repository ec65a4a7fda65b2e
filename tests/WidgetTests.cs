using System;
using System.Net;
using System.Windows.Forms;
using Xunit;
using static SolvaFen.Tests.TestEnv;

namespace SolvaFen.Tests
{
    public class WidgetTests
    {
        public const string Dump = "2048,65536,1000000,5000000,192.0.2.9,,";

        public static string Conf(string unit, string style)
        {
            return "startup_display:1\r\nunit:" + unit + "\r\ncid:\r\npos:745,131,211,77\r\nstyle1:" + style + "\r\nopacity:50\r\niconstyle:Flip Graph\r\n";
        }

        [Fact]
        public void FirstRunWritesTheDefaultsThatTheNextStartReads()
        {
            using (Form4 first = NewWidget(null, Dump))
            {
                string conf = Read("tbconf.txt");
                foreach (string entry in new[] { "startup_display:1", "unit:Auto", "cid:", "pos:745,131,211,77", "style1:Line Graph Double", "opacity:80", "iconstyle:Vertical Lines" })
                {
                    Assert.Contains(entry + "\r\n", conf);
                }
                Assert.Equal(0.8, first.Opacity, 2);
            }
            using (Form4 next = NewWidget(Conf("KB/s", "Flip Graph"), Dump))
            {
                Assert.Equal("KB/s", next.reg_unit);
                Assert.Equal("Flip Graph", next.graphStyle);
                Assert.Equal("Flip Graph", next.iconStyle);
                Assert.Equal(0.5, next.Opacity, 2);
                Assert.Contains("unit:KB/s", Read("tbconf.txt"));
            }
        }

        [Theory]
        [InlineData("Auto", "DL: 512.0 Kbps", "UL: 16.0 Kbps")]
        [InlineData("KB/s", "DL: 64.0 KB/s", "UL: 2.0 KB/s")]
        [InlineData("Mbps", "DL: 0.5 Mbps", "UL: 0.0 Mbps")]
        public void TickShowsTheDumpInTheChosenUnit(string unit, string download, string upload)
        {
            using (Form4 form = NewWidget(Conf(unit, "Line Graph Double"), Dump))
            {
                Click(form, "timer1_Tick");
                Assert.Equal(download, Get<Label>(form, "lblDownload").Text);
                Assert.Equal(upload, Get<Label>(form, "lblUpload").Text);
                Assert.Equal(5000000, form.totalBytesReceived);
                Assert.Equal(1000000, form.totalBytesSent);
                Assert.Equal(65536, Get<int[]>(form, "downloadSpeedArr")[0]);
                Assert.NotNull(Get<NotifyIcon>(form, "notifyIcon1").Icon);
            }
        }

        [Fact]
        public void ADumpUnchangedForOverFiveSecondsShowsSpeedsOfOne()
        {
            using (Form4 form = NewWidget(Conf("Auto", "Vertical Lines"), Dump))
            {
                for (int second = 1; second <= 6; second++)
                {
                    Click(form, "timer1_Tick");
                    Assert.Equal(65536, form.currentDownloadSpeed);
                }
                Click(form, "timer1_Tick");
                Assert.Equal(1, form.currentDownloadSpeed);
                Assert.Equal(1, form.currentUploadSpeed);
                Assert.Equal("DL: 0.0 Kbps", Get<Label>(form, "lblDownload").Text);
                WriteOrDelete("dump.txt", "0,3000,1000000,5003000,192.0.2.9,");
                Click(form, "timer1_Tick");
                Assert.Equal(3000, form.currentDownloadSpeed);
            }
        }

        [Fact]
        public void ADumpThatCannotBeReadShowsSpeedsOfOne()
        {
            using (Form4 form = NewWidget(Conf("Auto", "Line Graph Single"), null))
            {
                Click(form, "timer1_Tick");
                Assert.Equal(1, form.currentDownloadSpeed);
                Assert.Equal(0, form.totalBytesReceived);
            }
        }

        [Fact]
        public void ClosingHidesTheWidgetAndExitClosesIt()
        {
            using (Form4 form = NewWidget(Conf("Auto", "Line Graph Double"), Dump))
            {
                form.Show();
                form.Close();
                Assert.False(form.Visible);
                Assert.False(form.IsDisposed);
                Click(form, "showHideToolStripMenuItem_Click");
                Assert.True(form.Visible);
                Click(form, "exitToolStripMenuItem_Click");
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void ADoubleClickOnTheGraphHidesTheWidget()
        {
            using (Form4 form = NewWidget(Conf("Auto", "Line Graph Double"), Dump))
            {
                form.Show();
                PictureBox graph = Get<PictureBox>(form, "pictureBox1");
                Call(form, "pictureBox1_MouseDown", graph, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                Assert.True(form.Visible);
                Call(form, "pictureBox1_MouseDown", graph, new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0));
                Assert.False(form.Visible);
            }
        }

        [Fact]
        public void TheDownloadAndUploadStripLiesAtTheBottomOfTheClientArea()
        {
            using (Form4 form = NewWidget(null, Dump))
            {
                ShowAndWait(form);
                Assert.Equal(new System.Drawing.Rectangle(745, 131, 211, 77), form.Bounds);
                Panel download = Get<Panel>(form, "panel1");
                Panel upload = Get<Panel>(form, "panel2");
                Assert.Equal(form.ClientSize.Height, download.Bottom);
                Assert.Equal(form.ClientSize.Height, upload.Bottom);
                Assert.InRange(download.Top, 0, form.ClientSize.Height - 1);
                Assert.Equal(0, download.Left);
                Assert.Equal(download.Right, upload.Left);
                Assert.Equal(form.ClientSize.Width / 2, upload.Width);
            }
        }

        [Fact]
        public void ATrayClickArmsTheQuickReportAndADoubleClickShowsOrHides()
        {
            using (Form4 form = NewWidget(Conf("Auto", "Line Graph Double"), Dump))
            {
                form.Show();
                Call(form, "notifyIcon1_MouseDown", null, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                Assert.True(Get<bool>(form, "displayInfoBaloon"));
                Call(form, "notifyIcon1_MouseDown", null, new MouseEventArgs(MouseButtons.Right, 1, 0, 0, 0));
                Assert.False(Get<bool>(form, "displayInfoBaloon"));
                Call(form, "notifyIcon1_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.False(form.Visible);
                Call(form, "notifyIcon1_MouseDoubleClick", null, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                Assert.True(form.Visible);
            }
        }

        [Fact]
        public void ANewerVersionOnTheServerShowsTheMenuItemAndABelowMinimumOneClosesTheWidget()
        {
            using (Form4 form = NewWidget(Conf("Auto", "Line Graph Double"), Dump))
            {
                // Shown, as at start, so that the check has the widget's window to hand its changes to.
                form.Show();
                Get<System.Threading.Thread>(form, "th2").Join();
                Stub newer = StartStub("1.3.0.0", "1.0.0.0", Secret);
                WebProxy proxy = (WebProxy)WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = newer.Proxy;
                try
                {
                    form.currentClientVersionStr = "1.2.0.0";
                    ToolStripMenuItem item = Get<ToolStripMenuItem>(form, "checkForUpdatesToolStripMenuItem");
                    System.Threading.Thread check = new System.Threading.Thread(() => Call(form, "checkVersion")) { IsBackground = true };
                    check.Start();
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (!item.Available && DateTime.Now < end)
                    {
                        Application.DoEvents();
                    }
                    Assert.True(item.Available);
                    Assert.Equal("1.3.0.0", form.newClientVersionStr);
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                }
            }
            // The check runs on its own thread: the widget must be closed on the widget's.
            using (Form4 form = NewWidget(Conf("Auto", "Line Graph Double"), Dump))
            {
                form.Show();
                Get<System.Threading.Thread>(form, "th2").Join();
                WebProxy proxy = (WebProxy)WebRequest.DefaultWebProxy;
                WebRequest.DefaultWebProxy = StartStub("1.3.0.0", "1.3.0.0", Secret).Proxy;
                Control.CheckForIllegalCrossThreadCalls = true;
                try
                {
                    form.currentClientVersionStr = "1.2.0.0";
                    new System.Threading.Thread(() => Call(form, "checkVersion")) { IsBackground = true }.Start();
                    DateTime end = DateTime.Now.AddSeconds(20);
                    while (!form.IsDisposed && DateTime.Now < end)
                    {
                        Application.DoEvents();
                    }
                    Assert.True(form.IsDisposed);
                }
                finally
                {
                    WebRequest.DefaultWebProxy = proxy;
                    Control.CheckForIllegalCrossThreadCalls = false;
                }
            }
        }
    }
}
