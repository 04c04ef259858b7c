using System.Linq;
using System.Windows.Forms;
using SMS_Utility;
using Xunit;

namespace SMS_Utility.Tests
{
    public class DeviceTests
    {
        [Fact]
        public void ConnectType5SetsTitleMenuFirmwareAndLog_DisconnectClosesPort()
        {
            using (new Device("--type 5 --version 1.2.0 --sd"))
            using (Ui ui = new Ui())
            {
                ui.Connect();
                Assert.Equal("Connected to the device.", ui.Messages.Single());
                Assert.Equal("Reboot G-451x", ui.Get<ToolStripMenuItem>("tsmResetGT530").Text);
                Assert.Equal("SMS-MB FV1.2.0", ui.Get<ToolStripStatusLabel>("tsplblFwVersion").Text);
                Assert.Equal(frmMain.UtilityVersion, ui.Main.Text);
                Assert.True(ui.Get<ToolStripMenuItem>("LogButton").Enabled);
                Assert.True(ui.Get<ToolStripButton>("tspDownload").Enabled);

                ui.Call("tspConnect_Click");
                Assert.False(frmMain.COMPort.IsOpen);
                Assert.False(ui.Get<ToolStripButton>("tspDownload").Enabled);
                Assert.Equal("Connect", ui.Get<ToolStripButton>("tspConnect").Text);
            }
        }
    }
}
