using Brimeto.Ssi.Interfaces.TotalStation.Corrections;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Panel that shows the air pressure the instrument corrects its distances for and sets a typed one.
    /// </summary>
    internal class PressureControl : SettingControl
    {
        public PressureControl(ISsiPressure pressure)
            : base("pressure", "Pressure (hPa):", () => pressure.Pressure, value => pressure.Pressure = value)
        {
        }
    }
}
