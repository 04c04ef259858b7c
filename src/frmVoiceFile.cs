/*
 * Uploads a chosen file's bytes for one alarm channel using Modbus function 16. It writes a
 * two-register header, then the data in blocks of up to 246 bytes, then sets coil 212 through the
 * main form. Each step runs only if the previous one succeeded, and any failure shows the
 * not-connected notice. Files larger than iVoiceMax bytes are refused before anything is sent.
 */
namespace SMS_Utility
{
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    /// <summary>
    /// Sends a .wav file for one alarm channel: holding register 39998 the channel, 39999 the
    /// length in bytes, the bytes from register 40000 on, then coil 212 stores it.
    /// </summary>
    public class frmVoiceFile : Form
    {
        /// <summary>
        /// 51072 bytes are 25536 registers, so the data spans registers 40000 to 65535, the highest
        /// address a 16-bit start can name.
        /// </summary>
        public const int iVoiceMax = 51072;
        private NumericUpDown nudChannel;
        private TextBox txtVoiceFile;
        private Button btnBrowse;
        private Button btnVoiceUpload;
        private OpenFileDialog ofdVoice;
        private clsModbus MdevCmd = new clsModbus(frmMain.Current_Modbus_Address);
        private frmMain MFrm;

        public frmVoiceFile(frmMain Mf)
        {
            this.InitializeComponent();
            this.MFrm = Mf;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            this.ofdVoice.Filter = "Wave file(*.wav)|*.wav";
            if (this.ofdVoice.ShowDialog() == DialogResult.OK)
            {
                this.txtVoiceFile.Text = this.ofdVoice.FileName;
            }
        }

        private void btnVoiceUpload_Click(object sender, EventArgs e)
        {
            // This also rejects an empty or mistyped path before any read.
            if (!File.Exists(this.txtVoiceFile.Text))
            {
                MessageBox.Show("Please choose a .wav file.");
                return;
            }
            byte[] bVoice = File.ReadAllBytes(this.txtVoiceFile.Text);
            if (bVoice.Length > iVoiceMax)
            {
                MessageBox.Show("The voice file is larger than " + iVoiceMax + " bytes.");
                return;
            }
            UInt16 iChannel = frmLearn.ShownChannel(this.nudChannel);
            // The header is the channel, then the length, each high byte first, so channel 5 with
            // 1000 bytes gives 00 05 03 E8.
            bool flag = WriteRegisters(39998, new byte[] { (byte)(iChannel >> 8), (byte)iChannel, (byte)(bVoice.Length >> 8), (byte)bVoice.Length });
            for (int i = 0; flag && i < bVoice.Length; i += 246)
            {
                // Each block is rounded to whole registers. With 101 bytes left, Min(246, 102) &
                // ~1 gives 102, and the copy fills 101, leaving one zero pad byte. With 100 bytes
                // left it gives 100. A full block of 246 bytes is 123 registers.
                byte[] bBlock = new byte[Math.Min(246, bVoice.Length - i + 1) & ~1];
                Array.Copy(bVoice, i, bBlock, 0, Math.Min(bBlock.Length, bVoice.Length - i));
                // A block at offset i starts at register 40000 + i / 2, so the second block goes
                // to 40123.
                flag = WriteRegisters((UInt16)(40000 + i / 2), bBlock);
            }
            if (!flag || !this.MFrm.Mdev_WritetoDO(212, "ON"))
            {
                this.MFrm.ShowNotConnected();
                return;
            }
            string strTemp = "Voice file of channel " + iChannel + " sent: " + bVoice.Length + " bytes";
            this.MFrm.setlblCmdStatus("normal", strTemp);
            MessageBox.Show(strTemp);
        }

        /// <summary>
        /// Performs one function-16 write at the current address. bData must have an even length,
        /// because adrrlen is half of it, and it must fit the 256-byte bdata.
        /// </summary>
        private bool WriteRegisters(UInt16 staddr, byte[] bData)
        {
            clsMData MData = new clsMData();
            MData.maddr = frmMain.Current_Modbus_Address;
            MData.fcode = 16;
            MData.staddr = staddr;
            MData.adrrlen = (UInt16)(bData.Length / 2);
            MData.bcount = (UInt16)bData.Length;
            Array.Copy(bData, MData.bdata, bData.Length);
            this.MdevCmd.SendCmd(ref MData);
            return MData.errcode == 0;
        }

        private void InitializeComponent()
        {
            this.nudChannel = new NumericUpDown();
            this.txtVoiceFile = new TextBox();
            this.btnBrowse = new Button();
            this.btnVoiceUpload = new Button();
            this.ofdVoice = new OpenFileDialog();
            base.SuspendLayout();
            this.nudChannel.Location = new Point(12, 15);
            this.nudChannel.Size = new Size(70, 22);
            this.nudChannel.Maximum = 127;
            this.nudChannel.Name = "nudChannel";
            this.txtVoiceFile.Location = new Point(12, 50);
            this.txtVoiceFile.Size = new Size(300, 22);
            this.txtVoiceFile.Name = "txtVoiceFile";
            this.btnBrowse.Location = new Point(320, 48);
            this.btnBrowse.Size = new Size(75, 26);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Text = "Browse";
            this.btnBrowse.Click += new EventHandler(this.btnBrowse_Click);
            this.btnVoiceUpload.Location = new Point(320, 85);
            this.btnVoiceUpload.Size = new Size(75, 26);
            this.btnVoiceUpload.Name = "btnVoiceUpload";
            this.btnVoiceUpload.Text = "Upload";
            this.btnVoiceUpload.Click += new EventHandler(this.btnVoiceUpload_Click);
            base.ClientSize = new Size(408, 124);
            base.Controls.Add(this.nudChannel);
            base.Controls.Add(this.txtVoiceFile);
            base.Controls.Add(this.btnBrowse);
            base.Controls.Add(this.btnVoiceUpload);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmVoiceFile";
            this.Text = "Voice File Management";
            base.ResumeLayout(false);
        }
    }
}
