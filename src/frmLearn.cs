/*
 * Sends ON or OFF for the channel chosen in the box (0-127) through the main form's
 * Mdev_WritetoDO. It echoes what was sent both in a label and on the status line. A failed write
 * shows the not-connected notice but leaves the form open, and frmVoiceFile reuses ShownChannel.
 */
namespace SMS_Utility
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Sets an alarm channel's coil ON or OFF, so the device acts as if its controller had set it.
    /// </summary>
    public class frmLearn : Form
    {
        private NumericUpDown nudChannel;
        private Button btnOn;
        private Button btnOff;
        private Label lblSent;
        private frmMain MFrm;

        public frmLearn(frmMain Mf)
        {
            this.InitializeComponent();
            this.MFrm = Mf;
        }

        private void btnState_Click(object sender, EventArgs e)
        {
            // Both buttons share this handler, and the sender decides the state.
            string strState = (sender == this.btnOn) ? "ON" : "OFF";
            UInt16 iChannel = ShownChannel(this.nudChannel);
            if (!this.MFrm.Mdev_WritetoDO(iChannel, strState))
            {
                this.MFrm.ShowNotConnected();
                return;
            }
            string strTemp = "Channel" + iChannel.ToString("000") + " " + strState;
            this.lblSent.Text = strTemp;
            this.MFrm.setlblCmdStatus("normal", strTemp);
        }

        /// <summary>
        /// The channel shown in the box: Mono's Value misses a number typed without Enter.
        /// </summary>
        public static UInt16 ShownChannel(NumericUpDown nudChannel)
        {
            decimal dChannel;
            if (Decimal.TryParse(nudChannel.Text, out dChannel))
            {
                // Typed text is clamped to the box's range, so 300 becomes 127 and -5 becomes 0.
                // Text that does not parse leaves the last Value in place, and the cast below
                // truncates a fraction such as 3.7 to 3.
                nudChannel.Value = Math.Max(nudChannel.Minimum, Math.Min(nudChannel.Maximum, dChannel));
            }
            return (UInt16)nudChannel.Value;
        }

        private void InitializeComponent()
        {
            this.nudChannel = new NumericUpDown();
            this.btnOn = new Button();
            this.btnOff = new Button();
            this.lblSent = new Label();
            base.SuspendLayout();
            this.nudChannel.Location = new Point(12, 15);
            this.nudChannel.Size = new Size(70, 22);
            this.nudChannel.Maximum = 127;
            this.nudChannel.Name = "nudChannel";
            this.btnOn.Location = new Point(95, 13);
            this.btnOn.Size = new Size(75, 26);
            this.btnOn.Name = "btnOn";
            this.btnOn.Text = "ON";
            this.btnOn.Click += new EventHandler(this.btnState_Click);
            this.btnOff.Location = new Point(180, 13);
            this.btnOff.Size = new Size(75, 26);
            this.btnOff.Name = "btnOff";
            this.btnOff.Text = "OFF";
            this.btnOff.Click += new EventHandler(this.btnState_Click);
            this.lblSent.Location = new Point(12, 50);
            this.lblSent.Size = new Size(243, 22);
            this.lblSent.Name = "lblSent";
            base.ClientSize = new Size(268, 84);
            base.Controls.Add(this.nudChannel);
            base.Controls.Add(this.btnOn);
            base.Controls.Add(this.btnOff);
            base.Controls.Add(this.lblSent);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmLearn";
            this.Text = "Learn";
            base.ResumeLayout(false);
        }
    }
}
