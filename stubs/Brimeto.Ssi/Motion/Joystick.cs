// Stand-in for the instrument SDK: turning the instrument by joystick.
namespace Brimeto.Ssi.Interfaces.Joystick
{
    using System;

    /// <summary>Turns the instrument at a speed and direction until stopped.</summary>
    public interface ISsiJoystick : ISsiInterface
    {
        event EventHandler<TurningStateChangedEventArgs> TurningStateChanged;

        TurningState TurningState { get; }

        IJoystickTurn CreateTurn(JoystickTurnType turnType);

        void StartJoystick(IJoystickTurn turn);

        void StopJoystick();
    }

    public enum TurningState
    {
        Stopped,
        Turning
    }

    public class TurningStateChangedEventArgs : EventArgs
    {
        public TurningStateChangedEventArgs(TurningState turningState)
        {
            TurningState = turningState;
        }

        public TurningState TurningState { get; }
    }

    public enum JoystickTurnType
    {
        PresetDirection,
        VariableDirection
    }

    /// <summary>A turn for StartJoystick. Speeds are radians per second.</summary>
    public interface IJoystickTurn
    {
        double MaximumSpeed { get; }
    }

    /// <summary>A turn in one of eight directions; setting a speed above MaximumSpeed throws.</summary>
    public interface IJoystickTurnPresetDirection : IJoystickTurn
    {
        DirectionPreset Preset { get; set; }

        double Speed { get; set; }
    }

    /// <summary>
    /// A turn with a horizontal and a vertical speed (positive: HA grows, VA grows, i.e. right and
    /// down); setting one above MaximumSpeed throws.
    /// </summary>
    public interface IJoystickTurnVariableDirection : IJoystickTurn
    {
        double HorizontalSpeed { get; set; }

        double VerticalSpeed { get; set; }
    }

    public enum DirectionPreset
    {
        Up,
        Down,
        Left,
        Right,
        UpLeft,
        UpRight,
        DownLeft,
        DownRight
    }
}
