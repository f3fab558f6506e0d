/*
 * Displays the X and Y tilt of an electronic bubble in two read-only boxes. The constructor
 * subscribes to ElectronicBubbleChanged after the boxes exist. Each event writes both tilts
 * through SafeInvoke, and Dispose unsubscribes. The boxes stay empty until the first event.
 */
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.Gnss.ElectronicBubble;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Shows the electronic bubble's tilt each time the receiver reports a new reading.
    /// </summary>
    internal class ElectronicBubbleControl : UserControl
    {
        private readonly ISsiElectronicBubbleBeta _bubble;

        private System.ComponentModel.IContainer components;
        private Label _labelX;
        private Label _labelY;
        private TextBox _textBoxX;
        private TextBox _textBoxY;

        public ElectronicBubbleControl(ISsiElectronicBubbleBeta bubble)
        {
            _bubble = bubble;
            InitializeComponent();
            // Subscribing after InitializeComponent means the handler can only run once both text
            // boxes exist.
            _bubble.ElectronicBubbleChanged += OnElectronicBubbleChanged;
        }

        private void OnElectronicBubbleChanged(object sender, ElectronicBubbleEventArgs e)
        {
            // Readings arrive on a worker thread.
            this.SafeInvoke(() =>
            {
                // Both values come from the same event args, so the X and Y shown belong to one
                // reading.
                _textBoxX.Text = Units.Angles.Format(e.TiltX);
                _textBoxY.Text = Units.Angles.Format(e.TiltY);
            });
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The bubble's event holds a delegate to this control; removing it stops calls
                // into a disposed control.
                _bubble.ElectronicBubbleChanged -= OnElectronicBubbleChanged;
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelX = new System.Windows.Forms.Label();
            this._labelY = new System.Windows.Forms.Label();
            this._textBoxX = new System.Windows.Forms.TextBox();
            this._textBoxY = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _labelX
            // 
            this._labelX.Location = new System.Drawing.Point(4, 6);
            this._labelX.Name = "_labelX";
            this._labelX.Size = new System.Drawing.Size(60, 17);
            this._labelX.Text = "Tilt X:";
            // 
            // _labelY
            // 
            this._labelY.Location = new System.Drawing.Point(4, 35);
            this._labelY.Name = "_labelY";
            this._labelY.Size = new System.Drawing.Size(60, 17);
            this._labelY.Text = "Tilt Y:";
            // 
            // _textBoxX
            // 
            this._textBoxX.Location = new System.Drawing.Point(70, 3);
            this._textBoxX.Name = "_textBoxX";
            this._textBoxX.ReadOnly = true;
            this._textBoxX.Size = new System.Drawing.Size(100, 23);
            this._textBoxX.TabIndex = 1;
            // 
            // _textBoxY
            // 
            this._textBoxY.Location = new System.Drawing.Point(70, 32);
            this._textBoxY.Name = "_textBoxY";
            this._textBoxY.ReadOnly = true;
            this._textBoxY.Size = new System.Drawing.Size(100, 23);
            this._textBoxY.TabIndex = 2;
            // 
            // ElectronicBubbleControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this._labelX);
            this.Controls.Add(this._labelY);
            this.Controls.Add(this._textBoxX);
            this.Controls.Add(this._textBoxY);
            this.Name = "ElectronicBubbleControl";
            this.Size = new System.Drawing.Size(231, 150);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
