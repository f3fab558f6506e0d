// Stand-in for the instrument SDK: the configuration of an instrument's radio.
namespace Brimeto.Ssi.Interfaces.RadioConfiguration
{
    using System;

    public interface ISsiRadioConfiguration : ISsiInterface
    {
        IAsyncResult BeginGetRadioSettings(AsyncCallback callback);

        RadioSettings EndGetRadioSettings(IAsyncResult asyncResult);

        IAsyncResult BeginSetRadioSettings(RadioSettings settings, AsyncCallback callback);

        void EndSetRadioSettings(IAsyncResult asyncResult);
    }

    /// <summary>The radio's channel and network ID.</summary>
    public class RadioSettings
    {
        public RadioSettings(int channel, int networkId)
        {
            Channel = channel;
            NetworkId = networkId;
        }

        public int Channel { get; }

        public int NetworkId { get; }
    }
}
