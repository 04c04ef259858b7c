using System;
using System.Threading;
using System.Windows.Forms;

namespace SMS_Utility
{
    public partial class frmSDprogress : Form
    {
        private frmMain MFrm;

        public frmSDprogress(frmMain Mf)
        {
            InitializeComponent();

            MFrm = Mf;
        }

        private void frmSdProcess_Shown(object sender, EventArgs e)
        {
            RunProgress();
        }

        private void RunProgress()
        {
            SdProgressBar.Visible = true;

            SdProgressBar.Minimum = 1;
            SdProgressBar.Maximum = 100;
            SdProgressBar.Value = 1;

            // Increment the progress bar in steps of 1
            SdProgressBar.Step = 1;

            Thread thread = new Thread(delegate()
            {
                for (int iValue = 1; iValue <= 100; iValue++)
                {
                    // 100 passes of 1800 ms give 180,000 ms, about three minutes; the timing is
                    // fixed and does not follow the write itself.
                    Thread.Sleep(1800);

                    // Controls must be changed on the UI thread; Invoke waits, so the captured
                    // iValue still holds this pass's value. Once the form is closed Invoke throws:
                    // no window is left to update.
                    try
                    {
                        SdProgressBar.Invoke(new MethodInvoker(delegate
                        {
                            // Perform the increment on the progress bar.
                            SdProgressBar.PerformStep();

                            if (iValue == 100)
                            {
                                Sublabel.Text = "Write to SD card complete";
                            }
                        }));
                    }
                    catch (InvalidOperationException)
                    {
                        return;
                    }
                }
            });

            thread.Start();          
        } 
    }
}
