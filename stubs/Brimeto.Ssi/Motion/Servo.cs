// Stand-in for the instrument SDK: turning and focusing the instrument by servo.
namespace Brimeto.Ssi.Interfaces.Servo
{
    using System;

    /// <summary>Turns the instrument to the angles given (radians).</summary>
    public interface ISsiServo : ISsiInterface
    {
        IAsyncResult BeginTurn(double horizontalAngle, double verticalAngle, AsyncCallback callback);

        void EndTurn(IAsyncResult asyncResult);
    }

    /// <summary>The telescope's focus distance (metres).</summary>
    public interface ISsiServoFocus : ISsiInterface
    {
        double FocusDistance { get; }

        IAsyncResult BeginFocus(double distance, AsyncCallback callback);

        void EndFocus(IAsyncResult asyncResult);
    }
}
