/*
 * The constructor lays out the bottom panel with its Close button first, then asks the
 * configuration for the page and docks it over the remaining area. The button ends the dialog with
 * DialogResult.OK, and OnClosed releases the page only after the base close handling has run.
 */
using System;
using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
    /// <summary>
    /// Shows the page of one interface configuration for the sensor. Closing the dialog disposes
    /// the page, so that it unhooks its events from the sensor.
    /// </summary>
    class FormInterface : Form
    {
        private readonly Control _page;
        private Panel panelActions;
        private Button buttonClose;

        public FormInterface(ISensor sensor, InterfaceConfiguration configuration)
        {
            WindowState = FormWindowState.Maximized;
            InitializeComponent();
            Text = configuration.Name;

            // GetUserControl has already told the user when it returns null.
            _page = configuration.GetUserControl(sensor);
            // With no page, the dialog shows only the Close button.
            if (_page != null)
            {
                _page.Dock = DockStyle.Fill;
                Controls.Add(_page);
                // WinForms docks the front control last, so bringing the page forward makes it
                // fill only the space the bottom panel leaves.
                _page.BringToFront();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            if (_page != null)
            {
                _page.Dispose();
            }
        }

        private void ButtonCloseOnClick(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void InitializeComponent()
        {
            this.panelActions = new System.Windows.Forms.Panel();
            this.buttonClose = new System.Windows.Forms.Button();
            this.panelActions.SuspendLayout();
            this.SuspendLayout();
            this.panelActions.Controls.Add(this.buttonClose);
            this.panelActions.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelActions.Location = new System.Drawing.Point(0, 231);
            this.panelActions.Name = "panelActions";
            this.panelActions.Size = new System.Drawing.Size(233, 38);
            this.buttonClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
            this.buttonClose.Location = new System.Drawing.Point(137, 10);
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.Size = new System.Drawing.Size(85, 23);
            this.buttonClose.TabIndex = 0;
            this.buttonClose.Text = "Close";
            this.buttonClose.Click += new System.EventHandler(this.ButtonCloseOnClick);
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(233, 269);
            this.Controls.Add(this.panelActions);
            this.Name = "FormInterface";
            this.panelActions.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
