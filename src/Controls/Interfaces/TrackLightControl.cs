using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that switches the track light on and off and shows whether it is on.
    /// </summary>
    internal class TrackLightControl : SettingControl
    {
        public TrackLightControl(ISsiTrackLight trackLight)
            : base("track light", "Track Light:", () => trackLight.Enabled, value => trackLight.Enabled = value)
        {
        }
    }
}
