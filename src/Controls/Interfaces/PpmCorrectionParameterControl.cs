using Brimeto.Ssi.Interfaces.TotalStation.Corrections;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that shows the PPM correction the instrument applies to its distances and sets a typed one.
    /// </summary>
    internal class PpmCorrectionParameterControl : SettingControl
    {
        public PpmCorrectionParameterControl(ISsiPpmCorrectionParameter ppm)
            : base("PPM", "PPM:", () => ppm.Ppm, value => ppm.Ppm = value)
        {
        }
    }
}
