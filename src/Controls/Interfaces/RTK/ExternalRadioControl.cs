/*
 * Lets the user edit the serial settings of an external radio RTK link and turns them into a link
 * parameter for the survey interface. The constructor fills the combo boxes from fixed option
 * lists and selects defaults. When the survey already holds external-radio settings, the
 * constructor then overwrites those defaults with the stored values. The LinkParameter getter
 * creates the settings object once through the survey interface and copies the current UI values
 * into it on every read.
 */
using System.Drawing;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
    public class ExternalRadioControl : LinkParameterControl
    {
        /// <summary>
        /// Options offered in the combo boxes; the constructor's defaults (38400 baud, 8 data bits,
        /// 1 stop bit) are members of these lists.
        /// </summary>
        private static readonly int[] BaudRates = { 9600, 19200, 38400, 57600, 115200 };
        private static readonly int[] DataBits = { 4, 5, 6, 7, 8 };
        private static readonly int[] StopBits = { 1, 2 };

        private System.ComponentModel.IContainer components;
        private NumericUpDown numericPort;
        private Label label2;
        private ComboBox cmbBaudRate;
        private Label label3;
        private ComboBox cmbDataBits;
        private Label label4;
        private ComboBox cmbStopBits;
        private Label label5;
        private Label label6;
        private ComboBox cmbParity;

        public ExternalRadioControl(ISsiRtkSurvey Interface)
            : base(Interface)
        {
            // Must run first so the combo boxes exist before items are added to them.
            InitializeComponent();

            //Parity
            cmbParity.Items.Add(Parity.NoParity);
            cmbParity.Items.Add(Parity.Even);
            cmbParity.Items.Add(Parity.Odd);
            cmbParity.SelectedItem = Parity.NoParity;

            //Baud
            foreach (int br in BaudRates) { cmbBaudRate.Items.Add(br); }
            cmbBaudRate.SelectedItem = 38400;

            //DataBits
            foreach (int db in DataBits) { cmbDataBits.Items.Add(db); }
            cmbDataBits.SelectedItem = 8;

            //Stop Bits
            foreach (int sb in StopBits) { cmbStopBits.Items.Add(sb); }
            cmbStopBits.SelectedItem = 1;
           
            // With no survey settings or no link parameter stored, the defaults selected above
            // stay in place.
            if (Interface.SurveySettings == null || Interface.SurveySettings.LinkParameter == null) return;

            //If user has used this control before, get the proper values into the UI
            ILinkParameterExternalRadioSettings lp =
                Interface.SurveySettings.LinkParameter as ILinkParameterExternalRadioSettings;

            // A stored link parameter of another type makes the "as" cast yield null, which also
            // keeps the defaults.
            if(lp == null) return;

            numericPort.Value = lp.Port;
            // Selection is matched by value against the boxed int and Parity items added above.
            cmbBaudRate.SelectedItem = lp.BaudRate;
            cmbDataBits.SelectedItem = lp.DataBits;
            cmbStopBits.SelectedItem = lp.StopBits;
            cmbParity.SelectedItem = lp.Parity;
        }

        private ILinkParameterExternalRadioSettings Settings { get; set; }

        public override ILinkParameter LinkParameter
        {
            get
            {
                // Created only on the first read, so later reads return the same object with
                // refreshed values.
                if (Settings == null)
                {
                    Settings =
                        (ILinkParameterExternalRadioSettings)
                        Interface.CreateLinkParameter(LinkParameterType.ExternalRadio);
                }
                // The unboxing casts assume each combo box has a selected item of the type added
                // in the constructor.
                Settings.Port = (int)numericPort.Value;
                Settings.StopBits = (int)cmbStopBits.SelectedItem;
                Settings.BaudRate = (int)cmbBaudRate.SelectedItem;
                Settings.DataBits = (int)cmbDataBits.SelectedItem;
                Settings.Parity = (Parity)cmbParity.SelectedItem;
                return Settings;
            }
        }

        /// <summary>
        /// Disposes the designer container only when managed resources are being released, then
        /// defers to the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.numericPort = new NumericUpDown();
            this.label2 = new Label();
            this.cmbBaudRate = new ComboBox();
            this.label3 = new Label();
            this.cmbDataBits = new ComboBox();
            this.label4 = new Label();
            this.cmbStopBits = new ComboBox();
            this.label5 = new Label();
            this.label6 = new Label();
            this.cmbParity = new ComboBox();
            this.SuspendLayout();
            // 
            // numericPort
            // 
            this.numericPort.Location = new Point(78, 5);
            this.numericPort.Name = "numericPort";
            this.numericPort.Size = new Size(51, 24);
            this.numericPort.TabIndex = 4;
            // 
            // label2
            // 
            this.label2.Location = new Point(3, 7);
            this.label2.Name = "label2";
            this.label2.Size = new Size(42, 20);
            this.label2.Text = "Port:";
            // 
            // cmbBaudRate
            // 
            this.cmbBaudRate.Location = new Point(78, 33);
            this.cmbBaudRate.Name = "cmbBaudRate";
            this.cmbBaudRate.Size = new Size(51, 23);
            this.cmbBaudRate.TabIndex = 7;
            // 
            // label3
            // 
            this.label3.Location = new Point(3, 34);
            this.label3.Name = "label3";
            this.label3.Size = new Size(69, 20);
            this.label3.Text = "Baud Rte:";
            // 
            // cmbDataBits
            // 
            this.cmbDataBits.Location = new Point(78, 60);
            this.cmbDataBits.Name = "cmbDataBits";
            this.cmbDataBits.Size = new Size(51, 23);
            this.cmbDataBits.TabIndex = 10;
            // 
            // label4
            // 
            this.label4.Location = new Point(3, 61);
            this.label4.Name = "label4";
            this.label4.Size = new Size(62, 20);
            this.label4.Text = "Data Bts:";
            // 
            // cmbStopBits
            // 
            this.cmbStopBits.Location = new Point(78, 87);
            this.cmbStopBits.Name = "cmbStopBits";
            this.cmbStopBits.Size = new Size(51, 23);
            this.cmbStopBits.TabIndex = 13;
            // 
            // label5
            // 
            this.label5.Location = new Point(3, 88);
            this.label5.Name = "label5";
            this.label5.Size = new Size(62, 20);
            this.label5.Text = "Stop Bts:";
            // 
            // label6
            // 
            this.label6.Location = new Point(135, 5);
            this.label6.Name = "label6";
            this.label6.Size = new Size(48, 20);
            this.label6.Text = "Parity:";
            // 
            // cmbParity
            // 
            this.cmbParity.Location = new Point(188, 7);
            this.cmbParity.Name = "cmbParity";
            this.cmbParity.Size = new Size(51, 23);
            this.cmbParity.TabIndex = 16;
            // 
            // ExternalRadioControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.BackColor = SystemColors.Control;
            this.Controls.Add(this.cmbParity);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.cmbStopBits);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cmbDataBits);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.cmbBaudRate);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.numericPort);
            this.Name = "ExternalRadioControl";
            this.Size = new Size(245, 113);
            this.ResumeLayout(false);
        }
    }
}
