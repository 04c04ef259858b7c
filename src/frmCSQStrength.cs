/*
 * Reads the signal quality once when the form is shown and again on each Read click, showing it as
 * text and on a 0-31 bar; a failed read shows the not-connected notice and closes the form.
 */
namespace SMS_Utility
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// Shows the signal quality (CSQ 0-31, 99 unknown) read from input register 28.
    /// </summary>
    public class frmCSQStrength : Form
    {
        private Label lblCSQ;
        private ProgressBar pgbCSQ;
        private Button btnCSQRead;
        private clsModbus MdevCmd = new clsModbus(frmMain.Current_Modbus_Address);
        private frmMain MFrm;

        public frmCSQStrength(frmMain Mf)
        {
            this.InitializeComponent();
            this.MFrm = Mf;
        }

        private void btnCSQRead_Click(object sender, EventArgs e)
        {
            clsMData MData;
            if (!this.MdevCmd.Mdev_ReadAI(frmMain.Current_Modbus_Address, 28, 1, out MData))
            {
                this.MFrm.ShowNotConnected();
                base.Close();
                return;
            }
            // A value of 99 shows as Unknown with an empty bar. Other values are clamped to the
            // bar's maximum of 31, so 40 fills the bar while the label still reads 40.
            int iCSQ = (MData.bdata[0] << 8) + MData.bdata[1];
            this.lblCSQ.Text = (iCSQ == 99) ? "Unknown" : iCSQ.ToString();
            this.pgbCSQ.Value = (iCSQ == 99) ? 0 : Math.Min(iCSQ, 31);
            this.MFrm.setlblCmdStatus("normal", "Signal quality: " + this.lblCSQ.Text);
        }

        private void InitializeComponent()
        {
            this.lblCSQ = new Label();
            this.pgbCSQ = new ProgressBar();
            this.btnCSQRead = new Button();
            base.SuspendLayout();
            this.lblCSQ.Location = new Point(12, 15);
            this.lblCSQ.Size = new Size(80, 22);
            this.lblCSQ.Name = "lblCSQ";
            this.lblCSQ.BorderStyle = BorderStyle.Fixed3D;
            this.pgbCSQ.Location = new Point(100, 15);
            this.pgbCSQ.Size = new Size(200, 22);
            this.pgbCSQ.Maximum = 31;
            this.pgbCSQ.Name = "pgbCSQ";
            this.btnCSQRead.Location = new Point(225, 50);
            this.btnCSQRead.Size = new Size(75, 26);
            this.btnCSQRead.Name = "btnCSQRead";
            this.btnCSQRead.Text = "Read";
            this.btnCSQRead.Click += new EventHandler(this.btnCSQRead_Click);
            base.ClientSize = new Size(314, 88);
            base.Controls.Add(this.lblCSQ);
            base.Controls.Add(this.pgbCSQ);
            base.Controls.Add(this.btnCSQRead);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = "frmCSQStrength";
            this.Text = "Signal Quality";
            base.Shown += new EventHandler(this.btnCSQRead_Click);
            base.ResumeLayout(false);
        }
    }
}
