// Simulated instrument: a tilt sensor whose reading sways slowly around a small offset.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using Brimeto.Ssi.Interfaces.Tilt;
    using Brimeto.Ssi.Sensors;

    public class SimulatedTilt : ISsiTilt
    {
        public SimulatedTilt(SimulatedInstrument instrument)
        {
        }

        public IAsyncResult BeginGetTilt(AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                double t = DateTime.UtcNow.TimeOfDay.TotalSeconds;
                return (ITilt)new Tilt { X = 0.0002 + 0.0001 * Math.Sin(t / 5), Y = -0.0001 + 0.0001 * Math.Cos(t / 7) };
            }, callback);
        }

        public ITilt EndGetTilt(IAsyncResult asyncResult) => AsyncOperation.End<ITilt>(asyncResult);

        private class Tilt : ITilt
        {
            public double X { get; set; }

            public double Y { get; set; }
        }
    }
}
