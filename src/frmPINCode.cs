/*
 * Reads the SIM PIN state of the connected device over Modbus and reports it, either inside this
 * dialog or through message boxes and the main form's status label. Opening the form runs Load,
 * which creates the string resource manager, and then Shown, which calls GetPINStatus and branches
 * on the returned code. Shown depends on Load having run first, because several of its branches
 * read strings from that manager. GetPINStatus stores the raw code and the PIN and PUK retry
 * counters in public fields and, as a side effect, lays out the counter group. When
 * frmMain.ModuleName is 5 most codes are shown inside the dialog; for any other module type the
 * user gets a message box and the form then closes.
 */
namespace SMS_Utility
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Resources;
    using System.Threading;
    using System.Windows.Forms;
    using System.Reflection;

    public class frmPINCode : Form
    {
        private IContainer components;
        private GroupBox grpPIN;
        private Label label2;
        private TextBox txtPINRemain;
        private TextBox txtPUKRemain;
        private Label label3;
        private Label Status_Message;
        private Label label6;
        private Label Prompt_messag;
        private Label label7;
        private PictureBox pictureBox1;
        /// <summary>
        /// Built when the form object is constructed, so it takes the Modbus address frmMain holds
        /// at that moment.
        /// </summary>
        private clsModbus MdevCmd = new clsModbus(frmMain.Current_Modbus_Address);
        private frmMain MFrm;
        private ResourceManager rm;
        /// <summary>
        /// These three fields are filled through out arguments by GetPINStatus and are public, so
        /// callers can read the last code and retry counts after that call; nothing else in this
        /// form writes them.
        /// </summary>
        public int iPINErrorCode;
        public int iPINRemainTms;
        public int iPUKRemainTms;

        public frmPINCode(frmMain Mf)
        {
            // The UI culture is set before InitializeComponent because the designer code pulls
            // localized text and layout from resources for the current UI culture; setting it
            // afterwards would leave the form in the previous language.
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Mf.strLanguage);
            this.InitializeComponent();
            this.MFrm = Mf;
            // Overrides the size applied from resources.
            base.Size = new Size(330, 324);
        }

        private void frmPINCode_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void frmPINCode_Load(object sender, EventArgs e)
        {
            // Shown reads strings from this manager, which works only because Load runs before
            // Shown.
            this.rm = new ResourceManager("SMS_Utility.Properties.Resources", Assembly.GetExecutingAssembly());
        }

        private void frmPINCode_Shown(object sender, EventArgs e)
        {
            int iPINStatus = this.GetPINStatus();
            // For module type 5, codes 1 to 4 leave the dialog open with a red status line and a
            // blue hint. Code 0 closes the form without a message, and -1 hands off to the main
            // form's not-connected notice and closes.
            if (frmMain.ModuleName == 5)
            {
                switch (iPINStatus)
                {
                    case 0:
                        {
                            this.Close();
                            this.Hide();
                            return;
                        }
                    case 1:
                        {
                            this.Status_Message.Text = "SIM Card is locked";
                            this.Prompt_messag.Text = "Please enter the PIN code in the system parameters.";
                            return;
                        }
                    case 2:
                        this.Status_Message.Text = "The SIM card has been deactivated and needs a PUK code to unlock it.";
                        this.Status_Message.Font = new Font(this.Status_Message.Font.FontFamily, 10f);
                        this.Prompt_messag.Text = "Please contact your SIM card operator for unlocking.";
                        return;

                    case 3:
                        this.Status_Message.Text = "SIM card not found";
                        this.Prompt_messag.Text = "Please confirm if the SIM card is inserted and restart the device.";
                        return;

                    case 4:
                        this.Status_Message.Text = "Incorrect PIN Code parameter";
                        this.Prompt_messag.Text = "Please confirm the PIN Code value in the system parameters.";
                        return;

                    case -1:
                        {
                            this.MFrm.ShowNotConnected();
                            this.Close();
                            return;
                        }
                }
                // A code above 4 is reported as unsupported but the dialog stays open; negative
                // codes other than -1 produce no message.
                if (iPINStatus > 4)
                {
                    string strTemp = this.rm.GetString("strPINnotSupported");
                    this.MFrm.setlblCmdStatus("error", strTemp);
                    MessageBox.Show(strTemp);
                }
            }
            else
            {
                // For other module types each message goes to both the status label and a message
                // box, with $ModuleName in the resource text replaced by "Other". Code 3 is the
                // PUK case here, while for module 5 the PUK case is code 2. Whatever the code, the
                // form closes after the switch.
                switch (iPINStatus)
                {
                    case 0:
                        {
                            string strTemp = this.rm.GetString("strDeviceBooting").Replace("$ModuleName", "Other");
                            this.MFrm.setlblCmdStatus("error", strTemp);
                            MessageBox.Show(strTemp);
                            break;
                        }
                    case 1:
                        {
                            string strTemp = this.rm.GetString("strPINReady").Replace("$ModuleName", "Other");
                            this.MFrm.setlblCmdStatus("error", strTemp);
                            MessageBox.Show(strTemp);
                            break;
                        }
                    case 2:
                        {
                            string strTemp = this.rm.GetString("strInputPIN").Replace("$ModuleName", "Other");
                            this.MFrm.setlblCmdStatus("error", strTemp);
                            MessageBox.Show(strTemp);
                            break;
                        }
                    case 3:
                        {
                            string strTemp = "The SIM card has been deactivated and needs a PUK code to unlock it.";
                            this.MFrm.setlblCmdStatus("error", strTemp);
                            MessageBox.Show(strTemp);
                            break;
                        }
                    case -1:
                        {
                            this.MFrm.ShowNotConnected();
                            break;
                        }
                    default:
                        if (iPINStatus > 3)
                        {
                            string strTemp = this.rm.GetString("strPINnotSupported");
                            this.MFrm.setlblCmdStatus("error", strTemp);
                            MessageBox.Show(strTemp);
                        }
                        break;
                }
                this.Close();
            }
        }

        /// <summary>
        /// Returns the code from Mdev_GetPINStatus whether or not the read succeeded; the counter
        /// group is changed only on success. Example: module 5, code 2, PIN count 0 and PUK count
        /// 10 moves the group to (3,4), shows it, fills the boxes with 0 and 10, and returns 2.
        /// </summary>
        public int GetPINStatus()
        {
            bool flag = this.MdevCmd.Mdev_GetPINStatus(out this.iPINErrorCode, out this.iPINRemainTms, out this.iPUKRemainTms);
            if (flag)
            {
                if (frmMain.ModuleName == 5)
                {
                    if (this.iPINErrorCode == 1)
                    {
                        this.grpPIN.Location = new Point(3, 4);
                        this.grpPIN.Visible = true;
                        this.txtPINRemain.Text = this.iPINRemainTms.ToString();
                        return this.iPINErrorCode;
                    }
                    if (this.iPINErrorCode == 2 || this.iPINErrorCode == 3)
                    {
                        this.grpPIN.Location = new Point(3, 4);
                        this.grpPIN.Visible = true;
                        this.txtPINRemain.Text = this.iPINRemainTms.ToString();
                        this.txtPUKRemain.Text = this.iPUKRemainTms.ToString();
                        return this.iPINErrorCode;
                    }
                    if (this.iPINErrorCode == 4)
                    {
                        this.grpPIN.Location = new Point(3, 4);
                        this.grpPIN.Visible = true;
                        return this.iPINErrorCode;
                    }
                    if (this.iPINErrorCode == 0)
                    {
                        return this.iPINErrorCode;
                    }
                    // Any other code from module 5 is kept; Shown reports it as not supported.
                    return this.iPINErrorCode;
                }
                // For other modules codes 2 and 3 also fill the counters; the read failing gives -1.
                if (this.iPINErrorCode == 2)
                {
                    this.grpPIN.Location = new Point(3, 4);
                    this.grpPIN.Visible = true;
                    this.txtPINRemain.Text = this.iPINRemainTms.ToString();
                    return this.iPINErrorCode;
                }
                if (this.iPINErrorCode == 3)
                {
                    // Code 3 for other modules hides the group but still writes the PUK count into
                    // its box.
                    this.grpPIN.Visible = false;
                    this.txtPUKRemain.Text = this.iPUKRemainTms.ToString();
                }
            }
            return this.iPINErrorCode;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each control takes its text, position and size from the form's resources for the current
        /// UI culture. The Load, Shown and FormClosed handlers are wired here, and the constructor
        /// then overrides the resource size.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmPINCode));
            this.grpPIN = new GroupBox();
            this.pictureBox1 = new PictureBox();
            this.label7 = new Label();
            this.Prompt_messag = new Label();
            this.label6 = new Label();
            this.Status_Message = new Label();
            this.txtPUKRemain = new TextBox();
            this.txtPINRemain = new TextBox();
            this.label3 = new Label();
            this.label2 = new Label();
            this.grpPIN.SuspendLayout();
            ((ISupportInitialize)this.pictureBox1).BeginInit();
            base.SuspendLayout();
            this.grpPIN.BackColor = Color.White;
            this.grpPIN.Controls.Add(this.pictureBox1);
            this.grpPIN.Controls.Add(this.label7);
            this.grpPIN.Controls.Add(this.Prompt_messag);
            this.grpPIN.Controls.Add(this.label6);
            this.grpPIN.Controls.Add(this.Status_Message);
            this.grpPIN.Controls.Add(this.txtPUKRemain);
            this.grpPIN.Controls.Add(this.txtPINRemain);
            this.grpPIN.Controls.Add(this.label3);
            this.grpPIN.Controls.Add(this.label2);
            resources.ApplyResources(this.grpPIN, "grpPIN");
            this.grpPIN.Name = "grpPIN";
            this.grpPIN.TabStop = false;
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            this.label7.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            resources.ApplyResources(this.Prompt_messag, "Prompt_messag");
            this.Prompt_messag.ForeColor = Color.Blue;
            this.Prompt_messag.Name = "Prompt_messag";
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            resources.ApplyResources(this.Status_Message, "Status_Message");
            this.Status_Message.ForeColor = Color.Red;
            this.Status_Message.Name = "Status_Message";
            this.txtPUKRemain.BackColor = SystemColors.Control;
            this.txtPUKRemain.Cursor = Cursors.Arrow;
            resources.ApplyResources(this.txtPUKRemain, "txtPUKRemain");
            this.txtPUKRemain.Name = "txtPUKRemain";
            this.txtPUKRemain.ReadOnly = true;
            this.txtPUKRemain.TabStop = false;
            this.txtPINRemain.BackColor = SystemColors.Control;
            this.txtPINRemain.Cursor = Cursors.Arrow;
            resources.ApplyResources(this.txtPINRemain, "txtPINRemain");
            this.txtPINRemain.Name = "txtPINRemain";
            this.txtPINRemain.ReadOnly = true;
            this.txtPINRemain.TabStop = false;
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            this.label2.BorderStyle = BorderStyle.FixedSingle;
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.grpPIN);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmPINCode";
            base.FormClosed += new FormClosedEventHandler(this.frmPINCode_FormClosed);
            base.Load += new EventHandler(this.frmPINCode_Load);
            base.Shown += new EventHandler(this.frmPINCode_Shown);
            this.grpPIN.ResumeLayout(false);
            this.grpPIN.PerformLayout();
            ((ISupportInitialize)this.pictureBox1).EndInit();
            base.ResumeLayout(false);
        }
    }
}
