/*
 * Displays one target in two text boxes: its type as the enum's text and its prism constant
 * formatted through Units.Distances. SetTarget is the only way values get in, and it also sets
 * whether both boxes are read-only. The layout is built once by InitializeComponent.
 */
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Shows a target's type and prism constant.
    /// </summary>
    internal class TargetControl : UserControl
    {
        private Label _labelType;
        private TextBox _textBoxType;
        private Label _labelPrismConstant;
        private TextBox _textBoxPrismConstant;

        public TargetControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the target; may be called from any thread. readOnly is true for a target that is
        /// only shown.
        /// </summary>
        public void SetTarget(ITarget target, bool readOnly)
        {
            // All four assignments run inside one SafeInvoke delegate. The type, the constant and
            // the read-only flags are therefore set in one pass rather than by separate calls.
            this.SafeInvoke(() =>
            {
                _textBoxType.Text = target.TargetType.ToString();
                _textBoxPrismConstant.Text = Units.Distances.Format(target.PrismConstant);
                _textBoxType.ReadOnly = readOnly;
                _textBoxPrismConstant.ReadOnly = readOnly;
            });
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this._labelType = new System.Windows.Forms.Label();
            this._textBoxType = new System.Windows.Forms.TextBox();
            this._labelPrismConstant = new System.Windows.Forms.Label();
            this._textBoxPrismConstant = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // _labelType
            // 
            this._labelType.Location = new System.Drawing.Point(3, 6);
            this._labelType.Name = "_labelType";
            this._labelType.Size = new System.Drawing.Size(100, 17);
            this._labelType.Text = "Type:";
            // 
            // _textBoxType
            // 
            this._textBoxType.Location = new System.Drawing.Point(105, 3);
            this._textBoxType.Name = "_textBoxType";
            this._textBoxType.Size = new System.Drawing.Size(150, 23);
            this._textBoxType.TabIndex = 0;
            // 
            // _labelPrismConstant
            // 
            this._labelPrismConstant.Location = new System.Drawing.Point(3, 35);
            this._labelPrismConstant.Name = "_labelPrismConstant";
            this._labelPrismConstant.Size = new System.Drawing.Size(100, 17);
            this._labelPrismConstant.Text = "Prism constant:";
            // 
            // _textBoxPrismConstant
            // 
            this._textBoxPrismConstant.Location = new System.Drawing.Point(105, 32);
            this._textBoxPrismConstant.Name = "_textBoxPrismConstant";
            this._textBoxPrismConstant.Size = new System.Drawing.Size(150, 23);
            this._textBoxPrismConstant.TabIndex = 1;
            // 
            // TargetControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this._labelType);
            this.Controls.Add(this._textBoxType);
            this.Controls.Add(this._labelPrismConstant);
            this.Controls.Add(this._textBoxPrismConstant);
            this.Name = "TargetControl";
            this.Size = new System.Drawing.Size(260, 60);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
