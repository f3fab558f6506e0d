// Stand-in for the instrument SDK: finds the drivers in a driver assembly and creates them.
namespace Brimeto.Ssi.DriverManagement
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>A driver: the entry point of a driver assembly, which creates the sensor it drives.</summary>
    public interface IDriver
    {
        ISensor CreateSensor();
    }

    public interface IDriverManager
    {
        IList<DriverInformation> RegisterDriverAssembly(Assembly assembly);

        IDriver CreateDriver(DriverInformation driverInformation);
    }

    /// <summary>Who uses the driver manager.</summary>
    public class IsvDetails
    {
        public static readonly IsvDetails Developer = new IsvDetails("Developer");

        private IsvDetails(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }

    public class DriverInformation
    {
        internal DriverInformation(Type driverType)
        {
            DriverType = driverType;
            Name = driverType.FullName;
        }

        public string Name { get; }

        internal Type DriverType { get; }
    }

    public class DriverManager : IDriverManager
    {
        private readonly List<DriverInformation> _drivers = new List<DriverInformation>();

        public DriverManager(IsvDetails isvDetails)
        {
            IsvDetails = isvDetails;
        }

        public IsvDetails IsvDetails { get; }

        /// <summary>Registers the assembly's public driver classes, in the order the assembly declares them.</summary>
        public IList<DriverInformation> RegisterDriverAssembly(Assembly assembly)
        {
            var found = assembly.GetExportedTypes()
                .Where(t => t.IsClass && !t.IsAbstract && typeof(IDriver).IsAssignableFrom(t) && t.GetConstructor(Type.EmptyTypes) != null)
                .Select(t => new DriverInformation(t))
                .ToList();
            _drivers.AddRange(found);
            return found;
        }

        public IDriver CreateDriver(DriverInformation driverInformation)
        {
            if (!_drivers.Contains(driverInformation))
            {
                throw new ArgumentException("The driver " + driverInformation.Name + " is not registered.");
            }
            return (IDriver)Activator.CreateInstance(driverInformation.DriverType);
        }
    }
}
