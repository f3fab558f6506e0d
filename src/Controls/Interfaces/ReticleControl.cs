using Brimeto.Ssi.Interfaces.TotalStation;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that switches the reticle illumination on and off and shows whether it is on.
    /// </summary>
    internal class ReticleControl : SettingControl
    {
        public ReticleControl(ISsiReticle reticle)
            : base("reticle illumination", "Reticle Light:", () => reticle.Enabled, value => reticle.Enabled = value)
        {
        }
    }
}
