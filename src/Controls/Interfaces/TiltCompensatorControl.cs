using Brimeto.Ssi.Interfaces.Tilt;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that switches the tilt compensator on and off and shows whether it is on.
    /// </summary>
    internal class TiltCompensatorControl : SettingControl
    {
        public TiltCompensatorControl(ISsiTiltCompensator compensator)
            : base("tilt compensator", "Compensator:", () => compensator.Enabled, value => compensator.Enabled = value)
        {
        }
    }
}
