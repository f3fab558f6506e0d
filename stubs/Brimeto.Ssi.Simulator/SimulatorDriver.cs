// Simulated instrument: the one driver of this driver assembly, which creates the simulated sensor.
namespace Brimeto.Ssi.Simulator
{
    using Brimeto.Ssi.DriverManagement;

    public class SimulatorDriver : IDriver
    {
        public ISensor CreateSensor()
        {
            return new SimulatedSensor(new SimulatedInstrument());
        }
    }
}
