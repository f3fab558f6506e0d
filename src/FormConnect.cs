using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
    partial class FormConnect : Form
    {
        /// <summary>
        /// The panels each connection type shows, top to bottom. Types without panels are not
        /// offered.
        /// </summary>
        private static readonly Dictionary<ConnectionType, Func<ISensor, Control>[]> Panels =
            new Dictionary<ConnectionType, Func<ISensor, Control>[]>
            {
                { ConnectionType.Bluetooth, new Func<ISensor, Control>[] { s => new BluetoothControl(s), s => new BluetoothSocketControl(s) } },
                { ConnectionType.Usb, new Func<ISensor, Control>[] { s => new UsbControl(s) } },
                { ConnectionType.BluetoothRadio, new Func<ISensor, Control>[] { s => new BluetoothRadioControl(s) } }
            };

        private readonly ISensor _sensor;

        public FormConnect(ISensor sensor)
        {
            _sensor = sensor;
            WindowState = FormWindowState.Maximized;
            InitializeComponent();

            // Offered in the app's order: the types the sensor supports and that have a panel.
            var supported = _sensor.ListSupportedConnectionTypes();
            foreach (var connectionType in App.SupportedConnectionTypes.Where(t => supported.Contains(t) && Panels.ContainsKey(t)))
            {
                comboBoxConnectionType.Items.Add(connectionType);
            }
            if (comboBoxConnectionType.Items.Count > 0)
            {
                comboBoxConnectionType.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gets the selected connection type.
        /// </summary>
        public ConnectionType ConnectionType
        {
            get { return (ConnectionType)comboBoxConnectionType.SelectedItem; }
        }

        /// <summary>
        /// Gets the parameters of the shown panels, in order, as they are filled in now.
        /// </summary>
        public IEnumerable<IConnectionParameter> ConnectionParameters
        {
            // Each panel is brought to the front as it is added, so Controls holds them bottom first.
            get { return panelParameters.Controls.Cast<Control>().Reverse().Cast<IConnectionControl>().SelectMany(c => c.ConnectionParameters).ToList(); }
        }

        private void ComboBoxConnectionTypeOnSelectedIndexChanged(object sender, EventArgs e)
        {
            while (panelParameters.Controls.Count > 0)
            {
                panelParameters.Controls[0].Dispose();
            }
            foreach (var createPanel in Panels[ConnectionType])
            {
                // Each panel is docked below the one before it.
                Control panel = createPanel(_sensor);
                panel.Dock = DockStyle.Top;
                panelParameters.Controls.Add(panel);
                panel.BringToFront();
            }
        }

        private void ButtonCancelOnClick(object sender, EventArgs e)
        {
            CloseDialog(DialogResult.Cancel);
        }

        private void ButtonConnectOnClick(object sender, EventArgs e)
        {
            CloseDialog(DialogResult.OK);
        }

        private void CloseDialog(DialogResult result)
        {
            DialogResult = result;
            Close();
        }
    }
}
