/*
 * Tests that check the settings pages round-trip their values through the simulated sensor. The
 * value pages set a value, clear the box and get it again, so the final text can only come from
 * the sensor. The switch pages flip a state and confirm it on a freshly opened page. One test
 * keeps two pages open on one sensor to show that switching the compensator off changes what the
 * corrections page lists.
 */
using System.Linq;
using System.Windows.Forms;
using Brimeto.Ssi.Samples.SampleAppCE;
using Xunit;

namespace SampleAppCE.Tests
{
    /// <summary>The settings pages: corrections, PPM, pressure, track light, reticle and compensator.</summary>
    public class SettingsTests
    {
        [Fact]
        public void CorrectionsListsTheErrorsAndDropsTheTrunnionAxisWithTheCompensatorOff()
        {
            // Both pages share one sensor, so a switch on the compensator page changes what the
            // corrections page reads.
            using (var sensor = Simulator.ConnectedSensor())
            using (var corrections = Simulator.Page(InterfaceConfiguration.Corrections, sensor))
            using (var compensator = Simulator.Page(InterfaceConfiguration.TiltCompensator, sensor))
            {
                var list = Simulator.Find<ListView>(corrections, "listView");
                Assert.Equal(5, list.Items.Count);
                Assert.Equal("Trunnion Axis", list.Items[2].Text);
                // The third row's second column holds the error value formatted with four
                // decimals.
                Assert.Equal("0.0047°", list.Items[2].SubItems[1].Text);

                Simulator.Click(compensator, "_buttonOff");
                // The list is read again by clicking Get, which then drops from five rows to four.
                Simulator.Click(corrections, "buttonGet");
                Assert.Equal(4, list.Items.Count);
                Assert.DoesNotContain(list.Items.Cast<ListViewItem>(), item => item.Text == "Trunnion Axis");
            }
        }

        [Fact]
        public void PpmSetIsWhatTheNextGetShows()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.PpmCorrectionParameter, sensor))
            {
                var text = Simulator.Find<TextBox>(page, "_textBoxValue");
                // The PPM box starts at "0".
                Assert.Equal("0", text.Text);
                text.Text = "12.5";
                Simulator.Click(page, "_buttonSet");
                // The box is emptied so the assertion can only pass if Get refills it from the
                // sensor.
                text.Text = "";
                Simulator.Click(page, "_buttonGet");
                Assert.Equal("12.5", text.Text);
            }
        }

        [Fact]
        public void PressureSetIsWhatTheNextGetShows()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Pressure, sensor))
            {
                var text = Simulator.Find<TextBox>(page, "_textBoxValue");
                // The pressure box starts at "1013.25".
                Assert.Equal("1013.25", text.Text);
                text.Text = "950";
                Simulator.Click(page, "_buttonSet");
                // The box is cleared for the same reason, so "950" must come back from the sensor.
                text.Text = "";
                Simulator.Click(page, "_buttonGet");
                Assert.Equal("950", text.Text);
            }
        }

        [Fact]
        public void PressureThatIsNotANumberFailsAndKeepsTheOldOne()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Pressure, sensor))
            {
                var text = Simulator.Find<TextBox>(page, "_textBoxValue");
                text.Text = "high";
                // The set fails on the non-numeric text, and the status reports it right after the
                // click.
                Simulator.Click(page, "_buttonSet");
                Assert.StartsWith("Set pressure failed", Simulator.Find<StatusBar>(page, "_statusBar").Text);
                Simulator.Click(page, "_buttonGet");
                // Get still shows the starting 1013.25, so the failed set left the value
                // unchanged.
                Assert.Equal("1013.25", text.Text);
            }
        }

        [Theory]
        [InlineData("TrackLight")]
        [InlineData("Reticle")]
        [InlineData("TiltCompensator")]
        public void SwitchShowsTheStateTheInstrumentReports(string entry)
        {
            // The entry name is looked up as a field of InterfaceConfiguration and read without an
            // instance. A name matching no public field makes GetField return null and the test
            // throw.
            var configuration = (InterfaceConfiguration)typeof(InterfaceConfiguration).GetField(entry).GetValue(null);
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(configuration, sensor))
            {
                var state = Simulator.Find<TextBox>(page, "_textBoxValue");
                var initial = state.Text;
                // The opposite button is clicked, so the test works whichever state the simulator
                // starts in.
                Simulator.Click(page, initial == "On" ? "_buttonOff" : "_buttonOn");
                Assert.NotEqual(initial, state.Text);
                using (var reopened = Simulator.Page(configuration, sensor))
                {
                    // A new page on the same sensor must show the switched state, not the initial
                    // one.
                    Assert.Equal(state.Text, Simulator.Find<TextBox>(reopened, "_textBoxValue").Text);
                }
                // The switch is set back, so the sensor ends in the state it started in.
                Simulator.Click(page, initial == "On" ? "_buttonOn" : "_buttonOff");
                Assert.Equal(initial, state.Text);
            }
        }
    }
}
