/*
 * Sets up an RTK survey from two choices, a correction data source type and a link parameter type,
 * each listed from what the survey reports as supported. Picking a type swaps the settings panel
 * below its combo box for a matching control and disposes the old one. Start reads the correction
 * data source and link parameter from those panels and begins the survey asynchronously; Stop ends
 * it. Both report through StatusControl. The constructor selects the last survey's types, or the
 * first listed ones, which raises the change handlers and fills both panels before any click.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss.Positioning;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;
using Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Picks a correction data source and a link parameter, shows the panel of each, and starts
    /// and stops the RTK survey with them.
    /// </summary>
    internal class RTKSurveyControl : StatusControl
    {
        private readonly ISsiRtkSurvey _survey;
        private readonly ISsiPositioning _positioning;
        /// <summary>
        /// These hold the panels now shown, and OnStart reads from them. The constructor's
        /// selection sets them before Start can be clicked.
        /// </summary>
        private CorrectionDataSourceControl _correctionDataSourceControl;
        private LinkParameterControl _linkParameterControl;

        private Label _labelCorrectionDataSourceType;
        private ComboBox _comboBoxCorrectionDataSourceType;
        private Panel _panelCorrectionDataSource;
        private Label _labelLinkParameterType;
        private ComboBox _comboBoxLinkParameterType;
        private Panel _panelLinkParameter;
        private Button _buttonStart;
        private Button _buttonStop;

        public RTKSurveyControl(ISsiRtkSurvey survey, ISsiPositioning positioning)
        {
            _survey = survey;
            _positioning = positioning;
            InitializeComponent();

            // If either supported list is empty, Items[0] below throws
            // ArgumentOutOfRangeException.
            foreach (var type in _survey.ListSupportedCorrectionDataSourceTypes())
            {
                _comboBoxCorrectionDataSourceType.Items.Add(type);
            }
            foreach (var type in _survey.ListSupportedLinkParameterTypes())
            {
                _comboBoxLinkParameterType.Items.Add(type);
            }
            // The types of the last survey are picked again, so their panels show its settings.
            var settings = _survey.SurveySettings;
            // The null-conditional chain falls back to the first listed type. For example, a null
            // SurveySettings selects Items[0]. Setting SelectedItem raises SelectedIndexChanged,
            // which builds the matching panel.
            _comboBoxCorrectionDataSourceType.SelectedItem = settings?.CorrectionDataSource?.Type ?? _comboBoxCorrectionDataSourceType.Items[0];
            _comboBoxLinkParameterType.SelectedItem = settings?.LinkParameter?.Type ?? _comboBoxLinkParameterType.Items[0];
        }

        private void OnCorrectionDataSourceTypeChanged(object sender, EventArgs e)
        {
            var type = (CorrectionDataSourceType)_comboBoxCorrectionDataSourceType.SelectedItem;
            // GSM and RTX via satellite get their own panels. Every other type gets
            // EmptyDataSourceControl, which is given the type.
            switch (type)
            {
                case CorrectionDataSourceType.GSM:
                    _correctionDataSourceControl = new GSMDataSourceControl(_survey);
                    break;
                case CorrectionDataSourceType.RtxViaSatellite:
                    _correctionDataSourceControl = new RTXDataSourceControl(_survey, _positioning);
                    break;
                default:
                    _correctionDataSourceControl = new EmptyDataSourceControl(_survey, type);
                    break;
            }
            ShowPanel(_panelCorrectionDataSource, _correctionDataSourceControl);
        }

        private void OnLinkParameterTypeChanged(object sender, EventArgs e)
        {
            // Only these two types assign a new panel; for any other type _linkParameterControl
            // keeps its previous value.
            switch ((LinkParameterType)_comboBoxLinkParameterType.SelectedItem)
            {
                case LinkParameterType.ExternalRadio:
                    _linkParameterControl = new ExternalRadioControl(_survey);
                    break;
                case LinkParameterType.SbasSatelliteSettings:
                    _linkParameterControl = new SBASSatelliteControl(_survey);
                    break;
            }
            ShowPanel(_panelLinkParameter, _linkParameterControl);
        }

        /// <summary>Replaces the panel shown in the host; the one it replaces is disposed.</summary>
        private static void ShowPanel(Panel host, Control panel)
        {
            // Disposing a control removes it from its parent's Controls, so Count drops each pass
            // and the replaced panel is released as well.
            while (host.Controls.Count > 0)
            {
                host.Controls[0].Dispose();
            }
            panel.Dock = DockStyle.Fill;
            host.Controls.Add(panel);
        }

        private void OnStart(object sender, EventArgs e)
        {
            SetStatusBegin("Start survey");
            // The panels' getters build the settings from what is typed, and throw on what they
            // can't read.
            try
            {
                // Only exceptions thrown right away, by the panel getters or by BeginStartSurvey
                // itself, reach the catch below.
                _survey.BeginStartSurvey(_correctionDataSourceControl.CorrectionDataSource, _linkParameterControl.LinkParameter,
                    CreateStatusAsyncCallback("Start survey", _survey.EndStartSurvey));
            }
            catch (Exception ex)
            {
                SetStatusFail("Start survey", ex);
            }
        }

        private void OnStop(object sender, EventArgs e)
        {
            SetStatusBegin("Stop survey");
            // Stopping needs no panel input, so only the status callback built around
            // EndStopSurvey is passed.
            _survey.BeginStopSurvey(CreateStatusAsyncCallback("Stop survey", _survey.EndStopSurvey));
        }

        private void InitializeComponent()
        {
            this._labelCorrectionDataSourceType = new Label();
            this._comboBoxCorrectionDataSourceType = new ComboBox();
            this._panelCorrectionDataSource = new Panel();
            this._labelLinkParameterType = new Label();
            this._comboBoxLinkParameterType = new ComboBox();
            this._panelLinkParameter = new Panel();
            this._buttonStart = new Button();
            this._buttonStop = new Button();
            this.SuspendLayout();
            // 
            // _labelCorrectionDataSourceType
            // 
            this._labelCorrectionDataSourceType.Location = new System.Drawing.Point(3, 6);
            this._labelCorrectionDataSourceType.Name = "_labelCorrectionDataSourceType";
            this._labelCorrectionDataSourceType.Size = new System.Drawing.Size(100, 20);
            this._labelCorrectionDataSourceType.Text = "Data source:";
            // 
            // _comboBoxCorrectionDataSourceType
            // 
            this._comboBoxCorrectionDataSourceType.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxCorrectionDataSourceType.Location = new System.Drawing.Point(109, 3);
            this._comboBoxCorrectionDataSourceType.Name = "_comboBoxCorrectionDataSourceType";
            this._comboBoxCorrectionDataSourceType.Size = new System.Drawing.Size(136, 23);
            this._comboBoxCorrectionDataSourceType.TabIndex = 0;
            this._comboBoxCorrectionDataSourceType.SelectedIndexChanged += new EventHandler(this.OnCorrectionDataSourceTypeChanged);
            // 
            // _panelCorrectionDataSource
            // 
            this._panelCorrectionDataSource.Location = new System.Drawing.Point(0, 30);
            this._panelCorrectionDataSource.Name = "_panelCorrectionDataSource";
            this._panelCorrectionDataSource.Size = new System.Drawing.Size(245, 185);
            // 
            // _labelLinkParameterType
            // 
            this._labelLinkParameterType.Location = new System.Drawing.Point(3, 222);
            this._labelLinkParameterType.Name = "_labelLinkParameterType";
            this._labelLinkParameterType.Size = new System.Drawing.Size(100, 20);
            this._labelLinkParameterType.Text = "Link:";
            // 
            // _comboBoxLinkParameterType
            // 
            this._comboBoxLinkParameterType.DropDownStyle = ComboBoxStyle.DropDownList;
            this._comboBoxLinkParameterType.Location = new System.Drawing.Point(109, 219);
            this._comboBoxLinkParameterType.Name = "_comboBoxLinkParameterType";
            this._comboBoxLinkParameterType.Size = new System.Drawing.Size(136, 23);
            this._comboBoxLinkParameterType.TabIndex = 1;
            this._comboBoxLinkParameterType.SelectedIndexChanged += new EventHandler(this.OnLinkParameterTypeChanged);
            // 
            // _panelLinkParameter
            // 
            this._panelLinkParameter.Location = new System.Drawing.Point(0, 246);
            this._panelLinkParameter.Name = "_panelLinkParameter";
            this._panelLinkParameter.Size = new System.Drawing.Size(245, 113);
            // 
            // _buttonStart
            // 
            this._buttonStart.Location = new System.Drawing.Point(3, 363);
            this._buttonStart.Name = "_buttonStart";
            this._buttonStart.Size = new System.Drawing.Size(100, 23);
            this._buttonStart.TabIndex = 2;
            this._buttonStart.Text = "Start";
            this._buttonStart.Click += new EventHandler(this.OnStart);
            // 
            // _buttonStop
            // 
            this._buttonStop.Location = new System.Drawing.Point(109, 363);
            this._buttonStop.Name = "_buttonStop";
            this._buttonStop.Size = new System.Drawing.Size(100, 23);
            this._buttonStop.TabIndex = 3;
            this._buttonStop.Text = "Stop";
            this._buttonStop.Click += new EventHandler(this.OnStop);
            // 
            // RTKSurveyControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._labelCorrectionDataSourceType);
            this.Controls.Add(this._comboBoxCorrectionDataSourceType);
            this.Controls.Add(this._panelCorrectionDataSource);
            this.Controls.Add(this._labelLinkParameterType);
            this.Controls.Add(this._comboBoxLinkParameterType);
            this.Controls.Add(this._panelLinkParameter);
            this.Controls.Add(this._buttonStart);
            this.Controls.Add(this._buttonStop);
            this.Name = "RTKSurveyControl";
            this.Size = new System.Drawing.Size(249, 412);
            this.ResumeLayout(false);
        }
    }
}
