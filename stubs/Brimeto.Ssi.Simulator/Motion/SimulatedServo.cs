// Simulated instrument: the servo, which turns the instrument to the angles given.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.Servo;
    using Brimeto.Ssi.Sensors;

    public class SimulatedServo : ISsiServo
    {
        private readonly SimulatedInstrument _instrument;

        public SimulatedServo(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public IAsyncResult BeginTurn(double horizontalAngle, double verticalAngle, AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                Thread.Sleep(300);
                _instrument.Turn(horizontalAngle, verticalAngle);
            }, callback);
        }

        public void EndTurn(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);
    }
}
