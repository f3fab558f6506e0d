/*
 * Drives the pages on a connected simulated sensor and waits for the observation list, the status
 * bar or the text boxes to settle. Message boxes are found by their message. HasText scans a
 * form's private string fields by reflection, and CloseMessageBox waits for a matching box, closes
 * it on its thread and returns its caption. SearchCancelledAtOnce wraps the sensor's search so
 * that a cancel calls both callbacks before BeginCancelSearch returns, and one test checks the
 * Search button after that. A box shown during a click is caught by an Application.Idle handler
 * that closes it from inside the click.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using Brimeto.Ssi.Samples.SampleAppCE;
using Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces;
using Xunit;

namespace SampleAppCE.Tests
{
    /// <summary>The Measurement, Search and Targets pages on the simulated instrument.</summary>
    public class MeasurementTests
    {
        private static string Status(Control page) => Simulator.Find<StatusBar>(page, "_statusBar").Text;

        /// <summary>
        /// Returns the texts of all cells in the row, the first column included.
        /// </summary>
        private static string[] Row(ListViewItem item) => item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();

        /// <summary>Waits for a message box whose text contains this, closes it, and returns its caption.</summary>
        private static string CloseMessageBox(string text)
        {
            Form box = null;
            // ToList takes a copy of OpenForms before the search, and the predicate assigns box so
            // it can be used after the wait.
            Simulator.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => HasText(f, text))) != null);
            var caption = box.Text;
            box.Invoke(new Action(box.Close));
            return caption;
        }

        /// <summary>
        /// A null field counts as empty. Any string field that contains the text matches, so
        /// callers pass a distinctive part of the message.
        /// </summary>
        private static bool HasText(Form form, string text) => form.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic)
            .Any(f => f.FieldType == typeof(string) && ((string)f.GetValue(form) ?? string.Empty).Contains(text));

        [Fact]
        public void Measurement_AveragedModeShowsThreeObservations()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Measurement, sensor))
            {
                Assert.Equal("Prism", Simulator.Find<TextBox>(page, "textBoxTarget").Text);
                // Turns the measurement mode on and picks the second entry, index 1, which this
                // test treats as the averaged mode.
                Simulator.Find<CheckBox>(page, "checkBoxMode").Checked = true;
                Simulator.Find<ComboBox>(page, "comboBoxMode").SelectedIndex = 1;

                Simulator.Click(page, "_buttonMeasure");
                // The button shows Stop as soon as the click returns, while the measurement runs.
                Assert.Equal("Stop", Simulator.Find<Button>(page, "_buttonMeasure").Text);
                var rows = Simulator.Find<ListView>(page, "_listViewObservations").Items;
                Simulator.WaitUntil(() => rows.Count == 3);
                // The third observation: angles of 0 and 90 degrees and a distance of 29.970 m.
                Assert.Equal(new[] { "0.0000°", "90.0000°", "29.970 m" }, Row(rows[2]));
                // When the measurements end, the button returns to Measure.
                Simulator.WaitUntil(() => Simulator.Find<Button>(page, "_buttonMeasure").Text == "Measure");
            }
        }

        [Fact]
        public void Measurement_StdDevNotReachedStillShowsTheObservation()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Measurement, sensor))
            {
                Simulator.Find<CheckBox>(page, "_checkBoxStdDev").Checked = true;
                var stdDev = Simulator.Find<TextBox>(page, "_textBoxStdDev");
                // The default threshold is 0.0030 m.
                Assert.Equal("0.0030 m", stdDev.Text);
                stdDev.Text = "0.001";
                // Setting Text does not move focus, so OnLostFocus is invoked by reflection to
                // make the page take the new value, as it would when the user leaves the box.
                typeof(Control).GetMethod("OnLostFocus", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(stdDev, new object[] { EventArgs.Empty });

                Simulator.Click(page, "_buttonMeasure");
                // A threshold of 0.001 m is not reached, and the app says so in a box captioned
                // "Measurement invalid".
                Assert.Equal("Measurement invalid", CloseMessageBox("desired standard deviation was not reached"));
                var rows = Simulator.Find<ListView>(page, "_listViewObservations").Items;
                Simulator.WaitUntil(() => rows.Count == 1);
                // The observation is listed even though the threshold was missed.
                Assert.Equal("29.970 m", Row(rows[0])[2]);
            }
        }

        [Fact]
        public void Search_EndsOnTargetAndCanBeCancelled()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Search, sensor))
            {
                var state = Simulator.Find<TextBox>(page, "textBoxSearchState");
                var button = Simulator.Find<Button>(page, "buttonSearch");
                Assert.Equal("Idle", state.Text);

                Simulator.Click(page, "buttonSearch");
                Simulator.WaitUntil(() => state.Text == "Searching");
                Simulator.WaitUntil(() => Status(page).StartsWith("Start Search ok"));
                // The search ends by itself, and both the state and the button go back to their
                // idle values.
                Simulator.WaitUntil(() => state.Text == "Idle" && button.Text == "Search");
                var angles = sensor.GetInterface<ISsiIdleAngles>();
                // The idle angles are in radians. They are converted to degrees and compared to
                // six decimal places: 5 horizontal and 93 vertical.
                Assert.Equal(5, angles.HorizontalAngle * 180 / Math.PI, 6);
                Assert.Equal(93, angles.VerticalAngle * 180 / Math.PI, 6);

                // The second tab, then a second click while the state is Searching, which cancels
                // the search.
                Simulator.Find<TabControl>(page, "tabControl1").SelectedIndex = 1;
                Simulator.Click(page, "buttonSearch");
                Simulator.WaitUntil(() => state.Text == "Searching");
                Simulator.Click(page, "buttonSearch");
                Simulator.WaitUntil(() => state.Text == "Idle" && button.Text == "Search");
                // Either message is accepted, depending on whether the search or the cancel is
                // reported.
                Simulator.WaitUntil(() => Status(page).StartsWith("Start Search failed") || Status(page).StartsWith("Cancel Search ok"));
            }
        }

        /// <summary>
        /// A search that runs until it is cancelled; the cancel ends the search, and then itself, before
        /// BeginCancelSearch returns, as an instrument may call back at once.
        /// </summary>
        private class SearchCancelledAtOnce : ISsiSearch
        {
            /// <summary>
            /// The wrapped search, used only to create parameters.
            /// </summary>
            private readonly ISsiSearch _search;
            /// <summary>
            /// Set by BeginSearch and called by BeginCancelSearch, so the search ends only when it
            /// is cancelled.
            /// </summary>
            private AsyncCallback _searchCompleted;

            public SearchCancelledAtOnce(ISsiSearch search)
            {
                _search = search;
            }

            /// <summary>
            /// Subscriptions are ignored and the state always reads Idle, so the page learns of
            /// changes only through the callbacks.
            /// </summary>
            public event EventHandler<SearchStateChangedEventArgs> SearchStateChanged { add { } remove { } }

            public SearchState SearchState => SearchState.Idle;

            public bool IsSupported(SearchParameterType parameterType) => true;

            public ISearchParameter CreateParameter(SearchParameterType parameterType) => _search.CreateParameter(parameterType);

            public IAsyncResult BeginSearch(ISearchParameter parameter, AsyncCallback callback)
            {
                _searchCompleted = callback;
                // Returns no result and never calls back by itself, so the search stays open until
                // it is cancelled.
                return null;
            }

            /// <summary>
            /// The search always ends as cancelled.
            /// </summary>
            public void EndSearch(IAsyncResult asyncResult) => throw new OperationCanceledException();

            public IAsyncResult BeginCancelSearch(AsyncCallback callback)
            {
                // Both callbacks run on the caller's thread, search first and then cancel, before
                // BeginCancelSearch returns.
                _searchCompleted(null);
                callback(null);
                return null;
            }

            public void EndCancelSearch(IAsyncResult asyncResult)
            {
            }
        }

        [Fact]
        public void Search_CancelThatEndsAtOnceLeavesTheButtonReady()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = new SearchControl(new SearchCancelledAtOnce(sensor.GetInterface<ISsiSearch>()), sensor.GetInterface<ISsiTargets>()))
            {
                var button = Simulator.Find<Button>(page, "buttonSearch");
                Simulator.Click(page, "buttonSearch");
                // BeginSearch never calls back, so the button stays on Stop.
                Assert.Equal("Stop", button.Text);
                Simulator.Click(page, "buttonSearch");
                // The cancel finished both callbacks inside the click, and the button must still
                // end up as Search and enabled.
                Assert.Equal("Search", button.Text);
                Assert.True(button.Enabled);
            }
        }

        [Fact]
        public void Search_UnparsableAngleIsReported()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Search, sensor))
            {
                // "abc" cannot be parsed as the vertical angle.
                Simulator.Find<TextBox>(page, "textBoxVA").Text = "abc";
                string caption = null;
                // The error box is shown during the click. This handler runs in the box's message
                // loop on the test's thread, closes it there directly and records its caption.
                EventHandler idle = null;
                idle = (s, e) =>
                {
                    var box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => HasText(f, "Error while parsing search angles."));
                    if (box == null)
                        return;
                    Application.Idle -= idle;
                    caption = box.Text;
                    box.Close();
                };
                Application.Idle += idle;

                Simulator.Click(page, "buttonSearch");
                // A caption is set only if the handler found and closed the box.
                Assert.NotNull(caption);
                // Because parsing failed, the search never started.
                Assert.Equal("Idle", Simulator.Find<TextBox>(page, "textBoxSearchState").Text);
                Assert.Equal("Search", Simulator.Find<Button>(page, "buttonSearch").Text);
            }
        }

        [Fact]
        public void Targets_SetsThePickedTarget()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Targets, sensor))
            using (var measurement = Simulator.Page(InterfaceConfiguration.Measurement, sensor))
            {
                var type = Simulator.Find<TextBox>(page, "_textBoxType");
                Assert.Equal("Prism", type.Text);
                // The default target is a prism with a constant of -0.030 m.
                Assert.Equal("-0.030 m", Simulator.Find<TextBox>(page, "_textBoxPrismConstant").Text);

                // Index 2 of the target types, which the wait below shows is Reflectorless.
                Simulator.Find<ComboBox>(page, "_comboBoxTargetType").SelectedIndex = 2;
                Simulator.Click(page, "_buttonSet");
                Simulator.WaitUntil(() => type.Text == "Reflectorless");
                // The reflectorless target has a constant of 0.000 m.
                Assert.Equal("0.000 m", Simulator.Find<TextBox>(page, "_textBoxPrismConstant").Text);
                Assert.StartsWith("Set target ok", Status(page));
                // The Measurement page open on the same sensor must also show the new target.
                Simulator.WaitUntil(() => Simulator.Find<TextBox>(measurement, "_textBoxType").Text == "Reflectorless");
            }
        }
    }
}
