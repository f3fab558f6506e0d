/*
 * Exercises the GNSS pages on a simulated sensor: NMEA output, the satellite list and plot,
 * antenna, electronic bubble, tilt and radio configuration. Most operations report their outcome
 * in the page's status bar. WaitForStatus waits for either outcome and returns the text, and the
 * test then waits again, because some controls fill only after the status changes. Set followed by
 * Get checks that values round-trip through the instrument. ChecksumValid recomputes an NMEA
 * sentence's checksum so that output sentences can be checked.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.NMEAOutput;
using Brimeto.Ssi.Samples.SampleAppCE;
using Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces;
using Xunit;

namespace SampleAppCE.Tests
{
    public class GnssTests
    {
        private static string Status(Control page) => Simulator.Find<StatusBar>(page, "_statusBar").Text;

        /// <summary>Waits until the page's status tells that its operation ended, and returns it.</summary>
        private static string WaitForStatus(Control page)
        {
            // The wait ends on success or on failure, so a failure shows up in the caller's
            // assertion rather than as a timeout.
            Simulator.WaitUntil(() => Status(page).Contains(" ok ") || Status(page).Contains("failed"));
            return Status(page);
        }

        private static bool ChecksumValid(string sentence)
        {
            // Without a '*', star is -1, so Substring(1, -2) throws and the test fails.
            int star = sentence.IndexOf('*');
            // XOR of every character between '$' and '*'. For "$AB*03", 'A' (0x41) ^ 'B' (0x42)
            // gives 0x03.
            int sum = sentence.Substring(1, star - 1).Aggregate(0, (s, c) => s ^ c);
            // "X2" gives two uppercase hex digits with a leading zero, so the 0x03 from "$AB*03"
            // becomes "03" and the sentence matches.
            return sentence[0] == '$' && sentence.Substring(star + 1) == sum.ToString("X2");
        }

        [Fact]
        public void NmeaOutputSendsSentencesWithValidChecksumsUntilTurnedOff()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.NmeaOutputBeta, sensor))
            {
                var output = Simulator.Find<TextBox>(page, "textBoxNmeaOutput");
                // Sentences are sent at a one-second rate.
                Simulator.Find<ComboBox>(page, "comboBoxOutputRate").SelectedItem = OutputRate.Sec1;
                Simulator.Click(page, "buttonStartNmeaOutput");
                Assert.Contains("Start Nmea Output ok", WaitForStatus(page));
                Simulator.WaitUntil(() => output.Text.Contains("$GPGGA"));

                // The text is split into CRLF-terminated lines and the first non-empty one is
                // checked, which must be a GGA sentence.
                var sentence = output.Text.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries).First();
                Assert.StartsWith("$GPGGA,", sentence);
                // The simulated position, as the sentence writes it in its latitude and longitude
                // fields.
                Assert.Contains(",4722.6140000,N,00832.5020000,E,", sentence);
                Assert.True(ChecksumValid(sentence), sentence);

                // Choosing Off and pressing the same Start button turns the output off.
                Simulator.Find<ComboBox>(page, "comboBoxOutputRate").SelectedItem = OutputRate.Off;
                Simulator.Click(page, "buttonStartNmeaOutput");
                Simulator.WaitUntil(() => Status(page).Contains("Start Nmea Output ok"));
                // The short pause lets sentences already queued arrive before the box is cleared.
                Thread.Sleep(100);
                output.Text = "";
                // 1.5 s is longer than the one-second rate, so an empty box after the wait shows
                // that output has stopped.
                Thread.Sleep(1500);
                Assert.Equal("", output.Text);
            }
        }

        [Fact]
        public void SatellitesAreListedWithAnglesAndPlotted()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Satellites, sensor))
            {
                var grid = Simulator.Find<DataGrid>(page, "_dataGridSatellites");
                Simulator.Click(page, "_buttonGet");
                Assert.Contains("Get satellites ok", WaitForStatus(page));
                // The grid gets its DataTable only after the status is set.
                Simulator.WaitUntil(() => grid.DataSource is DataTable);

                var table = (DataTable)grid.DataSource;
                Assert.Equal(8, table.Rows.Count);
                Assert.Equal("Gps", table.Rows[0]["SatelliteType"]);
                var azimuth = (CustomDataGridTextBoxColumn)grid.TableStyles[0].GridColumnStyles["Azimuth"];
                // The Azimuth column's format delegate must append a degree sign to the value.
                Assert.EndsWith("°", azimuth.FormatTextDelegate(azimuth, table.Rows[0]["Azimuth"]));

                // The plot is modal: a timer in its message loop checks what it got and closes it.
                SatellitePlotDialog plot = null;
                // Click returns only after the modal plot closes, so the timer is disposed once
                // the plot is gone.
                using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
                {
                    timer.Tick += (s, e) =>
                    {
                        plot = Application.OpenForms.OfType<SatellitePlotDialog>().FirstOrDefault();
                        plot?.Close();
                    };
                    timer.Start();
                    Simulator.Click(page, "_buttonPlot");
                }
                // The plot must have been given all eight satellites listed in the table.
                Assert.Equal(8, plot.LastSatellites.Count());
            }
        }

        [Fact]
        public void ExternalAntennaIsReadAsSet()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Antenna, sensor))
            {
                var id = Simulator.Find<NumericUpDown>(page, "numericUpDownID");
                var serialNumber = Simulator.Find<TextBox>(page, "textBoxSN");
                Simulator.Find<ComboBox>(page, "comboBoxAntennaTypes").SelectedItem = AntennaType.External;
                Simulator.Click(page, "buttonGet");
                Assert.Contains("ok", WaitForStatus(page));

                id.Value = 42;
                serialNumber.Text = "EXT-7";
                Simulator.Click(page, "buttonSet");
                Assert.Contains("ok", WaitForStatus(page));

                // The fields are cleared so that the next Get has to refill them from the
                // instrument.
                id.Value = 0;
                serialNumber.Text = "";
                Simulator.Click(page, "buttonGet");
                Assert.Contains("ok", WaitForStatus(page));
                Assert.Equal(42, id.Value);
                Assert.Equal("EXT-7", serialNumber.Text);

                // A Get of the internal antenna hides Set, which would send the internal one's values as the external's.
                var set = Simulator.Find<Button>(page, "buttonSet");
                // After a Get of the external antenna, Set is visible.
                Assert.True(set.Visible);
                Simulator.Find<ComboBox>(page, "comboBoxAntennaTypes").SelectedItem = AntennaType.Internal;
                Simulator.Click(page, "buttonGet");
                Assert.Contains("ok", WaitForStatus(page));
                Assert.False(set.Visible);
            }
        }

        [Fact]
        public void ElectronicBubbleShowsTiltAsItChanges()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.ElectronicBubble, sensor))
            {
                var x = Simulator.Find<TextBox>(page, "_textBoxX");
                // First waits for a reading in degrees, then for a different one, which shows that
                // updates keep arriving without any button press.
                Simulator.WaitUntil(() => x.Text.EndsWith("°"));
                var first = x.Text;
                Simulator.WaitUntil(() => x.Text != first);
                Assert.EndsWith("°", Simulator.Find<TextBox>(page, "_textBoxY").Text);
            }
        }

        [Fact]
        public void TiltShowsTheCurrentTilt()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Tilt, sensor))
            {
                Simulator.Click(page, "_buttonGet");
                Assert.Contains("Get tilt ok", WaitForStatus(page));
                // The Y box fills after the status, so the test waits on it and then checks X.
                Simulator.WaitUntil(() => Simulator.Find<TextBox>(page, "_textBoxY").Text.EndsWith("°"));
                Assert.EndsWith("°", Simulator.Find<TextBox>(page, "_textBoxX").Text);
            }
        }

        [Fact]
        public void RadioConfigurationReadsWhatWasSet()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.RadioConfig, sensor))
            {
                var channel = Simulator.Find<TextBox>(page, "_textBoxChannel");
                var networkId = Simulator.Find<TextBox>(page, "_textBoxNetworkId");
                channel.Text = "5";
                networkId.Text = "17";
                Simulator.Click(page, "_buttonSet");
                Assert.Contains("Set radio settings ok", WaitForStatus(page));

                // Both boxes are cleared so that the next Get has to refill them.
                channel.Text = networkId.Text = "";
                Simulator.Click(page, "_buttonGet");
                Assert.Contains("Get radio settings ok", WaitForStatus(page));
                // The test waits on the network ID, then checks the channel.
                Simulator.WaitUntil(() => networkId.Text == "17");
                Assert.Equal("5", channel.Text);
            }
        }

        [Fact]
        public void RadioConfigurationShowsATypingErrorInTheStatus()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.RadioConfig, sensor))
            {
                // "five" is not a number, so Set must fail.
                Simulator.Find<TextBox>(page, "_textBoxChannel").Text = "five";
                Simulator.Find<TextBox>(page, "_textBoxNetworkId").Text = "17";
                Simulator.Click(page, "_buttonSet");
                // No wait: the failure is already in the status when Click returns.
                Assert.StartsWith("Set radio settings failed", Status(page));
            }
        }
    }
}
