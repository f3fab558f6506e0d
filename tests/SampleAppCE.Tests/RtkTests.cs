/*
 * Tests for the positioning, RTK survey and RTX quick start pages on a simulated sensor. The
 * position arrives asynchronously, so each test first waits with WaitUntil for its text boxes to
 * fill before comparing formatted values. The survey test builds one page, changes several panels
 * and starts and stops a survey. It disposes that page and builds a second one on the same
 * connected sensor, and the second page must show the settings chosen on the first. The quick
 * start tests follow the initialization states from NotInitialized through ReferencePositionSet to
 * Initialized, and check that an out-of-range latitude is refused.
 */
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Samples.SampleAppCE;
using Xunit;

namespace SampleAppCE.Tests
{
    /// <summary>The positioning, RTK survey and RTX quick start pages on the simulated instrument.</summary>
    public class RtkTests
    {
        /// <summary>
        /// This reads the first control named "_statusBar" anywhere in the page's tree.
        /// </summary>
        private static string Status(Control page) => Simulator.Find<StatusBar>(page, "_statusBar").Text;

        [Fact]
        public void PositioningShowsTheReportedPosition()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Positioning, sensor))
            {
                var height = Simulator.Find<TextBox>(page, "_textBoxHeight");
                // The position is reported asynchronously, so the test waits until the height is
                // filled before it reads the other boxes.
                Simulator.WaitUntil(() => height.Text != string.Empty);
                Assert.Equal("47.3769°", Simulator.Find<TextBox>(page, "_textBoxLatitude").Text);
                Assert.Equal("8.5417°", Simulator.Find<TextBox>(page, "_textBoxLongitude").Text);
                // Latitude and longitude use four decimals with "°", and height uses three
                // decimals with " m".
                Assert.Equal("408.000 m", height.Text);
            }
        }

        [Fact]
        public void RtkSurveyStartsWithThePanelsSettingsAndShowsThemWhenReopened()
        {
            using (var sensor = Simulator.ConnectedSensor())
            {
                // This page is disposed at the end of its block, before the second page is built
                // on the same still-connected sensor.
                using (var page = Simulator.Page(InterfaceConfiguration.RtkSurvey, sensor))
                {
                    // RTX panel: the plates around the current position.
                    Simulator.Find<ComboBox>(page, "_comboBoxCorrectionDataSourceType").SelectedItem = CorrectionDataSourceType.RtxViaSatellite;
                    var latitude = Simulator.Find<TextBox>(page, "txtLat");
                    // Choosing the RTX source fills the latitude from the current position, but
                    // not at once.
                    Simulator.WaitUntil(() => latitude.Text != string.Empty);
                    // A latitude of 2 rad lies beyond 90°; the next lookup is asked with that error in the plate box.
                    var position = latitude.Text;
                    latitude.Text = "2";
                    Simulator.Click(page, "btnGetTectonicPlates");
                    // The failed lookup shows up as text prefixed "GetTectonicPlate:" in the plate
                    // box instead of as list rows.
                    Simulator.WaitUntil(() => Simulator.Find<TextBox>(page, "txtPlate").Text.StartsWith("GetTectonicPlate:"));
                    // The real position is put back, so the second lookup succeeds after the
                    // failed one.
                    latitude.Text = position;
                    Simulator.Click(page, "btnGetTectonicPlates");
                    var plates = Simulator.Find<ListView>(page, "listViewTectonicPlates");
                    // The lookup fills the list asynchronously, so the test waits for at least two
                    // rows before indexing them.
                    Simulator.WaitUntil(() => plates.Items.Count >= 2);
                    Assert.Equal("Eurasian", plates.Items[0].Text);
                    // The second column of the first row reads "True".
                    Assert.Equal("True", plates.Items[0].SubItems[1].Text);
                    Assert.Equal("African", plates.Items[1].Text);

                    // GSM panel with its template, and an external radio.
                    Simulator.Find<ComboBox>(page, "_comboBoxCorrectionDataSourceType").SelectedItem = CorrectionDataSourceType.GSM;
                    // Loading the template fills the init command and dial number, which the test
                    // never types.
                    Simulator.Click(page, "btnLoadTmplt");
                    Simulator.Find<ComboBox>(page, "_comboBoxLinkParameterType").SelectedItem = LinkParameterType.ExternalRadio;
                    Simulator.Find<NumericUpDown>(page, "numericPort").Value = 3;
                    Simulator.Find<ComboBox>(page, "cmbBaudRate").SelectedItem = 9600;
                    Simulator.Click(page, "_buttonStart");
                    // The survey must start and stop with the panel's settings before the page is
                    // closed.
                    Simulator.WaitUntil(() => Status(page).StartsWith("Start survey ok"));
                    Simulator.Click(page, "_buttonStop");
                    Simulator.WaitUntil(() => Status(page).StartsWith("Stop survey ok"));
                }

                using (var page = Simulator.Page(InterfaceConfiguration.RtkSurvey, sensor))
                {
                    // These values come from the template and the link settings chosen on the
                    // first page, now disposed.
                    Assert.Equal("ATZ", Simulator.Find<TextBox>(page, "txtInitCmd").Text);
                    Assert.Equal("0555010000", Simulator.Find<TextBox>(page, "txtDialNum").Text);
                    Assert.Equal(3, Simulator.Find<NumericUpDown>(page, "numericPort").Value);
                    // The baud rate is compared as the boxed int 9600 that was selected, not as
                    // text.
                    Assert.Equal(9600, Simulator.Find<ComboBox>(page, "cmbBaudRate").SelectedItem);
                }
            }
        }

        [Fact]
        public void RtxQuickStartInitializesFromTheCurrentPositionAndCompletes()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.RtxQuickStart, sensor))
            {
                var state = Simulator.Find<TextBox>(page, "txtInitializationState");
                var latitude = Simulator.Find<TextBox>(page, "txtLat");
                Assert.Equal("NotInitialized", state.Text);
                // Each poll clicks btnCurrent again, so the request is repeated until a position
                // fills the latitude box or 5000 ms pass.
                Simulator.WaitUntil(() =>
                {
                    Simulator.Click(page, "btnCurrent");
                    return latitude.Text != string.Empty;
                });
                Assert.Equal("47.3769°", latitude.Text);
                Simulator.Click(page, "btnInitialize");
                // After Initialize, the state text is the first thing to change.
                Simulator.WaitUntil(() => state.Text == "ReferencePositionSet");
                // The state changes before the call's own callback reports it.
                Simulator.WaitUntil(() => Status(page).StartsWith("Initialize RTX position ok"));
                Simulator.Click(page, "btnComplete");
                // Complete moves the state on to Initialized, and its own status message follows.
                Simulator.WaitUntil(() => state.Text == "Initialized");
                Simulator.WaitUntil(() => Status(page).StartsWith("Complete RTX initialization ok"));
            }
        }

        [Fact]
        public void RtxQuickStartRefusesALatitudeOutsideNinetyDegrees()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.RtxQuickStart, sensor))
            {
                // 95 lies outside ±90, so initialization must be refused even though longitude and
                // height are valid.
                Simulator.Find<TextBox>(page, "txtLat").Text = "95";
                Simulator.Find<TextBox>(page, "txtLong").Text = "8";
                Simulator.Find<TextBox>(page, "txtHeight").Text = "400";
                Simulator.Click(page, "btnInitialize");
                Simulator.WaitUntil(() => Status(page).StartsWith("Initialize RTX position failed"));
                Assert.Contains("±90°", Status(page));
                // A refused reference position leaves the state at NotInitialized.
                Assert.Equal("NotInitialized", Simulator.Find<TextBox>(page, "txtInitializationState").Text);
            }
        }
    }
}
