using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Brimeto.Ssi.Connection;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection
{
    /// <summary>
    /// Connection panel for a built-in sensor. It offers the user no settings.
    /// </summary>
    public class InternalControl : UserControl, IConnectionControl
    {
        private readonly ISensor _sensor;
        private IContainer components;

        #region IConnectionControl Members

        public InternalControl(ISensor sensor)
        {
            InitializeComponent();

            _sensor = sensor;
        }

        public ConnectionType ConnectionType
        {
            // This panel always reports the internal connection type.
            get { return ConnectionType.Internal; }
        }

        public IEnumerable<IConnectionParameter> ConnectionParameters
        {
            get
            {
                // No parameters are needed. Callers get an empty sequence, never null.
                yield break;
            }
        }

        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // InternalControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "InternalControl";
            this.ResumeLayout(false);

        }
        #endregion

    }
}
