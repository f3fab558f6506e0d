/*
 * Shows a sensor's properties as name and value rows in a list view, filled once when the control
 * is built. The constructor asks the sensor properties service for seven property types through
 * AddProperty, and a type whose property comes back null is left out. An exception stops the
 * filling and shows a message box, so rows already added stay and the later ones are missing.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss.SensorProperties;
using Brimeto.Ssi.Interfaces.SensorProperties;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
  internal partial class SensorControl : UserControl
  {
    private readonly ISsiSensorProperties _sensorProperties;

    public SensorControl(ISsiSensorProperties sensorProperties)
    {
      InitializeComponent();

      _sensorProperties = sensorProperties;

      try
      {
        listView.Items.Clear();
        AddProperty<ISensorNameProperty, String>(SensorPropertyType.Name);
        AddProperty<ISensorModelProperty, string>(SensorPropertyType.Model);
        AddProperty<ISensorSerialNumberProperty, string>(SensorPropertyType.SerialNumber);
        AddProperty<ISensorFirmwareProperty, string>(SensorPropertyType.Firmware);
        AddProperty<ISensorReceiverIdProperty, int>(SensorPropertyTypeGnss.ReceiverId);
        // Warranty dates are formatted with ToShortDateString; the other types use the
        // one-argument overload, which formats with ToString.
        AddProperty<ISensorFirmwareWarrantyDateProperty, DateTime>(SensorPropertyType.FirmwareWarrantyDate, (d) => d.ToShortDateString());
        AddProperty<ISensorNumberOfChannelsProperty, int>(SensorPropertyTypeGnss.NumberOfChannels);
      }
      catch (Exception exception)
      {
        MessageBox.Show("Failed to get sensor properties", exception.Message);
      }
    }

    /// <summary>
    /// The constraint ties the property interface to its value type T, so property.Value is typed
    /// and the formatter needs no cast.
    /// </summary>
    private void AddProperty<TSensorProperty, T>(SensorPropertyType<TSensorProperty> propertyType) where TSensorProperty : class, ISensorProperty<T>
    {
      AddProperty<TSensorProperty, T>(propertyType, (d) => d.ToString());
    }

    private void AddProperty<TSensorProperty, T>(SensorPropertyType<TSensorProperty> propertyType, Func<T, string> toStringDelegate) where TSensorProperty : class, ISensorProperty<T>
    {
      // A non-null property adds one row whose first column is propertyType.ToString() and whose
      // second is the formatted Value; a null result adds no row.
      TSensorProperty property = _sensorProperties.GetProperty(propertyType);
      if (property != null)
      {
        listView.Items.Add(new ListViewItem(new[] { propertyType.ToString(), toStringDelegate(property.Value) }));
      }
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

  }
}
