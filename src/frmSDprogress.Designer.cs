namespace SMS_Utility
{
    partial class frmSDprogress
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSDprogress));
            this.SdProgressBar = new System.Windows.Forms.ProgressBar();
            this.Sublabel = new System.Windows.Forms.Label();
            this.Mainlabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // SdProgressBar
            // 
            this.SdProgressBar.Location = new System.Drawing.Point(28, 77);
            this.SdProgressBar.MarqueeAnimationSpeed = 25;
            this.SdProgressBar.Name = "SdProgressBar";
            this.SdProgressBar.Size = new System.Drawing.Size(343, 24);
            this.SdProgressBar.TabIndex = 0;
            // 
            // Sublabel
            // 
            this.Sublabel.AutoSize = true;
            this.Sublabel.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Sublabel.Location = new System.Drawing.Point(25, 56);
            this.Sublabel.Name = "Sublabel";
            this.Sublabel.Size = new System.Drawing.Size(177, 16);
            this.Sublabel.TabIndex = 1;
            this.Sublabel.Text = "Please wait for a few minutes";
            // 
            // Mainlabel
            // 
            this.Mainlabel.AutoSize = true;
            this.Mainlabel.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Mainlabel.ForeColor = System.Drawing.Color.Blue;
            this.Mainlabel.Location = new System.Drawing.Point(25, 26);
            this.Mainlabel.Name = "Mainlabel";
            this.Mainlabel.Size = new System.Drawing.Size(307, 18);
            this.Mainlabel.TabIndex = 2;
            this.Mainlabel.Text = "Please wait for the writing job to complete...";
            this.Mainlabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // frmSDprogress
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ButtonHighlight;
            this.ClientSize = new System.Drawing.Size(398, 120);
            this.Controls.Add(this.Mainlabel);
            this.Controls.Add(this.Sublabel);
            this.Controls.Add(this.SdProgressBar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSDprogress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "SD Card Writing...";
            this.Shown += new System.EventHandler(this.frmSdProcess_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ProgressBar SdProgressBar;
        private System.Windows.Forms.Label Sublabel;
        public System.Windows.Forms.Label Mainlabel;
    }
}
