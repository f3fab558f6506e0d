/*
 * Drives a joystick device from a touch panel with eight preset-direction buttons, a draggable red
 * dot, a stop button and a track bar that sets the speed. A preset button builds a
 * preset-direction turn. Releasing the dot builds a variable-direction turn whose horizontal and
 * vertical speeds come from how far the dot was dragged. Both kinds of turn go through StartTurn,
 * which reports begin, success or failure on the status bar. The track bar scales a maximum speed
 * read once in the constructor, and the device's turning-state event keeps the text box current
 * until Dispose unsubscribes.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Joystick;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    ///     The UI control used to control a joystick.
    /// </summary>
    internal partial class JoystickControl : StatusControl
    {
        #region Private Members
        #region Private Fields

        /// <summary>
        /// Upper speed limit, read from a variable-direction turn in the constructor; it stays 0 if
        /// that turn is null, which makes every computed speed 0.
        /// </summary>
        private double maximumRadialSpeed;
        /// <summary>
        /// minPoint and maxPoint bound where the dot may be dragged: the locations of the
        /// upper-left and lower-right buttons, (3,3) and (85,85) in the designer layout.
        /// </summary>
        private Point maxPoint;
        private Point minPoint;
        /// <summary>
        /// Last clamped dot location set by JoystickOnMove; JoystickOnUp turns it into speeds.
        /// </summary>
        private Point ptEndPosition;
        private Point ptStartPosition;
        /// <summary>
        /// Resting place of the dot, which is the centre cell of the button grid; the dot snaps
        /// back here on release.
        /// </summary>
        private Point imageLocation;

        private readonly ISsiJoystick _joystick;

        private readonly UnitsAngle _angleDegrees = new UnitsAngle(AngleTypes.Degrees, 4);

        #endregion Private Fields

        #region Private Methods

        private void StartTurn(IJoystickTurn turn)
        {
            // Exceptions from the device are caught and shown as a status failure, so callers
            // carry on as if the call had returned.
            SetStatusBegin("Start joystick turn");
            try
            {
                _joystick.StartJoystick(turn);
                SetStatusSuccess("Start joystick turn");
            }
            catch (Exception ex)
            {
                SetStatusFail("Start joystick turn", ex);
            }
        }

        #region Event Handlers

        private void OnTurningStateChanged(object sender, TurningStateChangedEventArgs e)
        {
            this.SafeInvoke(() => textBoxTurningState.Text = e.TurningState.ToString());
        }

        /// <summary>
        ///     Attempts to stop the joystick movement.
        /// </summary>
        private void StopTurn()
        {
            SetStatusBegin("Stop joystick turn");
            try
            {
                _joystick.StopJoystick();
                SetStatusSuccess("Stop joystick turn");
            }
            catch (Exception ex)
            {
                SetStatusFail("Stop joystick turn", ex);
            }
        }

        private void ButtonOnClick(object sender, EventArgs e)
        {
            // Each direction button's Tag must exactly match the name of a public static field of
            // DirectionPreset, such as "UpLeft"; reflection then reads that field's value as the
            // preset.
            var tag = (string)((Button)sender).Tag;
            var fieldInfo = typeof(DirectionPreset)
                            .GetField(tag, BindingFlags.Public | BindingFlags.Static);

            var directionPreset = (DirectionPreset)fieldInfo.GetValue(null);
            var turn = _joystick.CreateTurn(JoystickTurnType.PresetDirection);
            // If setting the preset or the speed throws, the message is shown and no turn is
            // started.
            try
            {
                var preset = turn as IJoystickTurnPresetDirection;
                if (preset != null)
                {
                    preset.Preset = directionPreset;
                    preset.Speed = GetCurrentSpeed();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return;
            }

            StartTurn(turn);
        }

        private void ButtonStopOnClick(object sender, EventArgs e)
        {
            StopTurn();
        }

        private void JoystickOnDown(object sender, MouseEventArgs e)
        {
            ptStartPosition = PointToScreen(new Point(e.X, e.Y));
        }

        private void JoystickOnMove(object sender, MouseEventArgs e)
        {
            // The all-zero point means no press has stored a start position yet, so moves leave
            // the dot where it is.
            if (ptStartPosition.X == 0 && ptStartPosition.Y == 0)
            {
                return;
            }

            // The offset from the press point, in screen coordinates, becomes the dot's new
            // location. Each axis is then clamped to minPoint..maxPoint so the dot stays over the
            // button grid.
            ptEndPosition = pictureBox1.PointToScreen(new Point(e.X, e.Y));
            ptEndPosition.Offset(-ptStartPosition.X, -ptStartPosition.Y);

            if (ptEndPosition.X < minPoint.X)
            {
                ptEndPosition.X = minPoint.X;
            }

            if (ptEndPosition.Y < minPoint.Y)
            {
                ptEndPosition.Y = minPoint.Y;
            }

            if (ptEndPosition.X > maxPoint.X)
            {
                ptEndPosition.X = maxPoint.X;
            }

            if (ptEndPosition.Y > maxPoint.Y)
            {
                ptEndPosition.Y = maxPoint.Y;
            }

            pictureBox1.Location = ptEndPosition;
        }

        private void JoystickOnUp(object sender, MouseEventArgs e)
        {
            // If the dot was released on its resting place, no variable turn is sent.
            if (pictureBox1.Location == imageLocation)
            {
                return;
            }

            pictureBox1.Location = imageLocation;
            var turnVariable = _joystick.CreateTurn(JoystickTurnType.VariableDirection);
            var turn = turnVariable as IJoystickTurnVariableDirection;
            if (turn != null)
            {
                // Each axis maps the clamped position linearly onto -1..1 times the current speed.
                // With min 3 and max 85, X=3 gives -1, X=44 gives 0 and X=85 gives +1. Screen Y
                // grows downward, so dragging down gives a positive VerticalSpeed.
                var speedX = ((2.0 * (ptEndPosition.X - minPoint.X) / (maxPoint.X - minPoint.X)) - 1) * GetCurrentSpeed();
                var speedY =
                    ((2.0 * (ptEndPosition.Y - minPoint.Y) / (maxPoint.Y - minPoint.Y)) - 1) * GetCurrentSpeed();

                turn.HorizontalSpeed = speedX;
                turn.VerticalSpeed = speedY;
            }

            // StartTurn is called even when the created turn isn't a variable-direction turn, in
            // which case no speeds were set here.
            StartTurn(turnVariable);
        }

        private void TrackBarSpeedChanged(object sender, EventArgs e)
        {
            labelSpeed.Text = GetCurrentSpeedString();
            
        }

        #endregion Event Handlers

        #endregion Private Methods

        #endregion Private Members

        #region Public Methods

        /// <summary>
        ///     Initializes a new JoystickControl.
        /// </summary>
        public JoystickControl(ISsiJoystick joystick)
        {
            _joystick = joystick;
            InitializeComponent();

            ////Set up joystick picturebox
            var bmp = new Bitmap(pictureBox1.Size.Width, pictureBox1.Size.Height);
            pictureBox1.Image = bmp;

            // Fills the whole bitmap with a red circle that serves as the draggable dot. The brush
            // and Graphics are released here; the bitmap is released in Dispose.
            var g = Graphics.FromImage(bmp);
            g.Clear(Color.Transparent);
            var redBrush = new SolidBrush(Color.Red);
            g.FillEllipse(redBrush, new Rectangle(0, 0, pictureBox1.Size.Width, pictureBox1.Size.Height));
            redBrush.Dispose();
            g.Dispose();

            // These are read after InitializeComponent so that the designer positions are already
            // in place.
            imageLocation = pictureBox1.Location;
            minPoint = buttonUpLeft.Location;
            maxPoint = buttonDownRight.Location;

            _joystick.TurningStateChanged += OnTurningStateChanged;
            textBoxTurningState.Text = _joystick.TurningState.ToString();

            // This variable-direction turn is created only to read MaximumSpeed and is never
            // started.
            var turn = (IJoystickTurnVariableDirection)joystick.CreateTurn(JoystickTurnType.VariableDirection);

            if (turn != null)
            {
                maximumRadialSpeed = turn.MaximumSpeed;
            }

            // The label is set here because the designer assigns Value 50 before hooking
            // ValueChanged, so TrackBarSpeedChanged hasn't run yet.
            labelSpeed.Text = GetCurrentSpeedString();
        }

        #endregion Public Methods



        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes so the joystick no longer calls into this disposed control.
                _joystick.TurningStateChanged-= OnTurningStateChanged;
                // The picture box does not dispose the bitmap it was given.
                pictureBox1.Image.Dispose();
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods

        private double GetCurrentSpeed()
        {
            // Returns the track bar's fraction times the maximum: Value 50 of Maximum 100 gives
            // half of maximumRadialSpeed. The cast to double stops the division from truncating to
            // 0.
            return (trackBarSpeed.Value) / (double)trackBarSpeed.Maximum * maximumRadialSpeed;
        }

        private string GetCurrentSpeedString()
        {
            return _angleDegrees.Format(GetCurrentSpeed());
        }
    }
}
