/*
 * Drives the Calibration page against the simulated instrument through Simulator's helpers. Each
 * test finds the page's controls by name, clicks its buttons and polls the step controls' state
 * boxes, because a run advances after a click has returned. A manual step waits for OK or Cancel,
 * while automatic steps measure and change face by themselves. Tests turn the simulated servo
 * between steps to get a known result, and one test builds the page on a fake ISsiCalibration
 * instead of a connected sensor.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Servo;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Calibration;
using Brimeto.Ssi.Samples.SampleAppCE;
using Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces;
using Xunit;

namespace SampleAppCE.Tests
{
    /// <summary>The Calibration page run step by step on the simulated instrument.</summary>
    public class CalibrationTests
    {
        /// <summary>
        /// The run's outcome appears here, either as "… calibration ok" or as "… failed (reason)".
        /// </summary>
        private static string Status(Control page) => Simulator.Find<StatusBar>(page, "_statusBar").Text;

        /// <summary>The step controls in the order the page shows them, first step on top.</summary>
        private static Control[] Steps(Control page) =>
            Simulator.Find<Panel>(page, "panelCalibrationStepControls").Controls.Cast<Control>().Reverse().ToArray();

        private static TextBox Text(Control step, string name) => Simulator.Find<TextBox>(step, name);

        /// <summary>
        /// A step reaches WaitingForConfirm only some time after the click that started it, so
        /// tests poll for that state instead of asserting straight after clicking.
        /// </summary>
        private static void WaitForConfirm(Control step) => Simulator.WaitUntil(() => Text(step, "textBoxState").Text == "WaitingForConfirm");

        [Fact]
        public void Collimation_RunsEveryStepKindAndShowsTheComputedResult()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Calibration, sensor))
            {
                var types = Simulator.Find<ComboBox>(page, "comboBoxCalibrationTypes");
                // The step panel and the requirement label depend on the selected type, so Steps
                // is read only after this selection.
                types.SelectedItem = CalibrationTypeTotalStation.CollimationError;
                var requirement = Simulator.Find<Label>(Simulator.Find<Panel>(page, "panelRunCalibration"), "label1");
                // The vertical angle range here, 70 to 110 degrees, is the one the failure test
                // breaks with 45°.
                Assert.Equal("Requirement:  SD: 20.00 m - 300.00 m | VA: 70.00 - 110.00", requirement.Text);
                var steps = Steps(page);
                // With the suffix stripped, each face takes one manual aim and two automatic
                // steps, and a Result step comes last.
                Assert.Equal(new[] { "Manual", "Automatic", "Automatic", "Manual", "Automatic", "Automatic", "Result" },
                    steps.Select(s => s.GetType().Name.Replace("CalibrationStepControl", "")));
                Assert.True(Simulator.Find<Button>(page, "buttonRunCalibration").Enabled);

                Simulator.Find<CheckBox>(page, "cbIgnoreWarning").Checked = true;
                Simulator.Click(page, "buttonRunCalibration");
                WaitForConfirm(steps[0]);
                Assert.Equal("AimAtTarget", Text(steps[0], "textBoxManualAction").Text);
                // The type list stays disabled while a run is in progress and comes back once the
                // run ends.
                Assert.False(types.Enabled);
                Assert.Equal("Pending", Text(steps[1], "textBoxState").Text);
                Simulator.Click(steps[0], "buttonOK");

                // The automatic steps measure and change face by themselves; in face 2 the user aims 2° further right,
                // beyond the warning limit, which Ignore Warning (ticked before the run) lets pass.
                WaitForConfirm(steps[3]);
                // steps[2] changed face, so the manual aim in steps[3] is made in face 2.
                Assert.Equal("Completed", Text(steps[2], "textBoxState").Text);
                Assert.Equal("ChangeFace", Text(steps[2], "textBoxAutomaticAction").Text);
                var angles = sensor.GetInterface<ISsiIdleAngles>();
                var servo = sensor.GetInterface<ISsiServo>();
                // 2 * π / 180 ≈ 0.0349 rad is added to the current horizontal angle. EndTurn waits
                // for the turn to finish, so the new aim is in place before OK is clicked.
                servo.EndTurn(servo.BeginTurn(angles.HorizontalAngle + 2 * Math.PI / 180, angles.VerticalAngle, null));
                Simulator.Click(steps[3], "buttonOK");

                WaitForConfirm(steps[6]);
                // The 2° offset between the faces comes out as a Hz collimation of -1.0000°, half
                // of it. The unchanged vertical angle gives a V index of 0.
                Assert.Equal(new[] { "V index: 0.0000°", "Hz collimation: -1.0000°" }, Text(steps[6], "textBoxValues").Lines);
                Simulator.Click(steps[6], "buttonOK");
                // Confirming the Result step is what completes the run, so the status is polled
                // after the click.
                Simulator.WaitUntil(() => Status(page).StartsWith("Collimation Error calibration ok"));
                Assert.Equal("Completed", Text(steps[6], "textBoxState").Text);
                Assert.True(types.Enabled);
            }
        }

        /// <summary>An instrument that offers none of the calibrations the page knows.</summary>
        private class NoCalibrations : ISsiCalibration
        {
            /// <summary>
            /// The empty accessors drop every handler, so the page never hears of a change of
            /// active type.
            /// </summary>
            public event EventHandler<CalibrationTypeEventArgs> ActiveCalibrationTypeChanged { add { } remove { } }

            public CalibrationType ActiveCalibrationType => CalibrationType.None;

            /// <summary>
            /// With false for every type, the page lists nothing (checked below).
            /// </summary>
            public bool HasCalibration(CalibrationType type) => false;

            public CalibrationContainer GetCalibration(CalibrationType type) => null;
        }

        [Fact]
        public void NoCalibrationOfferedLeavesNothingToRun()
        {
            // The page is built straight on the fake, with no connected sensor.
            using (var page = new CalibrationControl(new NoCalibrations()))
            {
                Assert.Empty(Simulator.Find<ComboBox>(page, "comboBoxCalibrationTypes").Items);
                // With no type to choose, Run stays disabled.
                Assert.False(Simulator.Find<Button>(page, "buttonRunCalibration").Enabled);
            }
        }

        [Fact]
        public void Collimation_FailsOutsideTheVerticalAngleRequirement()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Calibration, sensor))
            {
                var servo = sensor.GetInterface<ISsiServo>();
                // Horizontal 0 and vertical 45° (≈ 0.785 rad) are below the 70 to 110 degree
                // vertical range that collimation requires. Ignore Warning is left unticked here.
                servo.EndTurn(servo.BeginTurn(0, 45 * Math.PI / 180, null));
                Simulator.Find<ComboBox>(page, "comboBoxCalibrationTypes").SelectedItem = CalibrationTypeTotalStation.CollimationError;
                var steps = Steps(page);

                Simulator.Click(page, "buttonRunCalibration");
                WaitForConfirm(steps[0]);
                Simulator.Click(steps[0], "buttonOK");

                // The check runs in the first automatic step, steps[1]. The status gives the angle
                // in degrees to four decimals.
                Simulator.WaitUntil(() => Status(page).Contains("failed (The vertical angle 45.0000° is outside the requirement.)"));
                Assert.Equal("Failed", Text(steps[1], "textBoxState").Text);
            }
        }

        [Fact]
        public void Cancel_EndsTheRunAndReportsItFailed()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Calibration, sensor))
            {
                // Compensator is selected by default, and it shows no requirement label.
                Assert.Equal(CalibrationTypeTotalStation.Compensator, Simulator.Find<ComboBox>(page, "comboBoxCalibrationTypes").SelectedItem);
                Assert.False(Simulator.Find<Label>(Simulator.Find<Panel>(page, "panelRunCalibration"), "label1").Visible);
                var steps = Steps(page);

                Simulator.Click(page, "buttonRunCalibration");
                WaitForConfirm(steps[0]);
                Assert.Equal("LevelInstrument", Text(steps[0], "textBoxManualAction").Text);
                // Cancelling a manual step ends the whole run. The run is reported as failed, this
                // step as Cancelled, and the later steps stay Pending.
                Simulator.Click(steps[0], "buttonCancel");

                Simulator.WaitUntil(() => Status(page).StartsWith("Compensator calibration failed (The Compensator calibration was cancelled.)"));
                Assert.Equal("Cancelled", Text(steps[0], "textBoxState").Text);
                Assert.Equal("Pending", Text(steps[5], "textBoxState").Text);
                // The type list is re-enabled only after the status changes, so it is polled too.
                Simulator.WaitUntil(() => Simulator.Find<ComboBox>(page, "comboBoxCalibrationTypes").Enabled);
            }
        }
    }
}
