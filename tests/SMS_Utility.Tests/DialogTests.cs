/*
 * Opens the program's own dialogs from a connected main window and works them through Ui.OnDialog,
 * which runs inside the modal dialog while the menu handler waits. Each test copies what the
 * dialog shows into locals and asserts after the handler returns. The tests cover the event log,
 * signal quality, learning a channel, voice file upload and the engineer fill of phone book and
 * alarm messages.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SMS_Utility;
using Xunit;

namespace SMS_Utility.Tests
{
    public class DialogTests
    {
        [Fact]
        public void LogListsDeviceRecordsOldestFirstAndSdCardIsSeen()
        {
            using (new Device("--sd"))
            using (Ui ui = new Ui())
            {
                object[] lines = null;
                ui.OnDialog = f =>
                {
                    Ui.Click(f, "btnLogRead");
                    lines = ((ListBox)Ui.Field(f, "lstLog")).Items.Cast<object>().ToArray();
                };
                ui.Connect();
                // Two writes to channel 5 produce two log records, and the list must show them in
                // the order they were written.
                ui.Main.Mdev_WritetoDO(5, "ON");
                ui.Main.Mdev_WritetoDO(5, "OFF");
                ui.Call("LogButton_Click");
                Assert.Equal(new object[] { "Channel005 ON", "Channel005 OFF" }, lines);
                // A separate FormLog on the same window confirms the SD card reported because of
                // --sd.
                Assert.True(new FormLog(ui.Main).ModbusSdExist());
            }
        }

        [Theory]
        [InlineData("17", "17", 17)]
        [InlineData("99", "Unknown", 0)]
        public void SignalQualityShowsValueAndBar(string csq, string text, int bar)
        {
            using (new Device("--csq " + csq))
            using (Ui ui = new Ui())
            {
                string shown = null;
                // Starts at -1 so that a dialog which never opens cannot pass the 0 case.
                int value = -1;
                ui.OnDialog = f =>
                {
                    Ui.Click(f, "btnCSQRead");
                    shown = ((Label)Ui.Field(f, "lblCSQ")).Text;
                    value = ((ProgressBar)Ui.Field(f, "pgbCSQ")).Value;
                };
                ui.Connect();
                ui.Call("signalQualityToolStripMenuItem_Click");
                Assert.Equal(text, shown);
                Assert.Equal(bar, value);
            }
        }

        [Fact]
        public void LearnWritesTheChannelCoil()
        {
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                ui.OnDialog = f =>
                {
                    ((NumericUpDown)Ui.Field(f, "nudChannel")).Controls.OfType<TextBox>().Single().Text = "7";
                    Ui.Click(f, "btnOn");
                };
                ui.Connect();
                ui.Call("Learn_btn_Click");
                DeviceTests.WaitFor(device, "Channel007 ON");
            }
        }

        [Fact]
        public void VoiceFileBytesArriveAndMissingOrLargeFilesAreRefused()
        {
            // GetTempFileName creates its base file; appending .wav gives a second path that
            // WriteAllBytes creates, while the large file has no .wav ending.
            string wav = Path.GetTempFileName() + ".wav", large = Path.GetTempFileName();
            // 1001 bytes of (i*7) mod 256, whose sum the device must report back.
            byte[] bytes = Enumerable.Range(0, 1001).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(wav, bytes);
            // One byte over iVoiceMax, the limit named in the second refusal.
            File.WriteAllBytes(large, new byte[frmVoiceFile.iVoiceMax + 1]);
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                // Three uploads in order: with no file chosen, with the oversized file, then with
                // the .wav picked through Browse, whose file dialog Ui answers with FileName.
                ui.OnDialog = f =>
                {
                    ((NumericUpDown)Ui.Field(f, "nudChannel")).Value = 3;
                    Ui.Click(f, "btnVoiceUpload");
                    ((TextBox)Ui.Field(f, "txtVoiceFile")).Text = large;
                    Ui.Click(f, "btnVoiceUpload");
                    ui.FileDialog = (FileDialog)Ui.Field(f, "ofdVoice");
                    ui.FileName = wav;
                    Ui.Click(f, "btnBrowse");
                    Ui.Click(f, "btnVoiceUpload");
                };
                ui.Connect();
                ui.Call("voiceFileManagementToolStripMenuItem_Click");
                // Skip(1) drops the connect message, so the two refusals must be the next two
                // messages.
                Assert.Equal(new[] { "Please choose a .wav file.", "The voice file is larger than 51072 bytes." }, ui.Messages.Skip(1).Take(2));
                DeviceTests.WaitFor(device, "Voice file stored: channel 3, 1001 bytes, sum " + bytes.Sum(b => b));
                // Exactly one Voice line proves the refused attempts sent nothing to the device.
                Assert.Single(device.Output.Split('\n'), l => l.StartsWith("Voice"));
            }
        }

        [Fact]
        public void EngineerFillReachesDeviceAndComesBackOnUpload()
        {
            using (new Device())
            using (Ui ui = new Ui())
            {
                ui.OnDialog = f =>
                {
                    // The fill buttons set the phone book groups and alarm messages locally;
                    // downloading, resetting the tables and uploading shows the values went
                    // through the device.
                    Ui.Click(f, "btnFullPhoneBook");
                    Ui.Click(f, "btnFullAlarmMsg");
                };
                ui.Connect();
                ui.Call("engineerToolStripMenuItem_Click");
                ui.Call("tspDownload_Click");
                Ui.ResetTables();
                ui.Call("tspUpload_Click");
                Assert.Equal("Upload succeeded.", ui.Messages.Last());
                TreeNode pbook = MainTests.Node(ui, "PBook");
                // All 16 groups come back with their names in order, and only the start of the
                // last channel's message is checked.
                Assert.Equal(Enumerable.Range(0, 16).Select(i => "電話群組" + i), pbook.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.StartsWith("Channel127 on;這是一封簡訊的測試;", (string)MainTests.Select(ui, MainTests.Node(ui, "Channel127"))[1, 1].Value);
            }
        }
    }
}
