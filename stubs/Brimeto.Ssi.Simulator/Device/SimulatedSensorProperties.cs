// Simulated instrument: its identity as sensor properties.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using Brimeto.Ssi.Interfaces.Gnss.SensorProperties;
    using Brimeto.Ssi.Interfaces.SensorProperties;

    public class SimulatedSensorProperties : ISsiSensorProperties
    {
        private readonly Dictionary<object, object> _properties = new Dictionary<object, object>
        {
            { SensorPropertyType.Name, new NameProperty { Value = SimulatedInstrument.Name } },
            { SensorPropertyType.Model, new ModelProperty { Value = "SIM-1" } },
            { SensorPropertyType.SerialNumber, new SerialNumberProperty { Value = SimulatedInstrument.SerialNumber } },
            { SensorPropertyType.Firmware, new FirmwareProperty { Value = "1.2.0" } },
            { SensorPropertyType.FirmwareWarrantyDate, new WarrantyProperty { Value = new DateTime(2030, 6, 30) } },
            { SensorPropertyTypeGnss.ReceiverId, new ReceiverIdProperty { Value = 4711 } },
            { SensorPropertyTypeGnss.NumberOfChannels, new ChannelsProperty { Value = 220 } },
        };

        public SimulatedSensorProperties(SimulatedInstrument instrument)
        {
        }

        public T GetProperty<T>(SensorPropertyType<T> propertyType) where T : class
        {
            _properties.TryGetValue(propertyType, out object property);
            return property as T;
        }

        private class Property<T>
        {
            public T Value { get; set; }
        }

        private class NameProperty : Property<string>, ISensorNameProperty { }

        private class ModelProperty : Property<string>, ISensorModelProperty { }

        private class SerialNumberProperty : Property<string>, ISensorSerialNumberProperty { }

        private class FirmwareProperty : Property<string>, ISensorFirmwareProperty { }

        private class WarrantyProperty : Property<DateTime>, ISensorFirmwareWarrantyDateProperty { }

        private class ReceiverIdProperty : Property<int>, ISensorReceiverIdProperty { }

        private class ChannelsProperty : Property<int>, ISensorNumberOfChannelsProperty { }
    }
}
