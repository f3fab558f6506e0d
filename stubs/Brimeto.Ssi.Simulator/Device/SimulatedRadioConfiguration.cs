// Simulated instrument: the radio's channel and network ID, kept as set.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using Brimeto.Ssi.Interfaces.RadioConfiguration;
    using Brimeto.Ssi.Sensors;

    public class SimulatedRadioConfiguration : ISsiRadioConfiguration
    {
        private RadioSettings _settings = new RadioSettings(1, 1);

        public SimulatedRadioConfiguration(SimulatedInstrument instrument)
        {
        }

        public IAsyncResult BeginGetRadioSettings(AsyncCallback callback) => AsyncOperation.Run(() => _settings, callback);

        public RadioSettings EndGetRadioSettings(IAsyncResult asyncResult) => AsyncOperation.End<RadioSettings>(asyncResult);

        public IAsyncResult BeginSetRadioSettings(RadioSettings settings, AsyncCallback callback)
        {
            return AsyncOperation.Run(() => _settings = settings, callback);
        }

        public void EndSetRadioSettings(IAsyncResult asyncResult) => AsyncOperation.End<RadioSettings>(asyncResult);
    }
}
