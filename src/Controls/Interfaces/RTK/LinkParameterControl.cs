/*
 * Base user control for editing RTK link parameters. Derived controls pass in the RTK survey
 * interface, and may pass a status-update callback, then override LinkParameter to return the
 * parameter object they build.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Gnss.Rtk;

namespace  Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
    public class LinkParameterControl : UserControl
    {
        /// <summary>
        /// Status Update from the Control
        /// </summary>
        protected readonly ControlStatusUpdate ControlStatusUpdate;
        private IContainer components;

        /// <summary>
        /// GetInterface
        /// </summary>
        protected ISsiRtkSurvey Interface { get; set; }

        /// <summary>
        /// LinkParameterControl
        /// Constructor
        /// </summary>
        protected LinkParameterControl(ISsiRtkSurvey _interface, ControlStatusUpdate controlStatusUpdate)
        {
            InitializeComponent();
            Interface = _interface;
            // The field is readonly, so it can only be set here in the constructor; the other
            // constructors leave it null.
            ControlStatusUpdate += controlStatusUpdate;
        }

        /// <summary>
        /// LinkParameterControl
        /// Constructor
        /// </summary>
        protected LinkParameterControl(ISsiRtkSurvey _interface)
        {
            // Used by controls that report no status, so ControlStatusUpdate stays null and
            // derived code must check it before use.
            InitializeComponent();
            Interface = _interface;
        }

        /// <summary>
        /// Private, so derived controls must use a protected constructor; this one sets the fields
        /// to null and skips InitializeComponent.
        /// </summary>
        LinkParameterControl()
        {
            ControlStatusUpdate = null;
            Interface = null;
        }


        /// <summary>
        /// GetLinkParameter
        /// </summary>
        public virtual ILinkParameter LinkParameter
        {
            // The base has no parameter, so reading this on a control that does not override it
            // throws.
            get { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Dispose
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // LinkParameterControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Name = "LinkParameterControl";
            this.Size = new System.Drawing.Size(184, 69);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
