// Simulated instrument: the receiver's electronic bubble, read four times a second on a worker thread.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;

    public class SimulatedElectronicBubble : ISsiElectronicBubbleBeta, IDisposable
    {
        private readonly Timer _timer;

        public SimulatedElectronicBubble(SimulatedInstrument instrument)
        {
            _timer = new Timer(_ => Read(), null, 250, 250);
        }

        public event EventHandler<ElectronicBubbleEventArgs> ElectronicBubbleChanged;

        public void Dispose() => _timer.Dispose();

        /// <summary>The pole sways slowly around upright, up to about half a degree.</summary>
        private void Read()
        {
            double t = DateTime.UtcNow.TimeOfDay.TotalSeconds;
            ElectronicBubbleChanged?.Invoke(this, new ElectronicBubbleEventArgs(0.008 * Math.Sin(t / 3), 0.006 * Math.Cos(t / 4)));
        }
    }
}
