/*
 * Shows the utility version and reads the device firmware version over Modbus into a small topmost
 * dialog. Load creates the resource manager and fills in the utility version. Shown then calls the
 * read-button handler directly, so a read starts as soon as the form appears, and the button can
 * repeat it. The handler drives the main form's progress bar and status label while it first
 * searches for the device address and then asks for the firmware string.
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

    public class frmVersion : Form
    {
        private IContainer components;
        private GroupBox groupBox6;
        private Button btnVersionRead;
        private Label label30;
        private Label lblFirmwareVer;
        private Label label32;
        private Label lblUtilityVer;
        private clsModbus MdevCmd = new clsModbus(frmMain.Current_Modbus_Address);
        private frmMain MFrm;
        private ResourceManager rm;

        public frmVersion(frmMain Mf)
        {
            Thread.CurrentThread.CurrentUICulture = new CultureInfo(Mf.strLanguage);
            this.InitializeComponent();
            this.MFrm = Mf;
        }

        /// <summary>
        /// Disables the button for the length of a read. The button is enabled again only when the
        /// address search succeeds, because the other path closes the form. The progress bar steps
        /// through 0, 30 and 100 and is then hidden.
        /// </summary>
        private void btnVersionRead_Click(object sender, EventArgs e)
        {
            bool flag = false;
            byte bMAddr = 1;
            string strTemp = "";
            string strVer;
            bool bRet = false;
            this.btnVersionRead.Enabled = false;
            this.lblFirmwareVer.Text = "";
            strTemp = this.rm.GetString("strReading");
            this.MFrm.setlblCmdStatus("normal", strTemp);
            // DoEvents lets the status label and the cleared version text repaint before the
            // blocking Modbus calls that follow.
            Application.DoEvents();
            this.MFrm.tspMainProgress.Value = 0;
            this.MFrm.tspMainProgress.Visible = true;
            base.Cursor = Cursors.WaitCursor;
            Thread.Sleep(100);

            // A failed address search is treated as no device. The user is told, the progress bar
            // and status text are cleared, and the dialog closes.
            flag = this.MdevCmd.Mdev_FindMAddr(out bMAddr);
            this.MFrm.tspMainProgress.Value = 30;
            if (!flag)
            {
                base.Cursor = Cursors.Default;
                strTemp = this.rm.GetString("strNotConnectToDevice");
                MessageBox.Show(strTemp);
                this.MFrm.tspMainProgress.Visible = false;
                this.MFrm.tsplblCmdStatus.Text = "";
                base.Close();
            }
            else
            {
                Thread.Sleep(100);
                bRet = this.MdevCmd.Mdev_GetFirmwareVer(out strVer);
                if (bRet)
                {
                    strTemp = this.rm.GetString("strReadVerSuccess");
                    this.MFrm.setlblCmdStatus("normal", strTemp);
                    this.lblFirmwareVer.ForeColor = Color.Black;
                }
                else
                {
                    strTemp = this.rm.GetString("strReadVerFail");
                    this.MFrm.setlblCmdStatus("error", strTemp);
                    this.lblFirmwareVer.ForeColor = Color.Red;
                    // A failed firmware read still finishes normally, showing this placeholder in
                    // red instead of a version.
                    strVer = "Unknow";
                }
                this.lblFirmwareVer.Text = strVer;
                this.MFrm.tspMainProgress.Value = 100;
                this.MFrm.tspMainProgress.Visible = false;
                base.Cursor = Cursors.Default;
                this.btnVersionRead.Enabled = true;
            }
        }

        private void frmVersion_Load(object sender, EventArgs e)
        {
            this.rm = new ResourceManager("SMS_Utility.Properties.Resources", Assembly.GetExecutingAssembly());
            this.lblUtilityVer.Text = frmMain.UtilityVersion;
        }

        private void frmVersion_Shown(object sender, EventArgs e)
        {
            // Passing null for the sender and arguments works because the handler uses neither.
            this.btnVersionRead_Click(null, null);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(frmVersion));
            this.groupBox6 = new GroupBox();
            this.btnVersionRead = new Button();
            this.label30 = new Label();
            this.lblFirmwareVer = new Label();
            this.label32 = new Label();
            this.lblUtilityVer = new Label();
            this.groupBox6.SuspendLayout();
            base.SuspendLayout();
            this.groupBox6.BackColor = Color.White;
            this.groupBox6.Controls.Add(this.btnVersionRead);
            this.groupBox6.Controls.Add(this.label30);
            this.groupBox6.Controls.Add(this.lblFirmwareVer);
            this.groupBox6.Controls.Add(this.label32);
            this.groupBox6.Controls.Add(this.lblUtilityVer);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.ForeColor = Color.Blue;
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            this.btnVersionRead.BackColor = Color.FromArgb(192, 255, 255);
            this.btnVersionRead.Cursor = Cursors.Hand;
            resources.ApplyResources(this.btnVersionRead, "btnVersionRead");
            this.btnVersionRead.ForeColor = Color.Black;
            this.btnVersionRead.Name = "btnVersionRead";
            this.btnVersionRead.UseVisualStyleBackColor = false;
            this.btnVersionRead.Click += new EventHandler(this.btnVersionRead_Click);
            resources.ApplyResources(this.label30, "label30");
            this.label30.ForeColor = Color.Black;
            this.label30.Name = "label30";
            this.lblFirmwareVer.BackColor = Color.FromArgb(255, 255, 192);
            this.lblFirmwareVer.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblFirmwareVer, "lblFirmwareVer");
            this.lblFirmwareVer.ForeColor = Color.Black;
            this.lblFirmwareVer.Name = "lblFirmwareVer";
            resources.ApplyResources(this.label32, "label32");
            this.label32.ForeColor = Color.Black;
            this.label32.Name = "label32";
            this.lblUtilityVer.BackColor = Color.FromArgb(255, 255, 192);
            this.lblUtilityVer.BorderStyle = BorderStyle.Fixed3D;
            resources.ApplyResources(this.lblUtilityVer, "lblUtilityVer");
            this.lblUtilityVer.ForeColor = Color.Black;
            this.lblUtilityVer.Name = "lblUtilityVer";
            resources.ApplyResources(this, "$this");
            base.AutoScaleMode = AutoScaleMode.Font;
            base.Controls.Add(this.groupBox6);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmVersion";
            base.TopMost = true;
            base.Load += new EventHandler(this.frmVersion_Load);
            base.Shown += new EventHandler(this.frmVersion_Shown);
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
