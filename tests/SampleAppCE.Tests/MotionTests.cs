/*
 * Tests that drive the turning, face, servo, focus, idle-angle and tracking pages against a
 * simulated sensor connected over USB. Each test builds one page on its own sensor and finds that
 * page's controls by name. It clicks them by invoking OnClick, and for results that arrive
 * asynchronously it polls with WaitUntil, which pumps UI messages every 20 ms for up to 5000 ms.
 * It then checks both the page's text and the angles the sensor reports through ISsiIdleAngles,
 * which are in radians and pass through Degrees before being compared.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Servo;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Samples.SampleAppCE;
using Xunit;

namespace SampleAppCE.Tests
{
    /// <summary>The pages that turn and focus the instrument, on the simulated instrument.</summary>
    public class MotionTests
    {
        /// <summary>
        /// Find searches the whole control tree and returns the first match, so this reads the text
        /// of the page's own status bar.
        /// </summary>
        private static string Status(Control page) => Simulator.Find<StatusBar>(page, "_statusBar").Text;

        /// <summary>
        /// Worked example: Math.PI / 2 gives 90, and Math.PI / 4 gives 45.
        /// </summary>
        private static double Degrees(double radians) => radians * 180 / Math.PI;

        [Fact]
        public void Joystick_TurnsRightUntilStopped()
        {
            // The using blocks dispose the page first and then the sensor, in reverse order of
            // creation.
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Joystick, sensor))
            {
                var angles = sensor.GetInterface<ISsiIdleAngles>();
                var state = Simulator.Find<TextBox>(page, "textBoxTurningState");
                Assert.Equal("Stopped", state.Text);
                // The page starts at a speed of 22.5000°, formatted with four decimals.
                Assert.Equal("22.5000°", Simulator.Find<Label>(page, "labelSpeed").Text);

                Simulator.Click(page, "buttonRight");
                Simulator.WaitUntil(() => state.Text == "Turning");
                // A text of "Turning" alone does not prove motion, so the test also waits until
                // the horizontal angle has actually passed 5°.
                Simulator.WaitUntil(() => Degrees(angles.HorizontalAngle) > 5);

                Simulator.Click(page, "buttonStop");
                Simulator.WaitUntil(() => state.Text == "Stopped");
                var stoppedAt = angles.HorizontalAngle;
                // The angle is sampled, and after 300 ms it must be exactly equal. A stopped
                // instrument must not drift.
                Thread.Sleep(300);
                Assert.Equal(stoppedAt, angles.HorizontalAngle);
                // Only the horizontal axis turns, so the vertical angle stays at its starting 90°.
                // The last argument is a precision of 6 decimal places.
                Assert.Equal(90, Degrees(angles.VerticalAngle), 6);
                Assert.StartsWith("Stop joystick turn ok", Status(page));
            }
        }

        [Fact]
        public void Face_ChangesToTheOtherFace()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Face, sensor))
            {
                var face = Simulator.Find<TextBox>(page, "_textBoxFace");
                // Get Face updates the box synchronously, so no wait is needed before the first
                // assertion.
                Simulator.Click(page, "_buttonGetFace");
                Assert.Equal("Face1", face.Text);

                Simulator.Click(page, "_buttonChangeFace");
                // The face change completes asynchronously, so the test waits for the success text
                // before reading the face and the angles.
                Simulator.WaitUntil(() => Status(page).StartsWith("Change instruments face ok"));
                Assert.Equal("Face2", face.Text);
                var angles = sensor.GetInterface<ISsiIdleAngles>();
                // From the start of 0° horizontal and 90° vertical, the other face is expected at
                // 180° and 270°.
                Assert.Equal(180, Degrees(angles.HorizontalAngle), 6);
                Assert.Equal(270, Degrees(angles.VerticalAngle), 6);
            }
        }

        [Fact]
        public void Servo_TurnsToTheTypedAngles()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Servo, sensor))
            {
                // One angle is typed with a "°" suffix and one without, and the test expects both
                // to be read as degrees.
                Simulator.Find<TextBox>(page, "_textBoxHorizontalAngle").Text = "30°";
                Simulator.Find<TextBox>(page, "_textBoxVerticalAngle").Text = "80";
                Simulator.Click(page, "_buttonTurn");
                Simulator.WaitUntil(() => Status(page).StartsWith("Turn ok"));

                var angles = sensor.GetInterface<ISsiIdleAngles>();
                Assert.Equal(30, Degrees(angles.HorizontalAngle), 6);
                Assert.Equal(80, Degrees(angles.VerticalAngle), 6);
            }
        }

        [Fact]
        public void Servo_ShowsAnAngleThatIsNoNumber()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Servo, sensor))
            {
                Simulator.Find<TextBox>(page, "_textBoxHorizontalAngle").Text = "north";
                Simulator.Find<TextBox>(page, "_textBoxVerticalAngle").Text = "80";
                Simulator.Click(page, "_buttonTurn");
                // No wait is used here. A text that is not a number must already report "Turn
                // failed" by the time the click returns.
                Assert.StartsWith("Turn failed", Status(page));
                // The horizontal angle stays at its starting 0, so nothing was turned.
                Assert.Equal(0, sensor.GetInterface<ISsiIdleAngles>().HorizontalAngle);
            }
        }

        [Fact]
        public void ServoFocus_FocusesToTheTypedDistance()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.ServoFocus, sensor))
            {
                var distance = Simulator.Find<TextBox>(page, "_textBoxFocusDistance");
                // The page starts at 100 m, formatted with three decimals and a unit.
                Assert.Equal("100.000 m", distance.Text);

                distance.Text = "25";
                Simulator.Click(page, "_buttonFocus");
                // The typed "25" only counts as focused once the page rewrites it as "25.000 m".
                Simulator.WaitUntil(() => distance.Text == "25.000 m");
                Assert.StartsWith("Focus ok", Status(page));
            }
        }

        [Fact]
        public void IdleAngles_ShowsTheCurrentAngles()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.IdleAngles, sensor))
            {
                var horizontal = Simulator.Find<TextBox>(page, "_textBoxHorizontalAngle");
                var vertical = Simulator.Find<TextBox>(page, "_textBoxVerticalAngle");
                Assert.Equal("0.0000°", horizontal.Text);
                Assert.Equal("90.0000°", vertical.Text);

                var servo = sensor.GetInterface<ISsiServo>();
                // The turn is made on the sensor directly, bypassing the page. EndTurn waits for
                // BeginTurn's result, so the turn has finished before Get is clicked.
                servo.EndTurn(servo.BeginTurn(Math.PI / 4, Math.PI / 3, null));
                Simulator.Click(page, "_buttonGet");
                // Math.PI / 4 is shown as 45.0000° and Math.PI / 3 as 60.0000°. The boxes keep
                // their old values until Get reads again.
                Assert.Equal("45.0000°", horizontal.Text);
                Assert.Equal("60.0000°", vertical.Text);
            }
        }

        [Fact]
        public void Tracking_StartsAndStops()
        {
            using (var sensor = Simulator.ConnectedSensor())
            using (var page = Simulator.Page(InterfaceConfiguration.Tracking, sensor))
            {
                var state = Simulator.Find<TextBox>(page, "_textBoxTrackingState");
                Assert.Equal("Stopped", state.Text);

                Simulator.Click(page, "_buttonStart");
                // Tracking starts asynchronously, so the state box is polled before the status
                // text is checked.
                Simulator.WaitUntil(() => state.Text == "Tracking");
                Assert.StartsWith("Start tracking ok", Status(page));

                Simulator.Click(page, "_buttonStop");
                // Stopping is only confirmed by the state box returning to "Stopped".
                Simulator.WaitUntil(() => state.Text == "Stopped");
            }
        }
    }
}
