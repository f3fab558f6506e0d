/*
 * Drives the sample app's main form through connecting to and disconnecting from the simulated
 * instrument, and checks the status label, the Connect button's text and the page list as the
 * sensor's thread updates them. Dialogs that a click opens are answered ahead of time. Answer
 * hooks Application.Idle, and once a visible form of the wanted type is open, it unhooks and fills
 * that form in. Connect uses this to complete the connection dialog before it clicks the main
 * form's Connect button. Further tests cover a wrong PIN, stopping an attempt, a cancelled
 * disconnect while the link is down, and disposal of a page when its window closes.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Brimeto.Ssi.Connection;
using Brimeto.Ssi.Samples.SampleAppCE;
using Brimeto.Ssi.Simulator;
using Xunit;

namespace SampleAppCE.Tests
{
    public class ConnectionTests
    {
        /// <summary>Answers the next dialog of that type when it is shown, as the user would.</summary>
        private static void Answer<TForm>(Action<TForm> answer) where TForm : Form
        {
            // idle starts as null so the lambda can name itself and later remove itself from
            // Application.Idle.
            EventHandler idle = null;
            idle = (s, e) =>
            {
                var form = Application.OpenForms.OfType<TForm>().FirstOrDefault(f => f.Visible);
                // Idle fires again and again, so until the dialog is visible the handler just
                // waits for the next idle.
                if (form == null)
                    return;
                // Unhooked before answer runs, so the handler answers one dialog only, even if
                // answer itself pumps messages.
                Application.Idle -= idle;
                answer(form);
            };
            // Registered before the caller's click, so the handler is already in place when the
            // dialog is shown.
            Application.Idle += idle;
        }

        /// <summary>Waits for the message box with that title and closes it.</summary>
        private static void CloseMessageBox(string title)
        {
            Form box = null;
            // ToList takes a copy of OpenForms before the search, and the predicate assigns box so
            // it can be used once the wait ends.
            Simulator.WaitUntil(() => (box = Application.OpenForms.Cast<Form>().ToList().FirstOrDefault(f => f.Text == title)) != null);
            // Closed through Invoke, on the thread that owns the box.
            box.Invoke(new Action(box.Close));
        }

        private static string Status(FormMain form) => Simulator.Find<Label>(form, "labelStatus").Text;

        /// <summary>
        /// pin defaults to the simulated instrument's PIN, and WrongPinFails passes a different
        /// one.
        /// </summary>
        private static void Connect(FormMain form, ConnectionType type, string pin = SimulatedInstrument.Pin)
        {
            Answer<FormConnect>(dialog =>
            {
                var combo = Simulator.Find<ComboBox>(dialog, "comboBoxConnectionType");
                combo.SelectedItem = type;
                var panel = dialog.Controls.Find("panelParameters", true)[0];
                // Checks that the chosen type's parameter controls are shown: two for Bluetooth,
                // one for each other type.
                Assert.Equal(type == ConnectionType.Bluetooth ? 2 : 1, panel.Controls.Count);
                if (type == ConnectionType.Bluetooth)
                {
                    // A device picked from the discovered list fills in the socket's address.
                    var devices = Simulator.Find<ListView>(dialog, "listViewDevList");
                    // Waits until discovery lists both devices. Selecting the second one (index 1)
                    // must copy its address into txtAddress.
                    Simulator.WaitUntil(() => devices.Items.Count == 2);
                    devices.Items[1].Selected = true;
                    Assert.Equal("00:11:22:33:44:66", Simulator.Find<TextBox>(dialog, "txtAddress").Text);
                }
                if (type == ConnectionType.BluetoothRadio)
                {
                    var addresses = Simulator.Find<ComboBox>(dialog, "comboBoxAddress");
                    Simulator.WaitUntil(() => addresses.Items.Count == 2);
                    addresses.SelectedIndex = 0;
                }
                Simulator.Find<TextBox>(dialog, "textBoxPIN").Text = pin;
                Simulator.Find<TextBox>(dialog, "textBoxSN").Text = SimulatedInstrument.SerialNumber;
                // The dialog's ConnectionType property must follow the combo box selection.
                Assert.Equal(type, dialog.ConnectionType);
                Simulator.Click(dialog, "buttonConnect");
            });
            // This click opens the dialog. The Idle handler queued above then fills it in and
            // presses the dialog's own Connect.
            Simulator.Click(form, "buttonConnect");
        }

        [Theory]
        [InlineData(ConnectionType.Bluetooth)]
        [InlineData(ConnectionType.Usb)]
        [InlineData(ConnectionType.BluetoothRadio)]
        public void ConnectListsThePagesAndEachModeDisconnects(ConnectionType type)
        {
            using (var form = AppTests.StartFormMain())
            {
                var sensor = AppTests.SensorOf(form);
                // One connect and disconnect cycle runs for each mode the sensor lists, all on the
                // same form, so every cycle after the first also checks that the form can
                // reconnect.
                foreach (var mode in sensor.ListSupportedDisconnectModes())
                {
                    Connect(form, type);
                    // Right after Connect returns, before the sensor's thread reports the result,
                    // the status still shows the attempt.
                    Assert.Equal("Connecting ...", Status(form));
                    var pages = Simulator.Find<ListView>(form, "listViewInterfaces");
                    // The sensor's thread sets the status, then the button's text, then the page list.
                    Simulator.WaitUntil(() => pages.Items.Count > 0);
                    // The page list is filled last, so once it has entries the status and button
                    // text are already final.
                    Assert.Equal("Connected: " + SimulatedInstrument.Name, Status(form));
                    Assert.Equal("Disconnect", Simulator.Find<Button>(form, "buttonConnect").Text);
                    // The list holds one entry per configuration in App.Interfaces.
                    Assert.Equal(App.Interfaces.Count(), pages.Items.Count);

                    Answer<FormDisconnect>(dialog =>
                    {
                        Simulator.Find<ComboBox>(dialog, "comboBoxDisconnectMode").SelectedItem = mode;
                        // Same, not Equal: the dialog must return the exact mode object that was
                        // picked.
                        Assert.Same(mode, dialog.DisconnectMode);
                        Simulator.Click(dialog, "buttonDisconnect");
                    });
                    Simulator.Click(form, "buttonConnect");
                    Simulator.WaitUntil(() => Status(form) == "Not connected");
                    // After the disconnect the page list must be emptied.
                    Assert.Empty(pages.Items);
                }
            }
        }

        [Fact]
        public void CancelledDisconnectKeepsTheLinkDown()
        {
            using (var form = AppTests.StartFormMain())
            {
                Connect(form, ConnectionType.Usb);
                // The page list is the last update the sensor's thread makes for Connected.
                Simulator.WaitUntil(() => Simulator.Find<ListView>(form, "listViewInterfaces").Items.Count > 0);
                Assert.Equal("Connected: " + SimulatedInstrument.Name, Status(form));
                // The sensor reports that the link to the instrument is down.
                typeof(FormMain).GetMethod("SensorOnConnectionStateChanged", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(form, new object[] { AppTests.SensorOf(form), new ConnectionStateChangedEventArgs(ConnectionState.LinkDown) });
                // The reflected call runs the private handler on the test's thread, so the status
                // has already changed when it returns.
                Assert.Equal("Link down", Status(form));

                Answer<FormDisconnect>(dialog => Simulator.Click(dialog, "buttonCancel"));
                Simulator.Click(form, "buttonConnect");
                // A cancelled disconnect dialog leaves the state as it was, so the status still
                // reads "Link down".
                Assert.Equal("Link down", Status(form));
            }
        }

        [Fact]
        public void StopEndsTheAttempt()
        {
            using (var form = AppTests.StartFormMain())
            {
                Connect(form, ConnectionType.Usb);
                // A second click while the attempt is running stops it, and the app reports this
                // in a "Connect failed" message box.
                Simulator.Click(form, "buttonConnect");
                CloseMessageBox("Connect failed");
                // The sensor's thread sets the status, then the button's text.
                Simulator.WaitUntil(() => Simulator.Find<Button>(form, "buttonConnect").Text == "Connect");
                Assert.Equal("Not connected", Status(form));
            }
        }

        [Fact]
        public void WrongPinFails()
        {
            using (var form = AppTests.StartFormMain())
            {
                // "0000" is not the simulated instrument's PIN, so the connect is rejected.
                Connect(form, ConnectionType.Usb, "0000");
                CloseMessageBox("Connect failed");
                Simulator.WaitUntil(() => Status(form) == "Not connected");
                // The sensor itself must be back to Disconnected, not only the label.
                Assert.Equal(ConnectionState.Disconnected, AppTests.SensorOf(form).ConnectionState);
            }
        }

        [Fact]
        public void PageOpensAndClosingDisposesIt()
        {
            // Uses a sensor that Simulator has already connected, without FormMain, and opens the
            // Sensor page in its own FormInterface window.
            var sensor = Simulator.ConnectedSensor();
            using (var form = new FormInterface(sensor, InterfaceConfiguration.Sensor))
            {
                form.Show();
                Assert.Equal("Sensor", form.Text);
                var page = form.Controls.OfType<Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.SensorControl>().Single();
                Assert.Equal(DockStyle.Fill, page.Dock);
                Simulator.Click(form, "buttonClose");
                // Closing the window must dispose the page control it hosts.
                Assert.True(page.IsDisposed);
            }
            // The test disposes the sensor itself, after the window.
            sensor.Dispose();
        }
    }
}
