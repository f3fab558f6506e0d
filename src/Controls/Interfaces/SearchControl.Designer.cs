namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
  partial class SearchControl
  {
    private System.ComponentModel.IContainer components;

    private void InitializeComponent()
    {
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.buttonSearch = new System.Windows.Forms.Button();
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabPageSearch = new System.Windows.Forms.TabPage();
      this.textBoxVA = new System.Windows.Forms.TextBox();
      this.textBoxHA = new System.Windows.Forms.TextBox();
      this.tabPageHaOnly = new System.Windows.Forms.TabPage();
      this.textBoxHaOnly = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.tabPageCurrentTarget = new System.Windows.Forms.TabPage();
      this.panel1 = new System.Windows.Forms.Panel();
      this.targetControlCurrent = new TargetControl();
      this.panelTarget = new System.Windows.Forms.Panel();
      this.labelTargetType = new System.Windows.Forms.Label();
      this.textBoxTarget = new System.Windows.Forms.TextBox();
      this.textBoxSearchState = new System.Windows.Forms.TextBox();
      this.labelSearchState = new System.Windows.Forms.Label();
      this.tabControl1.SuspendLayout();
      this.tabPageSearch.SuspendLayout();
      this.tabPageHaOnly.SuspendLayout();
      this.tabPageCurrentTarget.SuspendLayout();
      this.panel1.SuspendLayout();
      this.panelTarget.SuspendLayout();
      this.SuspendLayout();
      // 
      // _panelStatusBar
      // 
      this._panelStatusBar.Location = new System.Drawing.Point(0, 197);
      this._panelStatusBar.Size = new System.Drawing.Size(292, 23);
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(12, 9);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(27, 20);
      this.label1.Text = "HA:";
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(13, 39);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(26, 20);
      this.label2.Text = "VA:";
      // 
      // buttonSearch
      // 
      this.buttonSearch.Location = new System.Drawing.Point(19, 17);
      this.buttonSearch.Name = "buttonSearch";
      this.buttonSearch.Size = new System.Drawing.Size(72, 23);
      this.buttonSearch.TabIndex = 2;
      this.buttonSearch.Text = "Search";
      this.buttonSearch.Click += new System.EventHandler(this.ButtonSearchOnClick);
      // 
      // tabControl1
      // 
      this.tabControl1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                  | System.Windows.Forms.AnchorStyles.Right)));
      this.tabControl1.Controls.Add(this.tabPageSearch);
      this.tabControl1.Controls.Add(this.tabPageHaOnly);
      this.tabControl1.Controls.Add(this.tabPageCurrentTarget);
      this.tabControl1.Location = new System.Drawing.Point(0, 80);
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.SelectedIndex = 0;
      this.tabControl1.Size = new System.Drawing.Size(292, 120);
      this.tabControl1.TabIndex = 5;
      // 
      // tabPageSearch
      // 
      this.tabPageSearch.Controls.Add(this.textBoxVA);
      this.tabPageSearch.Controls.Add(this.textBoxHA);
      this.tabPageSearch.Controls.Add(this.label1);
      this.tabPageSearch.Controls.Add(this.label2);
      this.tabPageSearch.Location = new System.Drawing.Point(4, 25);
      this.tabPageSearch.Name = "tabPageSearch";
      this.tabPageSearch.Size = new System.Drawing.Size(284, 91);
      this.tabPageSearch.Text = "Search";
      // 
      // textBoxVA
      // 
      this.textBoxVA.Location = new System.Drawing.Point(45, 35);
      this.textBoxVA.Name = "textBoxVA";
      this.textBoxVA.Size = new System.Drawing.Size(100, 23);
      this.textBoxVA.TabIndex = 11;
      // 
      // textBoxHA
      // 
      this.textBoxHA.Location = new System.Drawing.Point(45, 6);
      this.textBoxHA.Name = "textBoxHA";
      this.textBoxHA.Size = new System.Drawing.Size(100, 23);
      this.textBoxHA.TabIndex = 10;
      // 
      // tabPageHaOnly
      // 
      this.tabPageHaOnly.Controls.Add(this.textBoxHaOnly);
      this.tabPageHaOnly.Controls.Add(this.label3);
      this.tabPageHaOnly.Location = new System.Drawing.Point(4, 25);
      this.tabPageHaOnly.Name = "tabPageHaOnly";
      this.tabPageHaOnly.Size = new System.Drawing.Size(284, 91);
      this.tabPageHaOnly.Text = "Horizontal only";
      // 
      // textBoxHaOnly
      // 
      this.textBoxHaOnly.Location = new System.Drawing.Point(45, 6);
      this.textBoxHaOnly.Name = "textBoxHaOnly";
      this.textBoxHaOnly.Size = new System.Drawing.Size(100, 23);
      this.textBoxHaOnly.TabIndex = 10;
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(12, 9);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(27, 20);
      this.label3.Text = "HA:";
      // 
      // tabPageCurrentTarget
      // 
      this.tabPageCurrentTarget.AutoScroll = true;
      this.tabPageCurrentTarget.Controls.Add(this.panel1);
      this.tabPageCurrentTarget.Controls.Add(this.panelTarget);
      this.tabPageCurrentTarget.Location = new System.Drawing.Point(4, 25);
      this.tabPageCurrentTarget.Name = "tabPageCurrentTarget";
      this.tabPageCurrentTarget.Size = new System.Drawing.Size(284, 91);
      this.tabPageCurrentTarget.Text = "Current Target";
      // 
      // panel1
      // 
      this.panel1.Controls.Add(this.targetControlCurrent);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel1.Location = new System.Drawing.Point(0, 29);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(284, 62);
      // 
      // targetControlCurrent
      // 
      this.targetControlCurrent.AutoScroll = true;
      this.targetControlCurrent.Dock = System.Windows.Forms.DockStyle.Fill;
      this.targetControlCurrent.Location = new System.Drawing.Point(0, 0);
      this.targetControlCurrent.Name = "targetControlCurrent";
      this.targetControlCurrent.Size = new System.Drawing.Size(284, 62);
      this.targetControlCurrent.TabIndex = 0;
      // 
      // panelTarget
      // 
      this.panelTarget.BackColor = System.Drawing.SystemColors.Control;
      this.panelTarget.Controls.Add(this.labelTargetType);
      this.panelTarget.Controls.Add(this.textBoxTarget);
      this.panelTarget.Dock = System.Windows.Forms.DockStyle.Top;
      this.panelTarget.Location = new System.Drawing.Point(0, 0);
      this.panelTarget.Name = "panelTarget";
      this.panelTarget.Size = new System.Drawing.Size(284, 29);
      // 
      // labelTargetType
      // 
      this.labelTargetType.Location = new System.Drawing.Point(0, 6);
      this.labelTargetType.Name = "labelTargetType";
      this.labelTargetType.Size = new System.Drawing.Size(88, 17);
      this.labelTargetType.Text = "Target Type:";
      // 
      // textBoxTarget
      // 
      this.textBoxTarget.Enabled = false;
      this.textBoxTarget.Location = new System.Drawing.Point(94, 0);
      this.textBoxTarget.Name = "textBoxTarget";
      this.textBoxTarget.Size = new System.Drawing.Size(182, 23);
      this.textBoxTarget.TabIndex = 0;
      // 
      // textBoxSearchState
      // 
      this.textBoxSearchState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.textBoxSearchState.Location = new System.Drawing.Point(197, 19);
      this.textBoxSearchState.Name = "textBoxSearchState";
      this.textBoxSearchState.Size = new System.Drawing.Size(92, 23);
      this.textBoxSearchState.TabIndex = 15;
      // 
      // labelSearchState
      // 
      this.labelSearchState.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.labelSearchState.Location = new System.Drawing.Point(106, 19);
      this.labelSearchState.Name = "labelSearchState";
      this.labelSearchState.Size = new System.Drawing.Size(88, 18);
      this.labelSearchState.Text = "Search State:";
      this.labelSearchState.ParentChanged += new System.EventHandler(this.labelSearchState_ParentChanged);
      // 
      // SearchControl
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.BackColor = System.Drawing.SystemColors.Control;
      this.Controls.Add(this.textBoxSearchState);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.labelSearchState);
      this.Controls.Add(this.buttonSearch);
      this.Name = "SearchControl";
      this.Size = new System.Drawing.Size(292, 220);
      this.Controls.SetChildIndex(this.buttonSearch, 0);
      this.Controls.SetChildIndex(this._panelStatusBar, 0);
      this.Controls.SetChildIndex(this.labelSearchState, 0);
      this.Controls.SetChildIndex(this.tabControl1, 0);
      this.Controls.SetChildIndex(this.textBoxSearchState, 0);
      this.tabControl1.ResumeLayout(false);
      this.tabPageSearch.ResumeLayout(false);
      this.tabPageHaOnly.ResumeLayout(false);
      this.tabPageCurrentTarget.ResumeLayout(false);
      this.panel1.ResumeLayout(false);
      this.panelTarget.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Button buttonSearch;
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabPageSearch;
    private System.Windows.Forms.TabPage tabPageCurrentTarget;
    private TargetControl targetControlCurrent;
    private System.Windows.Forms.TextBox textBoxVA;
    private System.Windows.Forms.TextBox textBoxHA;
    private System.Windows.Forms.TextBox textBoxSearchState;
    private System.Windows.Forms.Label labelSearchState;
    private System.Windows.Forms.Panel panelTarget;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.TextBox textBoxTarget;
    private System.Windows.Forms.Label labelTargetType;
    private System.Windows.Forms.TabPage tabPageHaOnly;
    private System.Windows.Forms.TextBox textBoxHaOnly;
    private System.Windows.Forms.Label label3;
  }
}
