/*
 * Drives firmware updates through the main form against radio.py processes. It covers opening and
 * closing the port, choosing a file, and the checks Start makes. It also runs complete panel and
 * modem updates, compared byte by byte with what the script wrote to radio.out, as well as
 * stopping mid-update and the overtime message when the script answers nothing. Every case uses a
 * fresh Ui and checks the form's controls and its message box texts.
 */
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DianTai.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// Message shown when an update gets no answers; SilenceEndsInOvertime expects it within 2
        /// to 6 s of Start.
        /// </summary>
        const string Overtime = "Update firmware overtime,try it again please！";

        [Fact]
        public void OpenAndCloseThePort()
        {
            using (Ui ui = new Ui())
            {
                ui.Show();
                ui.Open(ui.Radio());
                Assert.Equal("Serial Port：Opened ", ui.Get<Label>("labelSerialStatus").Text);
                Assert.False(ui.Get<Button>("buttonTurnOn").Enabled);
                Assert.True(ui.Get<Button>("buttonOff").Enabled);

                ui.Click("buttonOff");
                Assert.Equal("Serial Port：Closed ", ui.Get<Label>("labelSerialStatus").Text);
                Assert.False(ui.Get<SerialPort>("serialPortx").IsOpen);
                Assert.True(ui.Get<Button>("buttonTurnOn").Enabled);
                Assert.False(ui.Get<Button>("buttonOff").Enabled);

                // A path in the temp folder that no process created, so opening it fails with a
                // message and the buttons stay as for a closed port.
                ui.Open(Path.Combine(ui.Dir, "nothing"));
                Assert.StartsWith("Open Serial Port fail！", ui.Messages.Last());
                Assert.False(ui.Get<SerialPort>("serialPortx").IsOpen);
                Assert.True(ui.Get<Button>("buttonTurnOn").Enabled);
            }
        }

        [Fact]
        public void SelectFileShowsItsSizeAndPath()
        {
            using (Ui ui = new Ui())
            {
                ui.Show();
                // Browse before any firmware kind is chosen only shows a prompt and leaves Start
                // disabled.
                ui.Click("buttonBrowse");
                Assert.Equal("Select firmware please！", ui.Messages.Last());
                Assert.False(ui.Get<Button>("buttonUpdateStart").Enabled);

                ui.Firmware("panel.upg", 768);
                ui.Select("radioButtonCTRL", Path.Combine(ui.Dir, "panel.upg"));
                Assert.Equal("768", ui.Get<TextBox>("textBoxDWNBinFileSize").Text);
                Assert.Equal(Path.Combine(ui.Dir, "panel.upg"), ui.Get<TextBox>("textBoxBrowse").Text);
                Assert.True(ui.Get<Button>("buttonUpdateStart").Enabled);
            }
        }

        [Fact]
        public void PanelUpdateWritesTheFileIntoTheRadio()
        {
            // The last packet runs past the end of the file and is filled with 0xFF.
            Update("radioButtonCTRL", "panel.upg", 700, 768);
        }

        [Fact]
        public void ModemUpdatePadsTheLastPageWithFF()
        {
            // Same flow with --modem passed to the script; the expected output is the 1000 file
            // bytes plus 24 bytes of 0xFF.
            Update("radioButtonINSIDE", "modem.dwn", 1000, 1024, "--modem");
        }

        void Update(string kind, string name, int size, int padded, params string[] flags)
        {
            using (Ui ui = new Ui())
            {
                ui.Show();
                // Expected radio.out content is the file followed by padded - size bytes of 0xFF,
                // e.g. 700 + 68 = 768 for the panel case.
                byte[] expected = ui.Firmware(name, size).Concat(Enumerable.Repeat((byte)0xFF, padded - size)).ToArray();
                ui.Open(ui.Radio(flags));
                ui.Select(kind, Path.Combine(ui.Dir, name));
                ui.Click("buttonUpdateStart");
                // Start first asks for confirmation; Reply stays OK, so the update goes ahead and
                // runs on while WaitFor pumps messages.
                Assert.Equal("Is serial Parameter OK？", ui.Messages.Last());

                ui.WaitFor(() => ui.Messages.Last() == "Update firmware Successfully！");
                // Polled until it matches, because the file may be missing or incomplete when the
                // success message appears.
                ui.WaitFor(() => File.Exists(ui.Received) && File.ReadAllBytes(ui.Received).SequenceEqual(expected));
                Assert.True(ui.Get<Button>("buttonUpdateStart").Enabled);
            }
        }

        [Fact]
        public void StartChecksKindPortAndParameters()
        {
            using (Ui ui = new Ui())
            {
                ui.Show();
                ui.Firmware("panel.upg", 256);
                ui.Select("radioButtonCTRL", Path.Combine(ui.Dir, "panel.upg"));
                // The file was picked as panel and then the modem kind is chosen, so Start refuses
                // the mismatch before it looks at the port.
                ui.Get<RadioButton>("radioButtonINSIDE").PerformClick();
                ui.Click("buttonUpdateStart");
                Assert.Equal("Updating object isn't matches with firmware！", ui.Messages.Last());

                ui.Get<RadioButton>("radioButtonCTRL").PerformClick();
                ui.Click("buttonUpdateStart");
                Assert.Equal("Open serial port please！", ui.Messages.Last());

                ui.Open(ui.Radio("--silent"));
                // Cancelling the confirmation closes the port and leaves the form as if no update
                // had started.
                ui.Reply = DialogResult.Cancel;
                ui.Click("buttonUpdateStart");
                Assert.Equal("Is serial Parameter OK？", ui.Messages.Last());
                Assert.False(ui.Get<SerialPort>("serialPortx").IsOpen);
                Assert.True(ui.Get<Button>("buttonTurnOn").Enabled);
                Assert.False(ui.Get<Button>("buttonOff").Enabled);
                Assert.False(ui.Get<Button>("buttonUpdateStop").Enabled);
            }
        }

        [Fact]
        public void StopEndsTheUpdate()
        {
            using (Ui ui = Started())
            {
                Assert.True(ui.Get<Button>("buttonUpdateStop").Enabled);
                Assert.False(ui.Get<RadioButton>("radioButtonCTRL").Enabled);
                // Half a second lets the update get under way before Stop.
                ui.Pump(500);
                ui.Click("buttonUpdateStop");
                AssertSetBack(ui);
                // Workers still running would report the overtime after about 2.9 s.
                ui.Pump(4000);
                Assert.DoesNotContain(Overtime, ui.Messages);
            }

            // A modem update against a radio that never sends "into boot": after Stop, a panel
            // update gets every answer.
            using (Ui ui = new Ui())
            {
                ui.Show();
                ui.Firmware("modem.dwn", 512);
                ui.Firmware("panel.upg", 256);
                ui.Open(ui.Radio());
                ui.Select("radioButtonINSIDE", Path.Combine(ui.Dir, "modem.dwn"));
                ui.Click("buttonUpdateStart");
                ui.Pump(500);
                ui.Click("buttonUpdateStop");
                // Choosing a new file and starting again on the same open port must still work
                // after Stop, which the success message proves.
                ui.Select("radioButtonCTRL", Path.Combine(ui.Dir, "panel.upg"));
                ui.Click("buttonUpdateStart");
                ui.WaitFor(() => ui.Messages.Last() == "Update firmware Successfully！");
            }
        }

        [Fact]
        public void SilenceEndsInOvertime()
        {
            using (Ui ui = Started())
            {
                Stopwatch watch = Stopwatch.StartNew();
                ui.WaitFor(() => ui.Messages.Contains(Overtime));
                // Loose bounds absorb timing jitter, while an immediate or missing overtime still
                // fails.
                Assert.InRange(watch.Elapsed.TotalSeconds, 2, 6);
                // Start may be re-enabled a moment after the overtime message, so it is waited for
                // before the full check.
                ui.WaitFor(() => ui.Get<Button>("buttonUpdateStart").Enabled);
                AssertSetBack(ui);
            }
        }

        /// <summary>
        /// A panel update started against a radio that answers nothing.
        /// </summary>
        static Ui Started()
        {
            // Callers own the returned Ui and dispose it with using.
            Ui ui = new Ui();
            ui.Show();
            ui.Firmware("panel.upg", 512);
            ui.Open(ui.Radio("--silent"));
            ui.Select("radioButtonCTRL", Path.Combine(ui.Dir, "panel.upg"));
            ui.Click("buttonUpdateStart");
            return ui;
        }

        static void AssertSetBack(Ui ui)
        {
            // Pumps briefly so the form's reset after Stop or overtime is processed before the
            // controls are read; these are the idle-state expectations.
            ui.Pump(200);
            Assert.True(ui.Get<Button>("buttonUpdateStart").Enabled);
            Assert.False(ui.Get<Button>("buttonUpdateStop").Enabled);
            Assert.True(ui.Get<Button>("buttonBrowse").Enabled);
            Assert.False(ui.Get<Label>("labelTips").Visible);
            Assert.Equal(0, ui.Get<ProgressBar>("progressBar1").Value);
            Assert.True(ui.Get<RadioButton>("radioButtonCTRL").Enabled);
            Assert.True(ui.Get<RadioButton>("radioButtonINSIDE").Enabled);
        }
    }
}
