/*
 * Holds the sample application's fixed settings and its way into the UI: a display title, a list
 * of sensor interface configurations and a list of connection types, each a static property, plus
 * Run, which starts the message loop on a new FormMain. Both lists are plain arrays built again on
 * every property read, so no caller can change a shared copy.
 */
namespace Brimeto.Ssi.Samples.SampleAppCE
{
    using System.Collections.Generic;
    using System.Windows.Forms;

    using Brimeto.Ssi.Connection;
    using Brimeto.Ssi.Interfaces;

    internal class App
    {
        public static string Title => "SSI";

        /// <summary>
        /// Each read returns a new array in the order written here, so anything built from it
        /// follows that order.
        /// </summary>
        public static IEnumerable<InterfaceConfiguration> Interfaces =>
            new[]
            {
                InterfaceConfiguration.Sensor,
                InterfaceConfiguration.ServiceInfo,
                InterfaceConfiguration.Power,
                InterfaceConfiguration.PpmCorrectionParameter,
                InterfaceConfiguration.Pressure,
                InterfaceConfiguration.TrackLight,
                InterfaceConfiguration.Reticle,
                InterfaceConfiguration.Calibration,
                InterfaceConfiguration.ServoFocus,
                InterfaceConfiguration.Servo,
                InterfaceConfiguration.Joystick,
                InterfaceConfiguration.IdleAngles,
                InterfaceConfiguration.Face,
                InterfaceConfiguration.Targets,
                InterfaceConfiguration.TiltCompensator,
                InterfaceConfiguration.Tilt,
                InterfaceConfiguration.Tracking,
                InterfaceConfiguration.Measurement,
                InterfaceConfiguration.Search,
                InterfaceConfiguration.Corrections,
                InterfaceConfiguration.RadioConfig,
                InterfaceConfiguration.Antenna,
                InterfaceConfiguration.ElectronicBubble,
                InterfaceConfiguration.RtkSurvey,
                InterfaceConfiguration.RtxQuickStart,
                InterfaceConfiguration.Positioning,
                InterfaceConfiguration.Satellites,
                InterfaceConfiguration.NmeaOutputBeta,
                InterfaceConfiguration.Display
            };

        /// <summary>
        /// Like Interfaces, this is a fresh array on every read; it lists eight connection types.
        /// </summary>
        public static IEnumerable<ConnectionType> SupportedConnectionTypes =>
            new[]
            {
                ConnectionType.Bluetooth,
                ConnectionType.Usb,
                ConnectionType.WiFi,
                ConnectionType.BluetoothRadio,
                ConnectionType.CompactFlash,
                ConnectionType.Serial,
                ConnectionType.RebexSsh,
                ConnectionType.TcpIp
            };

        /// <summary>
        /// Blocks until the main form's message loop ends, so code after a call to Run only
        /// executes once that form has closed.
        /// </summary>
        public void Run()
        {
            Application.Run(new FormMain());
        }
    }
}
