/*
 * Reads the device's event log into a list box, once when the form is first shown and again on
 * each Read click. It first reads the record count from one input register, then reads each record
 * with its own function-3 request and decodes it as ASCII text. When a read fails, it shows the
 * main form's not-connected notice and closes the form; otherwise it writes the count to the
 * status line.
 */
namespace SMS_Utility
{
    using System;
    using System.Drawing;
    using System.Text;
    using System.Windows.Forms;

    /// <summary>
    /// Lists the device's event log (input register 30 holds the number of records, holding
    /// registers 35000 + 32 * r hold record r), and tells whether the device has an SD card.
    /// </summary>
    public class FormLog : Form
    {
        private ListBox lstLog;
        private Button btnLogRead;
        private clsModbus MdevCmd = new clsModbus(frmMain.Current_Modbus_Address);
        private frmMain MFrm;

        public FormLog(frmMain Mf)
        {
            this.InitializeComponent();
            this.MFrm = Mf;
        }

        public bool ModbusSdExist()
        {
            clsMData MData;
            // Reads input register 29 as one register. Only its low byte, bdata[1], is tested, so
            // only a low byte of 1 counts as present.
            return this.MdevCmd.Mdev_ReadAI(frmMain.Current_Modbus_Address, 29, 1, out MData) && MData.bdata[1] == 1;
        }

        private void btnLogRead_Click(object sender, EventArgs e)
        {
            clsMData MData;
            this.lstLog.Items.Clear();
            bool flag = this.MdevCmd.Mdev_ReadAI(frmMain.Current_Modbus_Address, 30, 1, out MData);
            // The count is big-endian, so bytes 0x00 0x05 give 5. On a failed read bdata stays the
            // fresh zeroed array, which makes iCount 0 and skips the loop.
            int iCount = (MData.bdata[0] << 8) + MData.bdata[1];
            for (int r = 0; flag && r < iCount; r++)
            {
                MData = new clsMData();
                MData.maddr = frmMain.Current_Modbus_Address;
                MData.fcode = 3;
                // Record r starts at 35000 + 32r, so record 2 starts at 35064. Its 32 registers
                // give 64 bytes, and trailing NULs are trimmed.
                MData.staddr = (UInt16)(35000 + 32 * r);
                MData.adrrlen = 32;
                this.MdevCmd.SendCmd(ref MData);
                flag = MData.errcode == 0;
                this.lstLog.Items.Add(Encoding.ASCII.GetString(MData.bdata, 0, 64).TrimEnd('\0'));
            }
            if (!flag)
            {
                this.MFrm.ShowNotConnected();
                base.Close();
                return;
            }
            this.MFrm.setlblCmdStatus("normal", "Log records: " + iCount);
        }

        private void InitializeComponent()
        {
            this.lstLog = new ListBox();
            this.btnLogRead = new Button();
            base.SuspendLayout();
            this.lstLog.Location = new Point(12, 12);
            this.lstLog.Size = new Size(460, 300);
            this.lstLog.Name = "lstLog";
            this.btnLogRead.Location = new Point(397, 320);
            this.btnLogRead.Size = new Size(75, 26);
            this.btnLogRead.Name = "btnLogRead";
            this.btnLogRead.Text = "Read";
            this.btnLogRead.Click += new EventHandler(this.btnLogRead_Click);
            base.ClientSize = new Size(484, 358);
            base.Controls.Add(this.lstLog);
            base.Controls.Add(this.btnLogRead);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "FormLog";
            this.Text = "Log";
            base.Shown += new EventHandler(this.btnLogRead_Click);
            base.ResumeLayout(false);
        }
    }
}
