/*
 * Checks startup: the entry point, invoked by reflection, must show the main window titled with
 * the version text and fill its port list from SerialPort.GetPortNames. The Version menu item must
 * open the about dialog, which OK then hides.
 */
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace DianTai.Tests
{
    public class StartTests
    {
        const string Title = "valdeRel Update Tool-V001.00.00";

        [Fact]
        public void MainShowsTheWindowWithThePortsListed()
        {
            using (Ui ui = new Ui())
            {
                string title = null;
                object[] ports = null;
                int selected = -1;
                // Main blocks inside Application.Run, so the checks happen in the Ui timer
                // callback once the window is visible; closing it ends Run and lets Invoke return.
                ui.OnDialog = window =>
                {
                    ui.Form = (DianTai)window;
                    ComboBox port = ui.Get<ComboBox>("comboBoxSerialPort");
                    title = window.Text;
                    ports = port.Items.Cast<object>().ToArray();
                    selected = port.SelectedIndex;
                    window.Close();
                };
                typeof(DianTai).Assembly.EntryPoint.Invoke(null, null);
                // Cleared so Dispose does not try to close the already closed main window.
                ui.Form = null;

                Assert.Equal(Title, title);
                string[] names = SerialPort.GetPortNames();
                Assert.Equal(names, ports);
                // With no ports the form reports a message instead of selecting an entry;
                // otherwise the first port is selected.
                if (names.Length == 0)
                {
                    Assert.Equal(new[] { "No Available Serial Port！" }, ui.Messages);
                }
                else
                {
                    Assert.Equal(0, selected);
                }
            }
        }

        [Fact]
        public void VersionShowsTheAboutBox()
        {
            using (Ui ui = new Ui())
            {
                ui.Show();
                Form about = null;
                ui.OnDialog = window =>
                {
                    about = window;
                    window.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick();
                };
                ui.Get<ToolStripMenuItem>("VersionToolStripMenuItem").PerformClick();

                Assert.IsType<AboutInfo>(about);
                Assert.Contains(about.Controls.Cast<Control>(), c => c.Text == Title);
                Assert.False(about.Visible);
            }
        }
    }
}
