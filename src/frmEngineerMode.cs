/*
 * Two buttons call clsPartsInfo.Full_PhoneBook or Full_AlarmMessage and report on the main form's
 * status line; this form itself sends nothing to the device.
 */
namespace SMS_Utility
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Fills the phone book or the alarm messages with test data (clsPartsInfo.Full_PhoneBook and
    /// Full_AlarmMessage); a Download then sends them to the device.
    /// </summary>
    public class frmEngineerMode : Form
    {
        private Button btnFullPhoneBook;
        private Button btnFullAlarmMsg;
        /// <summary>
        /// The main form is used here only for its status line.
        /// </summary>
        private frmMain MFrm;

        public frmEngineerMode(frmMain Mf)
        {
            this.InitializeComponent();
            this.MFrm = Mf;
        }

        private void btnFullPhoneBook_Click(object sender, EventArgs e)
        {
            clsPartsInfo.Full_PhoneBook();
            this.MFrm.setlblCmdStatus("normal", "Phone book filled with test data");
        }

        private void btnFullAlarmMsg_Click(object sender, EventArgs e)
        {
            clsPartsInfo.Full_AlarmMessage();
            this.MFrm.setlblCmdStatus("normal", "Alarm messages filled with test data");
        }

        private void InitializeComponent()
        {
            this.btnFullPhoneBook = new Button();
            this.btnFullAlarmMsg = new Button();
            base.SuspendLayout();
            this.btnFullPhoneBook.Location = new Point(12, 12);
            this.btnFullPhoneBook.Size = new Size(180, 28);
            this.btnFullPhoneBook.Name = "btnFullPhoneBook";
            this.btnFullPhoneBook.Text = "Fill phone book";
            this.btnFullPhoneBook.Click += new EventHandler(this.btnFullPhoneBook_Click);
            this.btnFullAlarmMsg.Location = new Point(12, 48);
            this.btnFullAlarmMsg.Size = new Size(180, 28);
            this.btnFullAlarmMsg.Name = "btnFullAlarmMsg";
            this.btnFullAlarmMsg.Text = "Fill alarm messages";
            this.btnFullAlarmMsg.Click += new EventHandler(this.btnFullAlarmMsg_Click);
            base.ClientSize = new Size(204, 88);
            base.Controls.Add(this.btnFullPhoneBook);
            base.Controls.Add(this.btnFullAlarmMsg);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmEngineerMode";
            this.Text = "Engineer Mode";
            base.ResumeLayout(false);
        }
    }
}
