// Simulated instrument: the telescope's focus, which reads back the distance last focused to.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.Servo;
    using Brimeto.Ssi.Sensors;

    public class SimulatedServoFocus : ISsiServoFocus
    {
        private double _focusDistance = 100.0;

        public SimulatedServoFocus(SimulatedInstrument instrument)
        {
        }

        public double FocusDistance => Volatile.Read(ref _focusDistance);

        public IAsyncResult BeginFocus(double distance, AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                Thread.Sleep(200);
                Volatile.Write(ref _focusDistance, distance);
            }, callback);
        }

        public void EndFocus(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);
    }
}
