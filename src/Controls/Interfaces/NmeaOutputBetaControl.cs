/*
 * A Windows Forms panel that configures NMEA output through an ISsiNmeaOutputBeta and shows the
 * NMEA text it receives. The constructor fills the combo boxes, creates a single settings object
 * for the port selected at that moment, and subscribes to the output event, which Dispose removes
 * again. The two SelectedIndexChanged handlers keep the rate box and that settings object in step:
 * picking a message type loads its stored rate, and changing the rate writes it back for that
 * type. The button copies port and serial values into the same object and starts the Begin/End
 * configure pair, whose callback reports the outcome as status.
 */
#region Using Directives

using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.NMEAOutput;

#endregion

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Uses SetStatusBegin, SetStatusSuccess, SetStatusFail and _panelStatusBar from the
    /// StatusControl base class.
    /// </summary>
    internal sealed class NmeaOutputBetaControl : StatusControl
    {
        /// <summary>
        /// The combo box lists these in the order the constructor adds them, not in declaration
        /// order, so GGK comes before RMC.
        /// </summary>
        private enum NMEAMessageTypes
        {
            GGA,
            GST,
            GSV,
            RMC,
            GGK,
            VTG,
            ZDA,
            GLL,
            GNS,
            GSA
        }

        /// <summary>
        /// The baud rates offered for the serial ports; the constructor preselects 9600.
        /// </summary>
        private static readonly int[] BaudRates = new[] { 9600, 19200, 38400, 57600, 115200 };

        private readonly ISsiNmeaOutputBeta _interface;
        /// <summary>
        /// Created once in the constructor and then reused by every click; later clicks only change
        /// its DevicePort and serial values.
        /// </summary>
        private readonly INmeaOutputSettings _outputSettings;

        /// <summary> 
        /// Erforderliche Designervariable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private TabControl tabControl1;
        private TabPage tabPage;
        private TabPage tabPage2;
        private ComboBox comboBoxBaudRate;
        private ComboBox comboBoxParity;
        private Label labelParity;
        private Label labelBaudRate;
        private Button buttonStartNmeaOutput;
        private ComboBox comboBoxNmeaDevicePort;
        private ComboBox comboBoxOutputRate;
        private ComboBox comboBoxType;
        private TextBox textBoxNmeaOutput;

        /// <summary> 
        /// Verwendete Ressourcen bereinigen.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribing stops the interface from holding this control and calling into it
                // after disposal.
                _interface.NmeaOutputEvent -= OnNmeaOutputEvent;
                
                if (components != null)
                {
                    components.Dispose();
                }
            }
            
            base.Dispose(disposing);
        }


        /// <summary>
        /// Initialisiert eine neue Instanz der <see cref="NmeaOutputBetaControl"/> Klasse.
        /// </summary> 
        public NmeaOutputBetaControl(ISsiNmeaOutputBeta nmeaBeta)
        {
            _interface = nmeaBeta;

            // Must run first, because it creates the combo boxes and wires their
            // SelectedIndexChanged handlers, so every selection set below already fires those
            // handlers.
            InitializeComponent();

            InitComboBoxNmeaDevicePort(comboBoxNmeaDevicePort);

            comboBoxParity.Items.Add(Parity.None);
            comboBoxParity.Items.Add(Parity.Even);
            comboBoxParity.Items.Add(Parity.Odd);
            // Matching works because the items are boxed enum values, and selection compares them
            // with Equals.
            comboBoxParity.SelectedItem = Parity.None;

            foreach (var i in BaudRates)
            {
                comboBoxBaudRate.Items.Add(i);
            }

            // The boxed int 9600 equals the boxed item added from BaudRates, so it is found.
            comboBoxBaudRate.SelectedItem = 9600;

            comboBoxType.Items.Add(NMEAMessageTypes.GGA);
            comboBoxType.Items.Add(NMEAMessageTypes.GST);
            comboBoxType.Items.Add(NMEAMessageTypes.GSV);
            comboBoxType.Items.Add(NMEAMessageTypes.GGK);
            comboBoxType.Items.Add(NMEAMessageTypes.RMC);
            comboBoxType.Items.Add(NMEAMessageTypes.VTG);
            comboBoxType.Items.Add(NMEAMessageTypes.ZDA);
            comboBoxType.Items.Add(NMEAMessageTypes.GLL);
            comboBoxType.Items.Add(NMEAMessageTypes.GNS);
            comboBoxType.Items.Add(NMEAMessageTypes.GSA);
            // This fires comboBoxType_SelectedIndexChanged, but _outputSettings is still null at
            // this point, so the handler returns without doing anything.
            comboBoxType.SelectedItem = NMEAMessageTypes.GGA;

            comboBoxOutputRate.Items.Add(OutputRate.Off);
            comboBoxOutputRate.Items.Add(OutputRate.Sec0);
            comboBoxOutputRate.Items.Add(OutputRate.Sec1);
            comboBoxOutputRate.Items.Add(OutputRate.Sec2);
            comboBoxOutputRate.Items.Add(OutputRate.Sec3);
            comboBoxOutputRate.Items.Add(OutputRate.Sec4);
            comboBoxOutputRate.Items.Add(OutputRate.Sec5);
            comboBoxOutputRate.Items.Add(OutputRate.Sec6);
            comboBoxOutputRate.Items.Add(OutputRate.Sec7);
            comboBoxOutputRate.Items.Add(OutputRate.Sec8);
            comboBoxOutputRate.Items.Add(OutputRate.Sec9);
            comboBoxOutputRate.Items.Add(OutputRate.Sec10);
            comboBoxOutputRate.Items.Add(OutputRate.Sec20);
            comboBoxOutputRate.Items.Add(OutputRate.Sec60);

            // The settings must exist before the next line: selecting Off moves the rate box from
            // index -1 to 0, and the handler then writes GGAOutputRate = Off, because GGA is the
            // selected type.
            _outputSettings = _interface.CreateNmeaOutputSettings((NmeaDevicePort)comboBoxNmeaDevicePort.SelectedItem);
            comboBoxOutputRate.SelectedItem = OutputRate.Off;


            // Subscribed last, so no output arrives before the controls are filled.
            _interface.NmeaOutputEvent += OnNmeaOutputEvent;
        }


        private void OnNmeaOutputEvent(object sender, NmeaOutputEventArgs nmeaOutputEventArgs)
        {
            // The event may be raised on a non-UI thread, so the call is re-run on the UI thread
            // and this pass returns.
            if (InvokeRequired)
            {
                Invoke(new Action<object, NmeaOutputEventArgs>(OnNmeaOutputEvent), sender, nmeaOutputEventArgs);
                return;
            }

            // Example: with 100 characters shown, a 20-character message and a MaxLength of 110,
            // 120 > 110, so the box is cleared and holds only the new message.
            if (textBoxNmeaOutput.Text.Length + nmeaOutputEventArgs.Output.Length > textBoxNmeaOutput.MaxLength)
            {
                textBoxNmeaOutput.Text = "";
            }

            // New output is prepended, so the newest text is always at the top.
            textBoxNmeaOutput.Text = nmeaOutputEventArgs.Output + textBoxNmeaOutput.Text;
        }

        private void InitComboBoxNmeaDevicePort(ComboBox comboBox)
        {
            foreach (var nmeaDevicePort in _interface.ListSupportedNmeaDevicePort())
            {
                comboBox.Items.Add(nmeaDevicePort);
            }
            // Selects the second supported port; the list must hold at least two entries, or
            // setting index 1 throws.
            comboBox.SelectedIndex = 1;
        }

        private void ButtonStartNmeaOutputOnClick(object sender, EventArgs e)
        {
            try
            {
                SetStatusBegin("Nmea Output");

                // Equals is needed because SelectedItem is a boxed enum, and == on object would
                // compare references. Baud rate and parity only apply to the two serial ports.
                if (Equals(comboBoxNmeaDevicePort.SelectedItem, NmeaDevicePort.SerialOne) ||
                    Equals(comboBoxNmeaDevicePort.SelectedItem, NmeaDevicePort.SerialTwo))
                {
                    // Requires the settings object to implement INmeaSerialOutputSettings; if it
                    // does not, the InvalidCastException is caught below and shown as a failure.
                    var serialSettings = (INmeaSerialOutputSettings)_outputSettings;
                    serialSettings.Baudrate = (int)comboBoxBaudRate.SelectedItem;
                    serialSettings.Parity = (Parity)comboBoxParity.SelectedItem;
                }

                _outputSettings.DevicePort = (NmeaDevicePort)comboBoxNmeaDevicePort.SelectedItem;

                // Returns at once; OnNmeaOutputCompleted is called when the configuration
                // finishes.
                _interface.BeginConfigureNmeaOutput(_outputSettings, OnNmeaOutputCompleted);
            }
            catch (Exception ex)
            {
                // Only catches errors raised while starting the operation; errors from the
                // operation itself show up in EndConfigureNmeaOutput.
                SetStatusFail("Operation", ex);
            }
        }

        /// <summary>
        /// The completion callback may run off the UI thread; the status updates run inside the
        /// delegate passed to SafeInvoke.
        /// </summary>
        private void OnNmeaOutputCompleted(IAsyncResult ar)
        {
            this.SafeInvoke(delegate
                {
                    try
                    {
                        // Any exception from EndConfigureNmeaOutput is reported as a failure
                        // instead of escaping the callback.
                        _interface.EndConfigureNmeaOutput(ar);
                        SetStatusSuccess("Start Nmea Output");
                    }
                    catch (Exception ex)
                    {
                        SetStatusFail("Start Nmea Output", ex);
                    }
                    
                });
        }

        private void comboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Guards the constructor phase, when selections change before _outputSettings is
            // assigned.
            if (_outputSettings == null)
            {
                return;
            }

            // Setting the rate box here fires comboBoxOutputRate_SelectedIndexChanged, which
            // writes the same value back to the same type. Example: with GST stored as Sec5,
            // selecting GST shows Sec5 and stores Sec5 again, so the round trip changes nothing.
            switch ((NMEAMessageTypes)comboBoxType.SelectedItem)
            {
                case NMEAMessageTypes.GGA:
                    comboBoxOutputRate.SelectedItem = _outputSettings.GGAOutputRate;
                    break;
                case NMEAMessageTypes.GST:
                    comboBoxOutputRate.SelectedItem = _outputSettings.GSTOutputRate;
                    break;
                case NMEAMessageTypes.GSV:
                    comboBoxOutputRate.SelectedItem = _outputSettings.GSVOutputRate;
                    break;
                case NMEAMessageTypes.GGK:
                    comboBoxOutputRate.SelectedItem = _outputSettings.GGKOutputRate;
                    break;
                case NMEAMessageTypes.RMC:
                    comboBoxOutputRate.SelectedItem = _outputSettings.RMCOutputRate;
                    break;
                case NMEAMessageTypes.VTG:
                    comboBoxOutputRate.SelectedItem = _outputSettings.VTGOutputRate;
                    break;
                case NMEAMessageTypes.ZDA:
                    comboBoxOutputRate.SelectedItem = _outputSettings.ZDAOutputRate;
                    break;
                case NMEAMessageTypes.GLL:
                    comboBoxOutputRate.SelectedItem = _outputSettings.GLLOutputRate;
                    break;
                case NMEAMessageTypes.GNS:
                    comboBoxOutputRate.SelectedItem = _outputSettings.GNSOutputRate;
                    break;
                case NMEAMessageTypes.GSA:
                    comboBoxOutputRate.SelectedItem = _outputSettings.GSAOutputRate;
                    break;
            }
        }
        
        private void comboBoxOutputRate_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same constructor guard as in comboBoxType_SelectedIndexChanged.
            if (_outputSettings == null)
            {
                return;
            }

            // Stores the chosen rate under the currently selected message type only, so each of
            // the ten types keeps its own rate.
            switch ((NMEAMessageTypes)comboBoxType.SelectedItem)
            {
                case NMEAMessageTypes.GGA:
                    _outputSettings.GGAOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.GST:
                    _outputSettings.GSTOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.GSV:
                    _outputSettings.GSVOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.GGK:
                    _outputSettings.GGKOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.RMC:
                    _outputSettings.RMCOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.VTG:
                    _outputSettings.VTGOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.ZDA:
                    _outputSettings.ZDAOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.GLL:
                    _outputSettings.GLLOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.GNS:
                    _outputSettings.GNSOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
                case NMEAMessageTypes.GSA:
                    _outputSettings.GSAOutputRate = (OutputRate)comboBoxOutputRate.SelectedItem;
                    break;
            }
        }

        #region Vom Komponenten-Designer generierter Code

        /// <summary> 
        /// Erforderliche Methode für die Designerunterstützung.
        /// Der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            tabControl1 = new System.Windows.Forms.TabControl();
            tabPage = new System.Windows.Forms.TabPage();
            comboBoxOutputRate = new System.Windows.Forms.ComboBox();
            comboBoxType = new System.Windows.Forms.ComboBox();
            buttonStartNmeaOutput = new System.Windows.Forms.Button();
            tabPage2 = new System.Windows.Forms.TabPage();
            comboBoxNmeaDevicePort = new System.Windows.Forms.ComboBox();
            comboBoxBaudRate = new System.Windows.Forms.ComboBox();
            comboBoxParity = new System.Windows.Forms.ComboBox();
            labelParity = new System.Windows.Forms.Label();
            labelBaudRate = new System.Windows.Forms.Label();
            textBoxNmeaOutput = new System.Windows.Forms.TextBox();
            tabControl1.SuspendLayout();
            tabPage.SuspendLayout();
            tabPage2.SuspendLayout();
            SuspendLayout();
            // 
            // _panelStatusBar
            // 
            _panelStatusBar.Location = new System.Drawing.Point(0, 149);
            _panelStatusBar.Size = new System.Drawing.Size(306, 23);
            // 
            // tabControl1
            // 
            tabControl1.Controls.Add(tabPage);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Location = new System.Drawing.Point(3, 3);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new System.Drawing.Size(214, 105);
            tabControl1.TabIndex = 0;
            // 
            // tabPage
            // 
            tabPage.Controls.Add(comboBoxOutputRate);
            tabPage.Controls.Add(comboBoxType);
            tabPage.Controls.Add(buttonStartNmeaOutput);
            tabPage.Location = new System.Drawing.Point(4, 25);
            tabPage.Name = "tabPage";
            tabPage.Size = new System.Drawing.Size(206, 76);
            tabPage.Text = "MessageType";
            // 
            // comboBoxOutputRate
            // 
            comboBoxOutputRate.Location = new System.Drawing.Point(103, 8);
            comboBoxOutputRate.Name = "comboBoxOutputRate";
            comboBoxOutputRate.Size = new System.Drawing.Size(100, 23);
            comboBoxOutputRate.TabIndex = 33;
            comboBoxOutputRate.SelectedIndexChanged += new System.EventHandler(comboBoxOutputRate_SelectedIndexChanged);
            // 
            // comboBoxType
            // 
            comboBoxType.Location = new System.Drawing.Point(3, 8);
            comboBoxType.Name = "comboBoxType";
            comboBoxType.Size = new System.Drawing.Size(85, 23);
            comboBoxType.TabIndex = 32;
            comboBoxType.SelectedIndexChanged += new System.EventHandler(comboBoxType_SelectedIndexChanged);
            // 
            // buttonStartNmeaOutput
            // 
            buttonStartNmeaOutput.Location = new System.Drawing.Point(2, 43);
            buttonStartNmeaOutput.Name = "buttonStartNmeaOutput";
            buttonStartNmeaOutput.Size = new System.Drawing.Size(146, 23);
            buttonStartNmeaOutput.TabIndex = 24;
            buttonStartNmeaOutput.Text = "OK";
            buttonStartNmeaOutput.Click += ButtonStartNmeaOutputOnClick;
            // 
            // tabPage2
            // 
            tabPage2.Controls.Add(comboBoxNmeaDevicePort);
            tabPage2.Controls.Add(comboBoxBaudRate);
            tabPage2.Controls.Add(comboBoxParity);
            tabPage2.Controls.Add(labelParity);
            tabPage2.Controls.Add(labelBaudRate);
            tabPage2.Location = new System.Drawing.Point(4, 25);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new System.Drawing.Size(206, 76);
            tabPage2.Text = "Additional Settings";
            // 
            // comboBoxNmeaDevicePort
            // 
            comboBoxNmeaDevicePort.Location = new System.Drawing.Point(3, 2);
            comboBoxNmeaDevicePort.Name = "comboBoxNmeaDevicePort";
            comboBoxNmeaDevicePort.Size = new System.Drawing.Size(189, 23);
            comboBoxNmeaDevicePort.TabIndex = 26;
            // 
            // comboBoxBaudRate
            // 
            comboBoxBaudRate.Location = new System.Drawing.Point(92, 27);
            comboBoxBaudRate.Name = "comboBoxBaudRate";
            comboBoxBaudRate.Size = new System.Drawing.Size(100, 23);
            comboBoxBaudRate.TabIndex = 16;
            // 
            // comboBoxParity
            // 
            comboBoxParity.Location = new System.Drawing.Point(92, 52);
            comboBoxParity.Name = "comboBoxParity";
            comboBoxParity.Size = new System.Drawing.Size(100, 23);
            comboBoxParity.TabIndex = 14;
            // 
            // labelParity
            // 
            labelParity.Location = new System.Drawing.Point(3, 55);
            labelParity.Name = "labelParity";
            labelParity.Size = new System.Drawing.Size(83, 20);
            labelParity.Text = "Parity:";
            // 
            // labelBaudRate
            // 
            labelBaudRate.Location = new System.Drawing.Point(3, 30);
            labelBaudRate.Name = "labelBaudRate";
            labelBaudRate.Size = new System.Drawing.Size(83, 20);
            labelBaudRate.Text = "BaudRate:";
            // 
            // textBoxNmeaOutput
            // 
            textBoxNmeaOutput.BackColor = System.Drawing.SystemColors.Control;
            textBoxNmeaOutput.Location = new System.Drawing.Point(3, 109);
            textBoxNmeaOutput.Multiline = true;
            textBoxNmeaOutput.Name = "textBoxNmeaOutput";
            textBoxNmeaOutput.ReadOnly = true;
            textBoxNmeaOutput.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            textBoxNmeaOutput.Size = new System.Drawing.Size(303, 39);
            textBoxNmeaOutput.TabIndex = 1;
            // 
            // NmeaOutputBetaControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(96f, 96f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            Controls.Add(tabControl1);
            Controls.Add(textBoxNmeaOutput);
            Name = "NmeaOutputBetaControl";
            Size = new System.Drawing.Size(306, 172);
            Controls.SetChildIndex(textBoxNmeaOutput, 0);
            Controls.SetChildIndex(tabControl1, 0);
            Controls.SetChildIndex(_panelStatusBar, 0);
            tabControl1.ResumeLayout(false);
            tabPage.ResumeLayout(false);
            tabPage2.ResumeLayout(false);
            ResumeLayout(false);
        }
        #endregion
    }
}
