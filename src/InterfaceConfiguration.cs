/*
 * Maps each sensor capability in the sample UI to the SSI interface types it needs and to the
 * Windows Forms control that displays them. A caller picks one of the static entries and calls
 * IsSupported, which asks the sensor for every listed interface. It then calls GetUserControl,
 * which fetches those same interfaces and passes them, in listed order, to the control's matching
 * constructor. Both paths go through InvokeInterface, which uses reflection to find the
 * parameterless generic GetInterface method on ISsiInterfaceProvider and calls it on the sensor.
 * The entry fields are readonly references, but their properties have public setters and are
 * shared by all callers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Calibration;
using Brimeto.Ssi.Interfaces.Display;
using Brimeto.Ssi.Interfaces.Gnss.Antenna;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;
using Brimeto.Ssi.Interfaces.Gnss.NMEAOutput;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Interfaces.Gnss.RtxQuickStart;
using Brimeto.Ssi.Interfaces.Gnss.Satellites;
using Brimeto.Ssi.Interfaces.Joystick;
using Brimeto.Ssi.Interfaces.Power;
using Brimeto.Ssi.Interfaces.RadioConfiguration;
using Brimeto.Ssi.Interfaces.Servo;
using Brimeto.Ssi.Interfaces.ServiceInfo;
using Brimeto.Ssi.Interfaces.SensorProperties;
using Brimeto.Ssi.Interfaces.Tilt;
using Brimeto.Ssi.Interfaces.TotalStation;
using Brimeto.Ssi.Interfaces.TotalStation.Corrections;
using Brimeto.Ssi.Interfaces.TotalStation.Observations;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;
using System.Windows.Forms;
using Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
    /// <summary>
    /// Descriptor that pairs a display name and a control type with the interfaces that control's
    /// constructor takes; the static fields below are the fixed set of descriptors.
    /// </summary>
    class InterfaceConfiguration
    {
        /// <summary>
        /// Label for the entry as shown to the user; it is not used for lookup here.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Must be a Control subclass with a public constructor whose parameter types match
        /// Interfaces in the same order, or GetUserControl throws ApplicationException.
        /// </summary>
        public System.Type UserControl { get; set; }
        /// <summary>
        /// Order matters: it is both the order in which the sensor is queried and the constructor
        /// signature looked up by GetConstructor.
        /// </summary>
        public System.Type[] Interfaces { get; set; }
        /// <summary>
        /// None of the shown entries set this, so it is null for each of them unless assigned
        /// later.
        /// </summary>
        public Icon Icon { get; set; }

        /// <summary>
        /// Single-interface entry: the sensor must expose ISsiPower, and PowerControl is built with
        /// that one instance.
        /// </summary>
        public static readonly InterfaceConfiguration Power = new InterfaceConfiguration
        {
            Name = "Power",
            Interfaces = new[] { typeof(ISsiPower) },
            UserControl = typeof(PowerControl)
        };

        public static readonly InterfaceConfiguration Sensor = new InterfaceConfiguration
        {
            Name = "Sensor",
            Interfaces = new[] { typeof(ISsiSensorProperties) },
            UserControl = typeof(SensorControl),
        };

        public static readonly InterfaceConfiguration Joystick = new InterfaceConfiguration
        {
            Name = "Joystick",
            Interfaces = new[] { typeof(ISsiJoystick) },
            UserControl = typeof(JoystickControl),
        };

        public static readonly InterfaceConfiguration PpmCorrectionParameter = new InterfaceConfiguration
        {
            Name = "PPM Correction",
            Interfaces = new[] { typeof(ISsiPpmCorrectionParameter) },
            UserControl = typeof(PpmCorrectionParameterControl),
        };

        public static readonly InterfaceConfiguration Pressure = new InterfaceConfiguration
        {
            Name = "Pressure",
            Interfaces = new[] { typeof(ISsiPressure) },
            UserControl = typeof(PressureControl),
        };

        public static readonly InterfaceConfiguration Servo = new InterfaceConfiguration
        {
            Name = "Servo",
            Interfaces = new[] { typeof(ISsiServo) },
            UserControl = typeof(ServoControl),
        };

        public static readonly InterfaceConfiguration Face = new InterfaceConfiguration
        {
            Name = "Face",
            Interfaces = new[] { typeof(ISsiFace) },
            UserControl = typeof(FaceControl),
        };

        public static readonly InterfaceConfiguration Reticle = new InterfaceConfiguration
        {
            Name = "Reticle",
            Interfaces = new[] { typeof(ISsiReticle) },
            UserControl = typeof(ReticleControl),
        };

        public static readonly InterfaceConfiguration Targets = new InterfaceConfiguration
        {
            Name = "Targets",
            Interfaces = new[] { typeof(ISsiTargets) },
            UserControl = typeof(TargetsControl),
        };

        public static readonly InterfaceConfiguration TiltCompensator = new InterfaceConfiguration
        {
            Name = "Tilt Compensator",
            Interfaces = new[] { typeof(ISsiTiltCompensator) },
            UserControl = typeof(TiltCompensatorControl),
        };

        public static readonly InterfaceConfiguration Tilt = new InterfaceConfiguration
        {
            Name = "Tilt",
            Interfaces = new[] { typeof(ISsiTilt) },
            UserControl = typeof(TiltControl),
        };

        public static readonly InterfaceConfiguration Tracking = new InterfaceConfiguration
        {
            Name = "Tracking",
            Interfaces = new[] { typeof(ISsiTracking) },
            UserControl = typeof(TrackingControl),
        };

        public static readonly InterfaceConfiguration TrackLight = new InterfaceConfiguration
        {
            Name = "Track Light",
            Interfaces = new[] { typeof(ISsiTrackLight) },
            UserControl = typeof(TrackLightControl),
        };

        /// <summary>
        /// Two-interface entry: it is supported only if the sensor returns both ISsiMeasurement and
        /// ISsiTargets, and MeasurementControl needs a constructor taking them in that order.
        /// </summary>
        public static readonly InterfaceConfiguration Measurement = new InterfaceConfiguration
        {
            Name = "Measurement",
            Interfaces = new[] { typeof(ISsiMeasurement), typeof(ISsiTargets) },
            UserControl = typeof(MeasurementControl),
        };

        public static readonly InterfaceConfiguration Search = new InterfaceConfiguration
        {
            Name = "Search",
            Interfaces = new[] { typeof(ISsiSearch), typeof(ISsiTargets) },
            UserControl = typeof(SearchControl),
        };

        public static readonly InterfaceConfiguration IdleAngles = new InterfaceConfiguration
        {
            Name = "Idle Angles",
            Interfaces = new[] { typeof(ISsiIdleAngles) },
            UserControl = typeof(IdleAnglesControl),
        };

        public static readonly InterfaceConfiguration Corrections = new InterfaceConfiguration
        {
            Name = "Corrections",
            Interfaces = new[] { typeof(ISsiCorrectionValues) },
            UserControl = typeof(CorrectionsControl),
        };

        public static readonly InterfaceConfiguration ServiceInfo = new InterfaceConfiguration
        {
            Name = "Service Info",
            Interfaces = new[] { typeof(ISsiServiceInfo) },
            UserControl = typeof(ServiceInfoControl),
        };

        public static readonly InterfaceConfiguration RadioConfig = new InterfaceConfiguration
        {
            Name = "Radio Config",
            Interfaces = new[] { typeof(ISsiRadioConfiguration) },
            UserControl = typeof(RadioConfigurationControl),
        };

        public static readonly InterfaceConfiguration Antenna = new InterfaceConfiguration
        {
            Name = "Antenna",
            Interfaces = new [] { typeof(ISsiAntenna) },
            UserControl = typeof(AntennaControl),
        };

        public static readonly InterfaceConfiguration ElectronicBubble = new InterfaceConfiguration
        {
            Name = "Electronic Bubble",
            Interfaces = new [] { typeof(ISsiElectronicBubbleBeta) },
            UserControl = typeof(ElectronicBubbleControl),
        };

        /// <summary>
        /// Position data comes from the separate ISsiPositioning interface, so RTKSurveyControl
        /// receives both, and IsSupported returns false when either is missing.
        /// </summary>
        public static readonly InterfaceConfiguration RtkSurvey = new InterfaceConfiguration
        {
            Name = "RtkSurvey",
            Interfaces = new[] { typeof(ISsiRtkSurvey), typeof(ISsiPositioning) },
            UserControl = typeof(RTKSurveyControl),
        };

        public static readonly InterfaceConfiguration RtxQuickStart = new InterfaceConfiguration
        {
            Name = "RtxQuickStart",
            Interfaces = new[] { typeof(ISsiRtxQuickStartBeta), typeof(ISsiPositioning) },
            UserControl = typeof(RtxQuickStartControl),
        };

        public static readonly InterfaceConfiguration Positioning = new InterfaceConfiguration
        {
            Name = "Positioning",
            Interfaces = new[] { typeof(ISsiPositioning) },
            UserControl = typeof(PositioningControl),
        };

        public static readonly InterfaceConfiguration Satellites = new InterfaceConfiguration
        {
            Name = "Satellites",
            Interfaces = new[] { typeof(ISsiSatellites) },
            UserControl = typeof(SatellitesControl),
        };

        public static readonly InterfaceConfiguration NmeaOutputBeta = new InterfaceConfiguration
        {
            Name = "NmeaOutputBeta",
            Interfaces = new[] { typeof(ISsiNmeaOutputBeta) },
            UserControl = typeof(NmeaOutputBetaControl),
        };

        public static readonly InterfaceConfiguration ServoFocus = new InterfaceConfiguration
        {
            Name = "ServoFocus",
            Interfaces = new[] { typeof(ISsiServoFocus) },
            UserControl = typeof(ServoFocusControl),
        };

        public static readonly InterfaceConfiguration Calibration = new InterfaceConfiguration
        {
            Name = "Calibration",
            Interfaces = new[] { typeof(ISsiCalibration) },
            UserControl = typeof(CalibrationControl),
        };

        public static readonly InterfaceConfiguration Display = new InterfaceConfiguration
        {
            Name = "Display",
            Interfaces = new[] { typeof(ISsiDisplayBeta) },
            UserControl = typeof(DisplayControl),
        };

        /// <summary>
        /// Returns true only when every listed interface resolves to a non-null ISsiInterface; an
        /// empty Interfaces array yields true.
        /// </summary>
        public bool IsSupported(ISensor sensor)
        {
            // Uses & rather than &&, so every interface is still requested after one comes back
            // null; for Search, if ISsiSearch is null, ISsiTargets is still queried and the result
            // is false.
            return Interfaces.Aggregate(true, (current, interfaceType) => current & (InvokeInterface(sensor, interfaceType) != null));
        }

        /// <summary>
        /// Returns a new control wired to this sensor's interfaces, or null if the control's
        /// constructor throws. Call IsSupported first, because unsupported interfaces are passed in
        /// as null here rather than rejected.
        /// </summary>
        public Control GetUserControl(ISensor sensor)
        {
            // Filled in the same order as Interfaces, so each argument lines up with the
            // constructor parameter in the same position.
            var interfaces = new List<ISsiInterface>();
            foreach(var interfaceType in Interfaces)
            {
                interfaces.Add(InvokeInterface(sensor, interfaceType));
            }
            // Looks up the constructor by the listed parameter types, for example
            // typeof(ISsiMeasurement) then typeof(ISsiTargets) for Measurement; a constructor that
            // takes them in another order is not found.
            var constructor = UserControl.GetConstructor(Interfaces);
            if (constructor == null)
            {
                throw new ApplicationException("No suitable constructor found for associated user control.");
            }
            try
            {
                // Reflection wraps any exception thrown inside the constructor in
                // TargetInvocationException, which is caught below; a failed cast to Control is
                // not caught and propagates.
                var args = interfaces.ToArray();
                return (Control)constructor.Invoke(args);
            }
            catch(System.Reflection.TargetInvocationException e)
            {
                // Prefers the inner exception's message, because that is the one the control's
                // constructor raised.
                var errormsg = (e.InnerException != null) ? e.InnerException.Message : e.Message;

                // Blocks on a modal box before returning null, so the caller must handle a null
                // control.
                MessageBox.Show( errormsg, "Could not create control");
            }
            return null;
        }

        /// <summary>
        /// Resolves one interface from the sensor by calling
        /// ISsiInterfaceProvider.GetInterface&lt;T&gt;() with T bound at run time to interfaceType;
        /// returns null when the call yields null or an object that is not an ISsiInterface.
        /// </summary>
        public ISsiInterface InvokeInterface(ISensor sensor, Type interfaceType)
        {
            // The reflection lookup is repeated on every call; nothing is cached between calls.
            var methods = typeof(ISsiInterfaceProvider).GetMethods();
            System.Reflection.MethodInfo method = null;
            foreach (var m in methods)
            {
                // GetInterface may have several overloads, so each one is closed over
                // interfaceType and only the first that takes no arguments is kept.
                if (m.Name != "GetInterface") continue;
                var genericMethod = m.MakeGenericMethod(interfaceType);
                if (genericMethod.GetParameters().Any()) continue;
                method = genericMethod;
                break;
            }
            // The sensor is the invocation target, so it must be an instance implementing
            // ISsiInterfaceProvider; no arguments are passed because the chosen overload takes
            // none.
            return method.Invoke(sensor, null) as ISsiInterface;
        }
    }
}
