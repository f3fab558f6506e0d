/*
 * Persists one setting, DriverAssembly, as XML in a file beside the running assembly. Load makes
 * sure the file exists, writing a default with an empty DriverAssembly on first use, and then
 * deserializes it. Save serializes a given instance over the file, and both get the path from
 * GetConfigFilePath.
 */
namespace Brimeto.Ssi.Samples.SampleAppCE
{
    using System.IO;
    using System.Reflection;
    using System.Xml.Serialization;

    public class AppConfig
    {
        private const string ConfigExtension = ".settings.xml";

        private AppConfig()
        {
        }

        public string DriverAssembly { get; set; }

        public static bool Exists()
        {
            string configFilePath = GetConfigFilePath();

            return File.Exists(configFilePath);
        }

        /// <summary>
        /// Load has a side effect: when the file is missing it first calls Save, so the read below
        /// finds the file just written, and a first run yields an empty DriverAssembly.
        /// </summary>
        public static AppConfig Load()
        {
            string configFilePath = GetConfigFilePath();

            if (!Exists())
            {
                Save(new AppConfig { DriverAssembly = string.Empty });
            }

            using (StreamReader reader = new StreamReader(configFilePath))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(AppConfig));
                return (AppConfig)xmlSerializer.Deserialize(reader);
            }
        }

        public static void Save(AppConfig config)
        {
            string configFilePath = GetConfigFilePath();

            // A StreamWriter opened on a path creates the file or truncates an existing one, so
            // Save replaces the whole content rather than merging with it.
            using (StreamWriter writer = new StreamWriter(configFilePath))
            {
                XmlSerializer xmlSerializer = new XmlSerializer(typeof(AppConfig));
                xmlSerializer.Serialize(writer, config);
            }
        }

        private static string GetConfigFilePath()
        {
            // The config path is the assembly path plus ".settings.xml". For example, \Program
            // Files\App\App.exe gives \Program Files\App\App.exe.settings.xml.
            string assemblyCodeBase = Assembly.GetExecutingAssembly().Location;
            string assemblyFileName = Path.GetFileName(assemblyCodeBase);
            string assemblyDirectory = Path.GetDirectoryName(assemblyCodeBase);

            string configFileName = assemblyFileName + ConfigExtension;
            string configFilePath = Path.Combine(assemblyDirectory, configFileName);

            return configFilePath;
        }
    }
}
