/*
 * Dialog that lets the user pick one of the disconnect modes the sensor supports. The caller shows
 * it, checks the dialog result, and on OK reads DisconnectMode for the chosen mode.
 */
using System;
using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
    partial class FormDisconnect : Form
    {
        private readonly ISensor _sensor;

        public FormDisconnect(ISensor sensor)
        {
            _sensor = sensor;
            WindowState = FormWindowState.Maximized;
            InitializeComponent();

            comboBoxDisconnectMode.Items.Clear();
            // The combo box is bound to the sensor's list, and its DisplayMember makes it show
            // each mode's Name property.
            comboBoxDisconnectMode.DataSource = _sensor.ListSupportedDisconnectModes();
            // Preselects the first mode only when the sensor reports at least one.
            if (comboBoxDisconnectMode.Items.Count > 0)
            {
                comboBoxDisconnectMode.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Gets the selected disconnect mode.
        /// </summary>
        public DisconnectMode DisconnectMode
        {
            get { return (DisconnectMode)comboBoxDisconnectMode.SelectedItem; }
        }

        private void ButtonCancelOnClick(object sender, EventArgs e)
        {
            CloseDialog(DialogResult.Cancel);
        }

        private void ButtonDisconnectOnClick(object sender, EventArgs e)
        {
            CloseDialog(DialogResult.OK);
        }

        private void CloseDialog(DialogResult result)
        {
            // Setting DialogResult before closing lets the code that showed the dialog read which
            // button was pressed.
            DialogResult = result;
            Close();
        }
    }
}
