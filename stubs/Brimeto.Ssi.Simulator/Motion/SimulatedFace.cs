// Simulated instrument: the face, read from the vertical angle and changed by turning to the other face.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.TotalStation;
    using Brimeto.Ssi.Sensors;

    public class SimulatedFace : ISsiFace
    {
        private readonly SimulatedInstrument _instrument;

        public SimulatedFace(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        /// <summary>Face 1 while VA is below 180°.</summary>
        public InstrumentFace GetFace()
        {
            return _instrument.VerticalAngle < Math.PI ? InstrumentFace.Face1 : InstrumentFace.Face2;
        }

        /// <summary>Points the same way in the other face: HA + 180°, VA becomes 360° − VA.</summary>
        public IAsyncResult BeginChangeFace(AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                Thread.Sleep(500);
                lock (_instrument.Sync)
                {
                    _instrument.Turn(_instrument.HorizontalAngle + Math.PI, 2 * Math.PI - _instrument.VerticalAngle);
                }
            }, callback);
        }

        public void EndChangeFace(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);
    }
}
