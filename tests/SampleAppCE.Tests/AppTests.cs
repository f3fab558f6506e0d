using System;
using System.IO;
using System.Windows.Forms;
using Brimeto.Ssi;
using System.Reflection;
using Brimeto.Ssi.Samples.SampleAppCE;
using Xunit;

namespace SampleAppCE.Tests
{
    public class AppTests
    {
        private static string SettingsFile => typeof(AppConfig).Assembly.Location + ".settings.xml";

        /// <summary>Names the simulated driver in the settings file, as the README's start command does.</summary>
        internal static void ConfigureSimulatedDriver()
        {
            var config = AppConfig.Load();
            config.DriverAssembly = Simulator.DriverPath;
            AppConfig.Save(config);
        }

        /// <summary>FormMain's start, through AppConfig and the DriverManager, with no dialog.</summary>
        internal static FormMain StartFormMain()
        {
            ConfigureSimulatedDriver();
            var form = new FormMain();
            form.Show();
            // The first activation loads the driver; a bare X server without a window manager
            // activates no window, so the test activates it as a window manager would.
            typeof(Form).GetMethod("OnActivated", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { EventArgs.Empty });
            return form;
        }

        internal static ISensor SensorOf(FormMain form)
        {
            return (ISensor)typeof(FormMain).GetField("_sensor", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        [Fact]
        public void StartLoadsTheDriverNamedInTheSettingsFile()
        {
            using (var form = StartFormMain())
            {
                Assert.Equal("SimulatedSensor", SensorOf(form).GetType().Name);
                Assert.Equal("SSI - Sample App", form.Text);
                Assert.Equal("Not connected", Simulator.Find<Label>(form, "labelStatus").Text);
            }
        }

        [Fact]
        public void FirstLoadWritesEmptySettingsAndSavedDriverComesBack()
        {
            File.Delete(SettingsFile);
            Assert.Equal(string.Empty, AppConfig.Load().DriverAssembly);
            Assert.True(AppConfig.Exists());

            ConfigureSimulatedDriver();
            Assert.Equal(Simulator.DriverPath, AppConfig.Load().DriverAssembly);
        }
    }
}
