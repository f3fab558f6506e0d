// Stand-in for the instrument SDK: the sensor's identity properties (name, model, serial number, firmware).
namespace Brimeto.Ssi.Interfaces.SensorProperties
{
    using System;

    /// <summary>Reads the sensor's properties; null for one the sensor doesn't report.</summary>
    public interface ISsiSensorProperties : ISsiInterface
    {
        T GetProperty<T>(SensorPropertyType<T> propertyType) where T : class;
    }

    /// <summary>Names a sensor property and the type that carries its value.</summary>
    public class SensorPropertyType<T> where T : class
    {
        private readonly string _name;

        public SensorPropertyType(string name)
        {
            _name = name;
        }

        public override string ToString() => _name;
    }

    /// <summary>The properties every sensor may report.</summary>
    public static class SensorPropertyType
    {
        public static readonly SensorPropertyType<ISensorNameProperty> Name = new SensorPropertyType<ISensorNameProperty>("Name");
        public static readonly SensorPropertyType<ISensorModelProperty> Model = new SensorPropertyType<ISensorModelProperty>("Model");
        public static readonly SensorPropertyType<ISensorSerialNumberProperty> SerialNumber = new SensorPropertyType<ISensorSerialNumberProperty>("Serial number");
        public static readonly SensorPropertyType<ISensorFirmwareProperty> Firmware = new SensorPropertyType<ISensorFirmwareProperty>("Firmware");
        public static readonly SensorPropertyType<ISensorFirmwareWarrantyDateProperty> FirmwareWarrantyDate = new SensorPropertyType<ISensorFirmwareWarrantyDateProperty>("Firmware warranty");
    }

    public interface ISensorProperty<T>
    {
        T Value { get; }
    }

    public interface ISensorNameProperty : ISensorProperty<string>
    {
    }

    public interface ISensorModelProperty : ISensorProperty<string>
    {
    }

    public interface ISensorSerialNumberProperty : ISensorProperty<string>
    {
    }

    public interface ISensorFirmwareProperty : ISensorProperty<string>
    {
    }

    public interface ISensorFirmwareWarrantyDateProperty : ISensorProperty<DateTime>
    {
    }
}

namespace Brimeto.Ssi.Interfaces.Gnss.SensorProperties
{
    using Brimeto.Ssi.Interfaces.SensorProperties;

    /// <summary>The properties a GNSS receiver may report.</summary>
    public static class SensorPropertyTypeGnss
    {
        public static readonly SensorPropertyType<ISensorReceiverIdProperty> ReceiverId = new SensorPropertyType<ISensorReceiverIdProperty>("Receiver ID");
        public static readonly SensorPropertyType<ISensorNumberOfChannelsProperty> NumberOfChannels = new SensorPropertyType<ISensorNumberOfChannelsProperty>("Channels");
    }

    public interface ISensorReceiverIdProperty : ISensorProperty<int>
    {
    }

    public interface ISensorNumberOfChannelsProperty : ISensorProperty<int>
    {
    }
}
