/*
 * Shows the real main form, reaches its private fields by reflection, starts radio.py processes as
 * serial peers and answers windows from a WinForms timer. A modal dialog runs its own message loop
 * on the test thread, so the timer still ticks while a PerformClick is blocked; Answer then fills
 * in or closes the dialog and the click returns. The assembly attribute runs tests one at a time,
 * since they share Application.OpenForms.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DianTai.Tests
{
    /// <summary>
    /// Drives the real form as a user does, against the radio stand-in in stubs/. A timer on the
    /// test's thread answers each window that opens: a message box with Reply, keeping its text in
    /// Messages, and any other window through OnDialog, once each time it opens.
    /// </summary>
    sealed class Ui : IDisposable
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        public readonly List<string> Messages = new List<string>();
        public DialogResult Reply = DialogResult.OK;
        public Action<Form> OnDialog;
        public DianTai Form;
        /// <summary>
        /// Each Ui gets a fresh temporary folder for ports, firmware files and received output;
        /// Dispose deletes it with its contents.
        /// </summary>
        public readonly string Dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        public string Received { get { return Path.Combine(Dir, "radio.out"); } }

        /// <summary>
        /// A WinForms timer ticks on the thread that created it, so Answer works on forms from the
        /// UI thread every 50 ms.
        /// </summary>
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        readonly HashSet<Form> answered = new HashSet<Form>();
        readonly List<Process> radios = new List<Process>();

        public Ui()
        {
            timer.Tick += Answer;
            timer.Start();
        }

        public void Show()
        {
            Form = new DianTai();
            Form.Show();
        }

        void Answer(object sender, EventArgs e)
        {
            Form[] open;
            try
            {
                open = Application.OpenForms.Cast<Form>().ToArray();
            }
            catch (InvalidOperationException)
            {
                return; // a worker thread opened or closed a window meanwhile
            }
            answered.RemoveWhere(w => !w.Visible); // the file dialog's window comes back
            // The main form is skipped, and Add returns false for windows already answered, so
            // each opening gets one answer.
            foreach (Form window in open.Where(w => w != Form && w.Visible && answered.Add(w)))
            {
                // A message box is recognised by its private msgbox_text field; any other window
                // goes to OnDialog, which must be set by then.
                FieldInfo text = window.GetType().GetField("msgbox_text", Hidden);
                if (text == null)
                {
                    OnDialog(window);
                    continue;
                }
                Messages.Add((string)text.GetValue(window));
                // Setting DialogResult closes the modal window with Reply as its result.
                window.DialogResult = Reply;
            }
        }

        public T Get<T>(string name)
        {
            // An unknown field name gives a null FieldInfo, so GetValue throws.
            return (T)typeof(DianTai).GetField(name, Hidden).GetValue(Form);
        }

        public void Click(string button)
        {
            Get<Button>(button).PerformClick();
        }

        public void Pump(int milliseconds)
        {
            // The condition never becomes true and mustHappen is false, so this just pumps
            // messages for the given time, e.g. Pump(500) for 0.5 s.
            WaitFor(() => false, milliseconds / 1000.0, false);
        }

        /// <summary>
        /// Pumps messages every 20 ms so timer ticks and form events run; past the limit it fails
        /// the test unless mustHappen is false.
        /// </summary>
        public void WaitFor(Func<bool> done, double seconds = 20, bool mustHappen = true)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                {
                    Assert.False(mustHappen, "timed out; messages: " + string.Join(" | ", Messages));
                    return;
                }
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Starts stubs/radio.py on a new port path in Dir and returns that path.
        /// </summary>
        public string Radio(params string[] flags)
        {
            string stubs = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test output folder until a directory holding stubs/radio.py is
            // found.
            while (!File.Exists(Path.Combine(stubs, "stubs", "radio.py")))
            {
                stubs = Path.GetDirectoryName(stubs.TrimEnd('/'));
            }
            string port = Path.Combine(Dir, "port" + radios.Count);
            ProcessStartInfo start = new ProcessStartInfo("python3", string.Format("\"{0}\" --port \"{1}\" --out \"{2}\" {3}",
                Path.Combine(stubs, "stubs", "radio.py"), port, Received, string.Join(" ", flags)));
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process radio = Process.Start(start);
            radios.Add(radio);
            // Blocks until the script prints ready, so the port exists before the form opens it.
            Assert.Equal("ready", radio.StandardOutput.ReadLine());
            return port;
        }

        public void Open(string port)
        {
            Get<ComboBox>("comboBoxSerialPort").Text = port;
            Click("buttonTurnOn");
        }

        /// <summary>
        /// Chooses the firmware kind, then picks the file in the file dialog that Select File opens.
        /// </summary>
        public void Select(string kind, string path)
        {
            Get<RadioButton>(kind).PerformClick();
            OpenFileDialog dialog = Get<OpenFileDialog>("OpenDWNFile");
            // The file dialog blocks inside the Browse click; the timer then calls this to type
            // the path into the dialog's private file-name box and press its open button.
            OnDialog = window =>
            {
                ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", Hidden).GetValue(dialog)).Text = path;
                ((Button)typeof(FileDialog).GetField("openSaveButton", Hidden).GetValue(dialog)).PerformClick();
            };
            Click("buttonBrowse");
        }

        public byte[] Firmware(string name, int size)
        {
            // Each byte comes from its index: index 300 gives 300*7 + 300/256 = 2101, truncated to
            // 53.
            byte[] bytes = Enumerable.Range(0, size).Select(i => (byte)(i * 7 + i / 256)).ToArray();
            File.WriteAllBytes(Path.Combine(Dir, name), bytes);
            return bytes;
        }

        public void Dispose()
        {
            // The timer stops first so nothing answers windows while the form closes; radios are
            // killed before their output folder is deleted.
            timer.Dispose();
            if (Form != null)
            {
                Form.Close();
            }
            foreach (Process radio in radios)
            {
                radio.Kill();
                radio.WaitForExit();
            }
            Directory.Delete(Dir, true);
        }
    }
}
