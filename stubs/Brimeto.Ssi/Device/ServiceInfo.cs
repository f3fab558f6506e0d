// Stand-in for the instrument SDK: the instrument's service information.
namespace Brimeto.Ssi.Interfaces.ServiceInfo
{
    using System.Collections.Generic;

    /// <summary>Reads the instrument's service information as named values.</summary>
    public interface ISsiServiceInfo : ISsiInterface
    {
        IList<ServiceInfoItem> GetServiceInfo();
    }

    public class ServiceInfoItem
    {
        public ServiceInfoItem(string name, string value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; }

        public string Value { get; }
    }
}
