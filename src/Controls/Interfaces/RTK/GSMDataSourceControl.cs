/*
 * Edits the settings of a GSM correction data source for an RTK survey. The constructor creates a
 * new GSM settings object, fills the format list from it and, when the survey already holds GSM
 * settings, copies their values into the boxes. Each read of CorrectionDataSource writes the
 * current box values back into the new object, and the template button fills the command boxes
 * with fixed values.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
    /// <summary>
    /// Data source control to interact with GSM correction data source
    /// </summary>
    public class GSMDataSourceControl : CorrectionDataSourceControl
    {
        private System.ComponentModel.IContainer components;
        private TextBox txtInitCmd;
        private Label label2;
        private Label label3;
        private Label label4;
        private TextBox txtDialNum;
        private Label label5;
        private TextBox txtHangupCmd;
        private TextBox txtDialCmd;
        private Panel panel1;
        private Button btnLoadTmplt;
        private Label label7;
        protected ComboBox cmbRtkDataTypes;

        /// <summary>
        /// GSM Data Source Settings
        /// </summary>
        private ICorrectionDataSourceGSMSettings Settings { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="GSMDataSourceControl"/> class.
        /// </summary>
        /// <param name="Interface">The interface.</param>
        public GSMDataSourceControl(ISsiRtkSurvey Interface) : base(Interface)
        {
            InitializeComponent();
            // The created source is cast straight to the GSM settings type; it is a separate
            // object, so the survey's existing settings are only read below and never written by
            // this control.
            this.Settings = (ICorrectionDataSourceGSMSettings)Interface.CreateCorrectionDataSource(CorrectionDataSourceType.GSM);
            // The list is bound first so that the stored format can be selected from it further
            // down.
            this.cmbRtkDataTypes.DataSource = Settings.ListSupportedCorrectionDataFormats().ToList();
            // With no survey settings, no source, or a source of another type, the boxes stay
            // empty and the format list keeps its bound state.
            if (Interface.SurveySettings == null || Interface.SurveySettings.CorrectionDataSource == null)
                return;
            var dataSource = Interface.SurveySettings.CorrectionDataSource as ICorrectionDataSourceGSMSettings;
            if (dataSource == null)
                return;
            this.cmbRtkDataTypes.SelectedItem = dataSource.DataFormat;
            this.txtDialCmd.Text = dataSource.DialCommand;
            this.txtDialNum.Text = dataSource.DialInNumber;
            this.txtHangupCmd.Text = dataSource.HangUpCommand;
            this.txtInitCmd.Text = dataSource.DialInitCommand;
        }

        /// <summary>
        /// Gets the correction data source.
        /// </summary>
        /// <value>The correction data source.</value>
        public override ICorrectionDataSource CorrectionDataSource
        {
            get
            {
                // Every read copies all five UI values into the same Settings object and returns
                // it, so later edits reach that object only on the next read.
                Settings.DataFormat = (CorrectionDataFormat)cmbRtkDataTypes.SelectedItem;
                Settings.DialInNumber = this.txtDialNum.Text;
                Settings.DialCommand = this.txtDialCmd.Text;
                Settings.DialInitCommand = this.txtInitCmd.Text;
                Settings.HangUpCommand = this.txtHangupCmd.Text;
                return Settings;
            }
        }

        private void btnLoadTmplt_Click(object sender, EventArgs e)
        {
            // Overwrites whatever the user typed; the format selection is left as it is.
            this.txtInitCmd.Text = "ATZ";
            this.txtDialCmd.Text = "ATD";
            this.txtDialNum.Text = "0555010000";
            this.txtHangupCmd.Text = "ATH";
        }

        /// <summary>
        /// Releases the unmanaged resources used by the control and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out all controls in one docked panel and wires the template button's Click handler
        /// before the constructor uses any field.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtInitCmd = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtDialNum = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtHangupCmd = new System.Windows.Forms.TextBox();
            this.txtDialCmd = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnLoadTmplt = new Button();
            this.label7 = new Label();
            this.cmbRtkDataTypes = new ComboBox();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtInitCmd
            // 
            this.txtInitCmd.Location = new System.Drawing.Point(114, 60);
            this.txtInitCmd.Name = "txtInitCmd";
            this.txtInitCmd.Size = new System.Drawing.Size(128, 23);
            this.txtInitCmd.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(3, 61);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(105, 20);
            this.label2.Text = "Dial in init cmd:";
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(3, 90);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(105, 20);
            this.label3.Text = "Dial in cmd:";
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 119);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(105, 20);
            this.label4.Text = "Dial in Number:";
            // 
            // txtDialNum
            // 
            this.txtDialNum.Location = new System.Drawing.Point(114, 118);
            this.txtDialNum.Name = "txtDialNum";
            this.txtDialNum.Size = new System.Drawing.Size(128, 23);
            this.txtDialNum.TabIndex = 10;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(3, 148);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(105, 20);
            this.label5.Text = "Hang up cmd:";
            // 
            // txtHangupCmd
            // 
            this.txtHangupCmd.Location = new System.Drawing.Point(114, 147);
            this.txtHangupCmd.Name = "txtHangupCmd";
            this.txtHangupCmd.Size = new System.Drawing.Size(128, 23);
            this.txtHangupCmd.TabIndex = 13;
            // 
            // txtDialCmd
            // 
            this.txtDialCmd.Location = new System.Drawing.Point(114, 89);
            this.txtDialCmd.Name = "txtDialCmd";
            this.txtDialCmd.Size = new System.Drawing.Size(128, 23);
            this.txtDialCmd.TabIndex = 16;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Control;
            this.panel1.Controls.Add(this.label7);
            this.panel1.Controls.Add(this.cmbRtkDataTypes);
            this.panel1.Controls.Add(this.btnLoadTmplt);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Controls.Add(this.txtInitCmd);
            this.panel1.Controls.Add(this.label3);
            this.panel1.Controls.Add(this.txtDialCmd);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtDialNum);
            this.panel1.Controls.Add(this.label5);
            this.panel1.Controls.Add(this.txtHangupCmd);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(245, 185);
            // 
            // btnLoadTmplt
            // 
            this.btnLoadTmplt.Location = new System.Drawing.Point(3, 36);
            this.btnLoadTmplt.Name = "btnLoadTmplt";
            this.btnLoadTmplt.Size = new System.Drawing.Size(105, 23);
            this.btnLoadTmplt.TabIndex = 21;
            this.btnLoadTmplt.Text = "Load Template";
            this.btnLoadTmplt.Click += new EventHandler(btnLoadTmplt_Click);
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(3, 4);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(105, 20);
            this.label7.Text = "RTK Data Type:";
            // 
            // cmbRtkDataTypes
            // 
            this.cmbRtkDataTypes.Location = new System.Drawing.Point(114, 3);
            this.cmbRtkDataTypes.Name = "cmbRtkDataTypes";
            this.cmbRtkDataTypes.Size = new System.Drawing.Size(128, 23);
            this.cmbRtkDataTypes.TabIndex = 50;
            // 
            // GSMDataSourceControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.panel1);
            this.Name = "GSMDataSourceControl";
            this.Size = new System.Drawing.Size(245, 185);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
