/*
 * Shows a device's power state. Internal batteries fill a list box, and the selected battery's
 * level, state and charging state fill three read-only text boxes, while a fourth box describes
 * the current power source. The constructor fills the list, selects the first entry and shows the
 * current source. After that, a change of selection or the device's CurrentPowerSourceChanged
 * event refreshes the boxes, with UI access routed through SafeInvoke. Dispose removes the event
 * handler.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Power;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    ///     The UI control used to view battery level and power source.
    /// </summary>
    internal partial class PowerControl : UserControl
    {
        #region Private Members

        #region Private Fields

        private readonly ISsiPower _power;

        #endregion Private Fields

        #region Private Methods

        #region Event Handlers

        private void PowerOnCurrentPowerSourceChanged(object sender, PowerSourceEventArgs e)
        {
            // Once the control is disposed, the event is ignored and the controls are left alone.
            if (IsDisposed)
            {
                return;
            }

            // Refreshes the selected battery's details as well as the current source text.
            UpdateSelectedBattery();
            SetCurrent(_power.CurrentPowerSource);
        }

        private void ListBoxBatteriesOnSelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateSelectedBattery();
        }

        /// <summary>
        ///     Sets the current battery or external power object to display
        /// </summary>
        /// <param name="source">The current power source.</param>
        private void SetCurrent(IPowerSource source)
        {
            // Stays "unknown" when the source is neither an internal battery nor external power,
            // including when it is null. A source implementing both is shown as external power,
            // since that check comes second.
            var text = "unknown";

            var battery = source as IInternalBattery;

            if (battery != null)
            {
                text = string.Format("Battery: {0}, {1}", battery.Name, battery.State);
            }

            var external = source as IExternalPower;

            if (external != null)
            {
                text = string.Format("{0}, {1}", external.Name, external.State);
            }

            textBoxCurrent.SafeInvoke(() => textBoxCurrent.Text = text);
        }

        /// <summary>
        ///     Gets the selected battery and sets the data in the UI.
        /// </summary>
        private void UpdateSelectedBattery()
        {
            IInternalBattery selectedBattery = null;
            // Reads the selected item through SafeInvoke into a captured local, which is then
            // checked.
            listBoxBatteries.SafeInvoke(() => selectedBattery = listBoxBatteries.SelectedItem as IInternalBattery);

            // With no selection, as with an empty battery list, the detail boxes keep their
            // previous text.
            if (selectedBattery == null)
            {
                return;
            }

            this.SafeInvoke(() =>
                {
                    textBoxLevel.Text = Units.Percentage.Format(selectedBattery.Level);
                    textBoxState.Text = selectedBattery.State.ToString();
                    textBoxCharging.Text = selectedBattery.ChargingState.ToString();
                });
        }

        #endregion Event Handlers

        #endregion Private Methods

        #endregion Private Members

        #region Public Methods

        /// <summary>
        ///     Initializes a new PowerControl.
        /// </summary>
        public PowerControl(ISsiPower power)
        {
            _power = power;

            InitializeComponent();

            power.CurrentPowerSourceChanged += PowerOnCurrentPowerSourceChanged;

            // Only internal batteries are listed; DisplayMember "Name" decides the text shown for
            // each one.
            foreach (var battery in _power.GetPowerSources<IInternalBattery>())
            {
                listBoxBatteries.Items.Add(battery);
            }

            if (listBoxBatteries.Items.Count > 0)
            {
                // Selecting the first battery raises SelectedIndexChanged, which fills the detail
                // boxes.
                listBoxBatteries.SelectedIndex = 0;
            }

            SetCurrent(_power.CurrentPowerSource);
        }

        #endregion Public Methods

        #region Protected Methods

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes so the power object stops calling into this control.
                _power.CurrentPowerSourceChanged -= PowerOnCurrentPowerSourceChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Protected Methods
    }
}
