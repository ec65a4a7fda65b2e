using System.Windows.Forms;
using Xunit;
using static SolvaFen.Tests.TestEnv;

namespace SolvaFen.Tests
{
    public class FormsTests
    {
        [Fact]
        public void SettingsOkWritesAndAppliesTheValuesAndCancelWritesNothing()
        {
            using (Form4 form = NewWidget(null, WidgetTests.Dump))
            {
                Click(form, "optionsToolStripMenuItem_Click");
                Options options = Get<Options>(form, "optionsForm");
                Assert.Equal("Auto", Get<ComboBox>(options, "cmbUnit").SelectedItem);
                Assert.Equal(80, Get<NumericUpDown>(options, "numOpacity").Value);
                Get<ComboBox>(options, "cmbUnit").SelectedItem = "Mbps";
                Get<ComboBox>(options, "cmbStyle").SelectedItem = "Flip Graph";
                Get<ComboBox>(options, "cmbIconStyle").SelectedItem = "Line Graph Single";
                Get<NumericUpDown>(options, "numOpacity").Value = 60;
                Get<CheckBox>(options, "chkStartupDisplay").Checked = false;
                Get<TextBox>(options, "txtCid").Text = "c42";
                Click(options, "btnOK_Click");

                string conf = Read("tbconf.txt");
                foreach (string entry in new[] { "unit:Mbps", "style1:Flip Graph", "iconstyle:Line Graph Single", "opacity:60", "startup_display:0", "cid:c42" })
                {
                    Assert.Contains(entry + "\r\n", conf);
                }
                Assert.Equal(0.6, form.Opacity, 2);
                Assert.Equal("Flip Graph", form.graphStyle);
                Assert.Equal("c42", form.cid);
                Click(form, "timer1_Tick");
                Assert.Equal("DL: 0.5 Mbps", Get<Label>(form, "lblDownload").Text);

                Click(form, "optionsToolStripMenuItem_Click");
                options = Get<Options>(form, "optionsForm");
                Assert.Equal("Mbps", Get<ComboBox>(options, "cmbUnit").SelectedItem);
                Assert.False(Get<CheckBox>(options, "chkStartupDisplay").Checked);
                Get<ComboBox>(options, "cmbUnit").SelectedItem = "KB/s";
                Click(options, "btnCancel_Click");
                Assert.Equal(conf, Read("tbconf.txt"));
                Assert.Equal("Mbps", form.reg_unit);
            }
        }

        [Fact]
        public void StopWatchShowsTheGrowthOfTheTotalsBetweenStartAndStop()
        {
            using (Form4 form = NewWidget(WidgetTests.Conf("Auto", "Line Graph Double"), WidgetTests.Dump))
            {
                Click(form, "timer1_Tick");
                Click(form, "stopWatchToolStripMenuItem_Click");
                StopWatch watch = Get<StopWatch>(form, "stopWatch");
                Click(watch, "btnStart_Click");
                WriteOrDelete("dump.txt", "2048,65536,2048576,8145728,192.0.2.9,");
                Click(form, "timer1_Tick");
                Click(watch, "btnStop_Click");
                Assert.Equal("Downloaded: 3.00 MB", Get<Label>(watch, "lblDownloaded").Text);
                Assert.Equal("Uploaded: 1.00 MB", Get<Label>(watch, "lblUploaded").Text);
                Click(watch, "btnReset_Click");
                Assert.Equal("Downloaded: 0.00 Bytes", Get<Label>(watch, "lblDownloaded").Text);
            }
        }

        [Fact]
        public void AboutShowsTheNameAndTheRunningVersion()
        {
            using (Form4 form = NewWidget(WidgetTests.Conf("Auto", "Line Graph Double"), WidgetTests.Dump))
            {
                Click(form, "aboutToolStripMenuItem_Click");
                About about = Get<About>(form, "about");
                Assert.Equal("SolvaFen Client", Get<Label>(about, "lblName").Text);
                Assert.Equal("Version " + Application.ProductVersion, Get<Label>(about, "lblVersion").Text);
            }
        }

        [Fact]
        public void UsageReportShowsTheWidgetsTotals()
        {
            using (Form4 form = NewWidget(WidgetTests.Conf("Auto", "Line Graph Double"), WidgetTests.Dump))
            {
                Click(form, "timer1_Tick");
                UsageReport report = Get<UsageReport>(form, "usageReport");
                report.Show();
                Assert.Equal("Downloaded Bytes: 4.77 MB", Get<Label>(report, "lblDownloaded").Text);
                Assert.Equal("Uploaded Bytes: 976.56 KB", Get<Label>(report, "lblUploaded").Text);
                Assert.Equal("Total Bandwidth: 5.72 MB", Get<Label>(report, "lblTotal").Text);
            }
        }
    }
}
