/*
 * Provides the shared fixtures. Device uses socat to join two pseudo-terminals, linked at Port for
 * the program and at End for the device program. Ui shows frmMain and answers its modal windows
 * from a WinForms timer. Tests run one at a time because they share the fixed link paths,
 * frmMain's static COMPort, module number and address, and clsPartsInfo's static tables.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using SMS_Utility;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SMS_Utility.Tests
{
    /// <summary>The device stand-in on the far end of a socat pty pair whose program end is Port.</summary>
    public sealed class Device : IDisposable
    {
        public const string Port = "/dev/ttyUSB7";
        public readonly string End = "/tmp/sms-test-device";
        private readonly Process socat;
        private readonly Process standIn;
        private readonly StringBuilder output = new StringBuilder();

        public static string Root
        {
            get
            {
                // Climbs from the test assembly's folder until it finds one that holds a stubs
                // folder; if none exists, GetDirectoryName reaches null and Path.Combine throws.
                string dir = Path.GetDirectoryName(typeof(Device).Assembly.Location);
                while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
                return dir;
            }
        }

        public Device(string options = "", bool withStandIn = true)
        {
            // Deletes any old link first so the wait below cannot succeed on a link left from an
            // earlier run.
            File.Delete(Port);
            // raw,echo=0 keeps both terminals from changing or echoing the bytes passed through.
            socat = Start("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + End);
            while (!File.Exists(Port) || !File.Exists(End)) Thread.Sleep(50);
            // Without the device program, nothing answers on End unless the test opens it itself.
            if (!withStandIn) return;
            standIn = Start("mono", Root + "/stubs/DeviceStandIn/bin/Debug/net48/DeviceStandIn.exe --port " + End + " " + options);
            // Output lines arrive on another thread, hence the lock that the Output property
            // shares.
            standIn.OutputDataReceived += (s, e) => { lock (output) output.AppendLine(e.Data); };
            // Reading starts before the wait below, which has no time limit and ends when the
            // ready line appears.
            standIn.BeginOutputReadLine();
            while (!Output.Contains("device stand-in on")) Thread.Sleep(50);
        }

        public string Output
        {
            // Returns a copy of everything captured so far; callers poll it.
            get { lock (output) return output.ToString(); }
        }

        private static Process Start(string file, string args)
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true };
            // Child processes start without LD_PRELOAD, whatever the test process has set.
            info.EnvironmentVariables.Remove("LD_PRELOAD");
            return Process.Start(info);
        }

        public void Dispose()
        {
            // The program's port is closed before its pty goes away.
            frmMain.COMPort.Close();
            foreach (Process p in new[] { standIn, socat }.Where(p => p != null))
            {
                // WaitForExit after Kill lets each process end before the links are deleted.
                if (!p.HasExited) p.Kill();
                p.WaitForExit();
            }
            File.Delete(Port);
            File.Delete(End);
        }
    }

    /// <summary>
    /// The main window, shown, with a timer that answers modal windows the way a user would:
    /// message boxes (their texts kept in Messages), file dialogs (FileName, or Cancel when null)
    /// and the program's own dialogs (handed to OnDialog, then closed).
    /// </summary>
    public sealed class Ui : IDisposable
    {
        public readonly frmMain Main;
        public readonly List<string> Messages = new List<string>();
        public string FileName;
        public FileDialog FileDialog;
        /// <summary>
        /// Does nothing by default, so dialogs a test does not expect are just closed.
        /// </summary>
        public Action<Form> OnDialog = f => { };
        private readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
        /// <summary>
        /// Forms already handed on, so a dialog still visible on the next tick is not handled
        /// twice.
        /// </summary>
        private readonly HashSet<Form> seen = new HashSet<Form>();

        public Ui()
        {
            // Static state survives between tests in one process, so tables, address and module
            // number are set back before the window is built.
            ResetTables();
            frmMain.Current_Modbus_Address = 1;
            frmMain.ModuleName = 0;
            Main = new frmMain();
            Main.Show();
            // Lets the new window handle its pending show and layout messages before tests read
            // its controls.
            Application.DoEvents();
            // A WinForms timer ticks on the UI thread, also inside a modal dialog's message loop,
            // which is how Answer runs while ShowDialog or MessageBox.Show holds the test.
            timer.Interval = 100;
            timer.Tick += Answer;
            timer.Start();
        }

        private void Answer(object sender, EventArgs e)
        {
            // Forms that were hidden or closed leave the set, so a dialog object shown again can
            // be answered again.
            seen.RemoveWhere(f => !f.Visible);
            // Iterates over a copy because answering a window closes it and changes OpenForms.
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || seen.Contains(f)) continue;
                string type = f.GetType().FullName;
                if (type.EndsWith("MessageBoxForm"))
                {
                    seen.Add(f);
                    // The text is read from the message box's private field before OK closes it.
                    Messages.Add((string)Field(f, "msgbox_text"));
                    f.DialogResult = DialogResult.OK;
                }
                else if (type.EndsWith("DialogForm"))
                {
                    // File dialogs are not added to seen and are answered on each tick until they
                    // close; a null FileName cancels them.
                    FileDialog dialog = FileDialog ?? Get<FileDialog>("ofdOpenPrj");
                    ((ComboBox)Field(dialog, "fileNameComboBox")).Text = FileName;
                    ((Button)Field(dialog, FileName == null ? "cancelButton" : "openSaveButton")).PerformClick();
                }
                else if (f != Main)
                {
                    seen.Add(f);
                    // BeginInvoke lets this tick return first, so OnDialog and Close run later on
                    // the dialog's own message loop.
                    f.BeginInvoke((MethodInvoker)(() => { OnDialog(f); f.Close(); }));
                }
            }
        }

        /// <summary>Puts clsPartsInfo's static tables back as a new start of the program has them.</summary>
        public static void ResetTables()
        {
            typeof(clsPartsInfo).TypeInitializer.Invoke(null, null);
            new clsPartsInfo();
        }

        public static object Field(object o, string name)
        {
            // Walks up the base types because GetField with Instance does not return private
            // fields declared in a base class.
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                FieldInfo fi = t.GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
                if (fi != null) return fi.GetValue(o);
            }
            throw new MissingFieldException(name);
        }

        public static void Click(Form f, string button)
        {
            // Calls the protected Control.OnClick through reflection, so the button's Click
            // handlers run without a click on screen.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field(f, button), new object[] { EventArgs.Empty });
        }

        public object Call(string name, params object[] args)
        {
            MethodInfo m = typeof(frmMain).GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
            // With no args, the method is called as an event handler with a null sender and
            // EventArgs.Empty.
            return m.Invoke(Main, args.Length == 0 ? new object[] { null, EventArgs.Empty } : args);
        }

        public T Get<T>(string name)
        {
            return (T)Field(Main, name);
        }

        public void Connect()
        {
            // The list is filled first, because SelectedItem can only pick an item that is already
            // present.
            Call("PortSort", Get<ToolStripComboBox>("tsp_cobCOM"));
            Get<ToolStripComboBox>("tsp_cobCOM").SelectedItem = Device.Port;
            Call("tspConnect_Click");
        }

        public void Dispose()
        {
            // The timer stops first so Answer cannot tick against a disposed window.
            timer.Stop();
            Main.Dispose();
        }
    }
}
