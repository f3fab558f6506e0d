using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Brimeto.Ssi;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.DriverManagement;
using Brimeto.Ssi.Samples.SampleAppCE;
using Brimeto.Ssi.Simulator;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SampleAppCE.Tests
{
    /// <summary>Test helpers: the simulated sensor as the program gets it, and a page's own controls.</summary>
    internal static class Simulator
    {
        public static string DriverPath => typeof(SimulatorDriver).Assembly.Location;

        /// <summary>A sensor from the simulated driver, through the SDK's DriverManager as FormMain gets it.</summary>
        public static ISensor CreateSensor()
        {
            var manager = new DriverManager(IsvDetails.Developer);
            var information = manager.RegisterDriverAssembly(Assembly.LoadFrom(DriverPath))[0];
            return manager.CreateDriver(information).CreateSensor();
        }

        /// <summary>A simulated sensor connected over USB.</summary>
        public static ISensor ConnectedSensor()
        {
            var sensor = CreateSensor();
            var settings = new ConnectionSettings(ConnectionType.Usb, new IConnectionParameter[0]);
            sensor.EndConnect(sensor.BeginConnect(settings, null));
            Assert.Equal(ConnectionState.Connected, sensor.ConnectionState);
            return sensor;
        }

        /// <summary>The page of the configuration, as FormInterface builds it, on a connected simulated sensor.</summary>
        public static Control Page(InterfaceConfiguration configuration, ISensor sensor)
        {
            Assert.True(configuration.IsSupported(sensor));
            var page = configuration.GetUserControl(sensor);
            Assert.NotNull(page);
            return page;
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            var found = parent.Controls.Find(name, true);
            Assert.True(found.Length > 0, "No control named " + name);
            return (T)found[0];
        }

        /// <summary>Clicks the named control as the user would, whether or not it is on screen.</summary>
        public static void Click(Control parent, string name)
        {
            var control = Find<Control>(parent, name);
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { EventArgs.Empty });
        }

        /// <summary>Waits, pumping the UI's messages, until the condition holds; fails after the timeout.</summary>
        public static void WaitUntil(Func<bool> condition, int milliseconds = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.ElapsedMilliseconds < milliseconds, "Timed out waiting");
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }
    }
}
