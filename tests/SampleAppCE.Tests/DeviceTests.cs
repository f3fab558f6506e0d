/*
 * Each test connects a simulated sensor, builds one instrument page on it with Simulator.Page, and
 * reads or drives that page through controls found by name. Expected values come from
 * SimulatedInstrument or are fixed. Status reads the page's status bar. Row finds a list view row
 * by its first column and returns its second. The display tests also use the simulated
 * instrument's own window, found among the open forms. They press that window's buttons by calling
 * Control's protected mouse handlers on its thread and watch the page's status.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brimeto.Ssi.Samples.SampleAppCE;
using Brimeto.Ssi.Simulator;
using Xunit;

namespace SampleAppCE.Tests
{
    /// <summary>The pages of the instrument itself: sensor, power, service information and display.</summary>
    public class DeviceTests
    {
        private static string Status(Control page) => Simulator.Find<StatusBar>(page, "_statusBar").Text;

        /// <summary>
        /// Single throws if no row or more than one row has that name, so a missing or duplicated
        /// row fails the test. SubItems[1] is the value column.
        /// </summary>
        private static string Row(Control page, string name) =>
            Simulator.Find<ListView>(page, "listView").Items.Cast<ListViewItem>().Single(i => i.Text == name).SubItems[1].Text;

        [Fact]
        public void Sensor_ShowsNameAndSerialNumber()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Sensor, sensor))
            {
                Assert.Equal(SimulatedInstrument.Name, Row(page, "Name"));
                Assert.Equal(SimulatedInstrument.SerialNumber, Row(page, "Serial number"));
            }
        }

        [Fact]
        public void Power_ShowsCurrentSourceAndSelectedBattery()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Power, sensor))
            {
                // The current source is the first battery, shown together with its state.
                Assert.Equal("Battery: Battery 1, Ok", Simulator.Find<TextBox>(page, "textBoxCurrent").Text);
                var batteries = Simulator.Find<ListBox>(page, "listBoxBatteries");
                Assert.Equal(2, batteries.Items.Count);

                // Selecting the second battery must refresh the level and charging boxes with that
                // battery's values.
                batteries.SelectedIndex = 1;
                Assert.Equal("90 %", Simulator.Find<TextBox>(page, "textBoxLevel").Text);
                Assert.Equal("NotCharging", Simulator.Find<TextBox>(page, "textBoxCharging").Text);
            }
        }

        [Fact]
        public void ServiceInfo_ListsNamesAndValues()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.ServiceInfo, sensor))
            {
                Assert.Equal(SimulatedInstrument.SerialNumber, Row(page, "Serial number"));
                // Parsed with the invariant culture so '.' is the decimal separator on any
                // machine. The value is checked as at least 1523.25 rather than for an exact
                // value.
                Assert.True(double.Parse(Row(page, "Operating hours"), System.Globalization.CultureInfo.InvariantCulture) >= 1523.25);
            }
        }

        [Fact]
        public void Display_DrawsClearsAndKeepsIllumination()
        {
            using (var sensor = Simulator.ConnectedSensor())
            {
                using (var page = Simulator.Page(InterfaceConfiguration.Display, sensor))
                {
                    // The screen is found before drawing, so the image checks below watch this
                    // same PictureBox.
                    var screen = Simulator.Find<PictureBox>(DisplayWindow(), "pictureBoxScreen");
                    Simulator.Click(page, "buttonAdd");
                    // Each press of buttonAdd adds one item to the list of things to draw.
                    Assert.Single(Simulator.Find<ListBox>(page, "listBox1").Items);
                    Simulator.Click(page, "buttonDraw");
                    Assert.StartsWith("Updating display ok", Status(page));
                    // The status is set before the simulated screen shows the image, hence the
                    // wait.
                    Simulator.WaitUntil(() => screen.Image != null);

                    Simulator.Click(page, "buttonClear");
                    Assert.StartsWith("Clear display ok", Status(page));
                    Simulator.WaitUntil(() => screen.Image == null);

                    // Illumination starts off, and one click on the check box turns it on.
                    Assert.False(Simulator.Find<CheckBox>(page, "checkBoxIlluminated").Checked);
                    Simulator.Click(page, "checkBoxIlluminated");
                    Assert.StartsWith("Changing Illumination ok", Status(page));
                }
                // A new page on the same sensor reads illumination from the instrument, so it must
                // show the setting the first page made.
                using (var page = Simulator.Page(InterfaceConfiguration.Display, sensor))
                {
                    Assert.True(Simulator.Find<CheckBox>(page, "checkBoxIlluminated").Checked);
                }
            }
        }

        [Fact]
        public void Display_InstrumentButtonReachesThePage()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Display, sensor))
            {
                var window = DisplayWindow();
                var enter = Simulator.Find<Button>(window, "buttonEnter");
                // Press, hold and release. While the button is held, the page reports it down and
                // then long pressed, and after the release it reports it up.
                Mouse(window, enter, "OnMouseDown");
                Simulator.WaitUntil(() => Status(page) == "Button Enter down");
                Simulator.WaitUntil(() => Status(page) == "Button Enter long pressed");
                Mouse(window, enter, "OnMouseUp");
                Simulator.WaitUntil(() => Status(page) == "Button Enter up");
            }
        }

        /// <summary>The window the simulated instrument shows its display and buttons in.</summary>
        private static Form DisplayWindow()
        {
            Form window = null;
            // Of several windows with that name, the latest opened one that is not disposed is
            // used.
            Simulator.WaitUntil(() => (window = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Name == "SimulatedDisplayWindow" && !f.IsDisposed)) != null);
            return window;
        }

        /// <summary>Presses or releases a button of the simulated instrument, on its window's thread.</summary>
        private static void Mouse(Form window, Button button, string method)
        {
            // Left button, one click, at point (5, 5) inside the button, with no wheel movement.
            var args = new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0);
            // OnMouseDown and OnMouseUp are protected members of Control, so they are found by
            // reflection and invoked on the window's thread through Invoke.
            window.Invoke(new Action(() => typeof(Control).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(button, new object[] { args })));
        }
    }
}
