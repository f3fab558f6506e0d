// Simulated instrument: the angles the instrument points at.
namespace Brimeto.Ssi.Simulator
{
    using Brimeto.Ssi.Interfaces.TotalStation;

    public class SimulatedIdleAngles : ISsiIdleAngles
    {
        private readonly SimulatedInstrument _instrument;

        public SimulatedIdleAngles(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public double HorizontalAngle => _instrument.HorizontalAngle;

        public double VerticalAngle => _instrument.VerticalAngle;
    }
}
