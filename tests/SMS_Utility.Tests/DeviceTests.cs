/*
 * Drives the main window against a serial device reached through the Device helper's
 * pseudo-terminal pair. The tests cover connecting, downloading and uploading, rebooting, the
 * firmware and PIN dialogs, and the clsModbus error codes. Options passed to Device choose the
 * module type, firmware version, SD card, PIN state and counters the device reports. Where a test
 * uses both helpers, Device is created before Ui, so the window is disposed first and the port and
 * processes go after it. Results are read from controls by field name, from the message box texts
 * Ui collects and from the device's standard output.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SMS_Utility;
using Xunit;

namespace SMS_Utility.Tests
{
    public class DeviceTests
    {
        /// <summary>
        /// The message box text expected when the port cannot be opened or nothing answers on it.
        /// </summary>
        public const string NotConnected = "Cannot connect to the device. Please check the COM port and the cable.";

        public static void WaitFor(Device device, string text)
        {
            // Polls the captured output up to 40 times, 50 ms apart (about two seconds), because
            // commands from the window reach the device asynchronously; the Assert runs either
            // way, so a timeout fails with the whole output shown.
            for (int i = 0; i < 40 && !device.Output.Contains(text); i++) Thread.Sleep(50);
            Assert.Contains(text, device.Output);
        }

        [Fact]
        public void PortsAreListedOnEachDropDownAndShownWhenChosen()
        {
            using (new Device())
            using (Ui ui = new Ui())
            {
                ToolStripComboBox ports = ui.Get<ToolStripComboBox>("tsp_cobCOM");
                // Emptying the list first means the port can only be there afterwards if the
                // DropDown handler listed the ports again.
                ports.Items.Clear();
                ui.Call("tsp_cobCOM_DropDown");
                Assert.Contains(Device.Port, ports.Items.Cast<string>());
                // Choosing the item must copy the port name into the status bar label.
                ports.SelectedItem = Device.Port;
                Assert.Equal(Device.Port, ui.Get<ToolStripStatusLabel>("lblCOMNum").Text);
            }
        }

        [Fact]
        public void ConnectType5SetsTitleMenuFirmwareAndLog_DisconnectClosesPort()
        {
            using (new Device("--type 5 --version 1.2.0 --sd"))
            using (Ui ui = new Ui())
            {
                // The menu text is read before connecting so the test can show that connecting to
                // a type 5 module renames the item.
                string reboot = ui.Get<ToolStripMenuItem>("tsmResetGT530").Text;
                ui.Connect();
                // Single also proves that no other message box appeared while connecting.
                Assert.Equal("Connected to the device.", ui.Messages.Single());
                Assert.StartsWith("Reboot ", ui.Get<ToolStripMenuItem>("tsmResetGT530").Text);
                Assert.NotEqual(reboot, ui.Get<ToolStripMenuItem>("tsmResetGT530").Text);
                Assert.Equal("SMS-MB FV1.2.0", ui.Get<ToolStripStatusLabel>("tsplblFwVersion").Text);
                Assert.Equal(frmMain.UtilityVersion, ui.Main.Text);
                Assert.True(ui.Get<ToolStripMenuItem>("LogButton").Enabled);
                Assert.True(ui.Get<ToolStripButton>("tspDownload").Enabled);

                // Once connected, a second click on the connect button disconnects.
                ui.Call("tspConnect_Click");
                Assert.False(frmMain.COMPort.IsOpen);
                Assert.False(ui.Get<ToolStripButton>("tspDownload").Enabled);
                Assert.Equal("Connect", ui.Get<ToolStripButton>("tspConnect").Text);
            }
        }

        [Fact]
        public void ConnectType4BelowFirmware118LeavesLogDisabled()
        {
            using (new Device("--type 4 --version 1.1.7"))
            using (Ui ui = new Ui())
            {
                // Type 4 with firmware 1.1.7 is stored in the static ModuleName and leaves the log
                // menu off.
                ui.Connect();
                Assert.Equal(4, frmMain.ModuleName);
                Assert.False(ui.Get<ToolStripMenuItem>("LogButton").Enabled);
            }
        }

        [Fact]
        public void ConnectType5WithoutSdMakesChannels14UpReadOnly()
        {
            using (new Device("--type 5"))
            using (Ui ui = new Ui())
            {
                ui.Connect();
                // Without --sd, row 1 of Channel014 is read-only while Channel013's is not, which
                // marks the boundary between the two.
                DataGridView grid = MainTests.Select(ui, MainTests.Node(ui, "Channel014"));
                Assert.True(grid[1, 1].ReadOnly);
                // Moving the current cell onto the read-only cell is what raises the SD card
                // message.
                grid.CurrentCell = grid[1, 1];
                Assert.Equal("Read Only,Please make sure the SD card is inserted.", ui.Messages.Last());
                Assert.False(MainTests.Select(ui, MainTests.Node(ui, "Channel013"))[1, 1].ReadOnly);
            }
        }

        [Fact]
        public void ConnectWhereNothingAnswersShowsNotConnected()
        {
            // false starts only the pty pair, so the port opens but nothing ever answers.
            using (new Device("", false))
            using (Ui ui = new Ui())
            {
                ui.Connect();
                Assert.Equal(NotConnected, ui.Messages.Single());
                Assert.False(ui.Get<ToolStripButton>("tspDownload").Enabled);
            }
        }

        [Fact]
        public void DownloadWithoutConnectionShowsNotConnected()
        {
            // No Device is created, so no pty stands behind Port.
            using (Ui ui = new Ui())
            {
                ui.Call("tspDownload_Click");
                Assert.Equal(NotConnected, ui.Messages.Last());
            }
        }

        [Fact]
        public void DownloadStoresEditsInDeviceAndUploadGivesThemBack()
        {
            using (Device device = new Device("--sd"))
            using (Ui ui = new Ui())
            {
                Form sd = null;
                // Keeps the program dialog shown during the download so its type can be checked.
                ui.OnDialog = f => sd = f;
                ui.Connect();
                // Three kinds of edit (a System value, a new phone book group and a channel
                // message) so that the upload must restore each one.
                MainTests.Select(ui, MainTests.Node(ui, "System"));
                MainTests.Edit(ui, 4, "2468");
                MainTests.Group(ui, MainTests.Node(ui, "PBook"), "tsmiAddGroup");
                MainTests.Select(ui, MainTests.Node(ui, "Channel002"));
                MainTests.Edit(ui, 1, "Pump 2 failed");
                ui.Call("tspDownload_Click");
                Assert.Equal("Download succeeded.", ui.Messages.Last());
                Assert.IsType<frmSDprogress>(sd);
                // The device output must hold exactly 11 lines that start with the
                // stored-parameters text.
                Assert.Equal(11, device.Output.Split('\n').Count(l => l.StartsWith("Parameters stored")));

                // Resetting the static tables and clearing the group nodes drops the local copy,
                // so the values checked below can only come back from the device.
                Ui.ResetTables();
                MainTests.Node(ui, "PBook").Nodes.Clear();
                ui.Call("tspUpload_Click");
                Assert.Equal("Upload succeeded.", ui.Messages.Last());
                Assert.Equal("2468", MainTests.Select(ui, MainTests.Node(ui, "System"))[1, 4].Value);
                Assert.Equal("group0", MainTests.Node(ui, "PBook").Nodes[0].Text);
                Assert.Equal("Pump 2 failed", MainTests.Select(ui, MainTests.Node(ui, "Channel002"))[1, 1].Value);
            }
        }

        [Fact]
        public void RebootAndRecoverSendCommandsAndCloseThePort()
        {
            using (Device device = new Device())
            using (Ui ui = new Ui())
            {
                ui.Connect();
                // Rebooting closes the port and sets the button back to Connect, which is why
                // Connect is called again before the next command.
                ui.Call("tsmResetGT530_Click");
                WaitFor(device, "Reboot");
                Assert.False(frmMain.COMPort.IsOpen);
                Assert.Equal("Connect", ui.Get<ToolStripButton>("tspConnect").Text);

                ui.Connect();
                ui.Call("tsmDefaultParts_Click");
                WaitFor(device, "Recover default");
                // After defaults are recovered, the status bar shows address 1 and the port is
                // closed again.
                Assert.Equal("Default parameters recovered. Please connect again.", ui.Messages.Last());
                Assert.Equal("1", ui.Get<ToolStripStatusLabel>("tsplblMdevAddr").Text);
                Assert.False(frmMain.COMPort.IsOpen);
            }
        }

        [Fact]
        public void FirmwareVersionShowsBothVersionsAndReadsAgain()
        {
            using (new Device("--version 2.3.4"))
            using (Ui ui = new Ui())
            {
                string utility = null, firmware = null;
                // The firmware label is blanked before Read is clicked, so seeing 2.3.4 afterwards
                // proves the button read the version again rather than keeping text it already
                // had.
                ui.OnDialog = f =>
                {
                    ((Label)Ui.Field(f, "lblFirmwareVer")).Text = "";
                    Ui.Click(f, "btnVersionRead");
                    utility = ((Label)Ui.Field(f, "lblUtilityVer")).Text;
                    firmware = ((Label)Ui.Field(f, "lblFirmwareVer")).Text;
                };
                ui.Connect();
                ui.Call("firmwareVersionToolStripMenuItem_Click");
                Assert.Equal(frmMain.UtilityVersion, utility);
                Assert.Equal("2.3.4", firmware);
            }
        }

        [Fact]
        public void FirmwareVersionWithoutDeviceShowsNotConnected()
        {
            using (Ui ui = new Ui())
            {
                ui.Call("firmwareVersionToolStripMenuItem_Click");
                Assert.Contains(NotConnected, ui.Messages);
            }
        }

        [Theory]
        [InlineData(1, "SIM Card is locked", "2", "")]
        [InlineData(2, "The SIM card has been deactivated and needs a PUK code to unlock it.", "2", "9")]
        [InlineData(3, "SIM card not found", "2", "9")]
        [InlineData(4, "Incorrect PIN Code parameter", "", "")]
        [InlineData(0, null, null, null)]
        public void PinStatusDialogShowsStatusAndCounters(int code, string status, string pinLeft, string pukLeft)
        {
            // The device always reports 2 PIN and 9 PUK tries; the code decides which status and
            // counters the dialog shows, for example code 1 shows only the PIN count and code 4
            // shows neither.
            using (new Device("--pin " + code + " --pin-left 2 --puk-left 9"))
            using (Ui ui = new Ui())
            {
                // Stays all null when no dialog opens, which is what code 0 expects.
                string[] seen = { null, null, null };
                ui.OnDialog = f => seen = new[] { "Status_Message", "txtPINRemain", "txtPUKRemain" }.Select(n => ((Control)Ui.Field(f, n)).Text).ToArray();
                ui.Connect();
                Assert.Equal(new[] { status, pinLeft, pukLeft }, seen);
            }
        }

        [Theory]
        [InlineData(0, "Other is booting, please wait.")]
        [InlineData(1, "Other: the SIM card is ready.")]
        [InlineData(2, "Other: please enter the PIN code.")]
        [InlineData(3, "The SIM card has been deactivated and needs a PUK code to unlock it.")]
        public void PinStatusMenuOnOtherModulesReportsEachCode(int code, string message)
        {
            // With module type 4 the PIN state comes from the menu item as a message box; code 0
            // is reported as booting.
            using (new Device("--type 4 --pin " + code))
            using (Ui ui = new Ui())
            {
                ui.Connect();
                ui.Call("tsm_PINPUK_Click");
                // Comparing the whole list also proves that exactly two message boxes appeared.
                Assert.Equal(new[] { "Connected to the device.", message }, ui.Messages);
            }
        }

        [Fact]
        public void ModbusErrorPathsLeaveNonZeroErrcode()
        {
            // One clsModbus and one clsMData are reused for every call, so SendCmd must set
            // errcode afresh each time; the 0 after an exception shows that it does.
            clsModbus modbus = new clsModbus(1);
            clsMData data = new clsMData { maddr = 1, fcode = 4, staddr = 19, adrrlen = 1 };
            // Bounds how long the no-reply case below waits.
            frmMain.COMPort.ReadTimeout = 1500;
            // With the port closed, SendCmd must fail before sending and leave ERR_PORT.
            frmMain.COMPort.Close();
            modbus.SendCmd(ref data);
            Assert.Equal(clsModbus.ERR_PORT, data.errcode);

            using (new Device())
            {
                frmMain.COMPort.PortName = Device.Port;
                frmMain.COMPort.Open();
                // Function code 7 draws an exception reply from the device, code 4 a normal one,
                // and address 2 no reply at all.
                data.fcode = 7;
                modbus.SendCmd(ref data);
                Assert.Equal(clsModbus.ERR_EXCEPTION, data.errcode);
                data.fcode = 4;
                modbus.SendCmd(ref data);
                Assert.Equal(0, data.errcode);
                data.maddr = 2;
                modbus.SendCmd(ref data);
                Assert.Equal(clsModbus.ERR_TIMEOUT, data.errcode);
            }
            // No device process this time: the test plays the far end, opening End with a one-byte
            // buffer so its writes are not held back.
            using (Device device = new Device("", false))
            using (FileStream far = new FileStream(device.End, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1))
            {
                frmMain.COMPort.Open();
                // The thread blocks until the 8-byte request arrives, then writes a 7-byte reply
                // whose last two bytes SendCmd must reject with ERR_CRC.
                new Thread(() =>
                {
                    far.Read(new byte[8], 0, 8);
                    far.Write(new byte[] { 1, 4, 2, 0, 5, 0xAA, 0xBB }, 0, 7);
                    far.Flush();
                }).Start();
                // maddr goes back to 1 so that only the reply's check bytes can cause the error.
                data.maddr = 1;
                modbus.SendCmd(ref data);
                Assert.Equal(clsModbus.ERR_CRC, data.errcode);
            }
        }
    }
}
