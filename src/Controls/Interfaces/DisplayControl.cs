/*
 * Lets the user build a list of elements for a sensor display, draw or clear them, and switch
 * illumination. The constructor fills the combo box with sample text and bitmap elements, one
 * group for each element type the display supports. Add copies the chosen ElementItem into the
 * list box, and Draw sends the list-box elements to UpdateDisplay in list order. Results and
 * display button events both go to the status bar inherited from StatusControl. Dispose restores
 * the display's default button listener.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Brimeto.Ssi.Interfaces.Display;
using Brimeto.Ssi.Samples.SampleAppCE.Properties;
using Point = Brimeto.Ssi.Interfaces.Display.Point;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    internal partial class DisplayControl : StatusControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

		private readonly ISsiDisplayBeta _display;
	    private readonly ButtonListener _listener;

		public DisplayControl(ISsiDisplayBeta display)
		{
			_display = display;
			// The listener forwards each button event as a status message through SetStatus.
			_listener = new ButtonListener(SetStatus);
			InitializeComponent();

			InitSelectorCombo();
			
			_display.SetButtonListener(_listener);

			// If the display reports illumination on, setting Checked raises the wired
			// CheckStateChanged handler. That handler writes the same value back to the display
			// and reports success.
			checkBoxIlluminated.Checked = _display.GetIllumination();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// Puts back the display's own listener, so button events no longer call into this
				// control after disposal.
				_display.SetButtonListener(_display.DefaultButtonListener);
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		private void InitSelectorCombo()
		{
			// Text items go in first, then the three bitmaps, and the combo box shows them in that
			// order.
			if (_display.IsSupported(DisplayElementType.Text))
			{
				AddTextItem(new Point(0, 4), "Brimeto Precision SDK", "TPSDK");
				AddTextItem(new Point(0, 14), "Hello World", "Hello World");
			}

			if (_display.IsSupported(DisplayElementType.Bitmap))
			{
				var bmp = _display.CreateDisplayElement<IDisplayElementBitmap>(DisplayElementType.Bitmap);
				// Each generated bitmap is sized from its own element's MaxBitmapSize.
				bmp.Bitmap = CreateFadeOutBitmap(bmp.MaxBitmapSize);
				comboBoxElementSelector.Items.Add(new ElementItem(bmp, "FadeOut Bitmap"));

				var bmpChessBoard = _display.CreateDisplayElement<IDisplayElementBitmap>(DisplayElementType.Bitmap);
				bmpChessBoard.Bitmap = CreateChessBoardBitmap(bmpChessBoard.MaxBitmapSize);
				comboBoxElementSelector.Items.Add(new ElementItem(bmpChessBoard, "ChessBoard Bitmap"));

				var bmpBrimeto = _display.CreateDisplayElement<IDisplayElementBitmap>(DisplayElementType.Bitmap);
				// The resource bitmap is assigned as it is, without being sized to MaxBitmapSize.
				bmpBrimeto.Bitmap = Resources.BrimetoBitmap;
				comboBoxElementSelector.Items.Add(new ElementItem(bmpBrimeto, "Brimeto Bitmap"));
			}

			// Preselects the first element, so Add works before the user makes a choice.
			comboBoxElementSelector.SelectedIndex = 0;
		}

		private void AddTextItem(Point start, string text, string caption)
		{
			var txt = _display.CreateDisplayElement<IDisplayElementText>(DisplayElementType.Text);
			txt.Start = start;
			txt.Text = text;
			comboBoxElementSelector.Items.Add(new ElementItem(txt, caption));
		}

		/// <summary>
		/// Pairs a display element with its caption. ToString returns the caption, which is the
		/// text the combo box and list box show.
		/// </summary>
		class ElementItem
		{
			private readonly IDisplayElement _element;
			private readonly string _caption;

			public ElementItem(IDisplayElement element, string caption)
			{
				_element = element;
				_caption = caption;
			}

			public IDisplayElement Element
			{
				get { return _element; }
			}

			public override string ToString()
			{
				return _caption;
			}
		}

		private Bitmap CreateFadeOutBitmap(Size size)
		{
			var bmp = new Bitmap(size.Width, size.Height);

			for (var y = 0; y < bmp.Height; y++)
			{
				for (var x = 0; x < bmp.Width; x++)
				{
					// Brightness grows with x and is the same in every row. With a width of 128:
					// x=0 gives 0 (black), x=64 gives 127, and x=127 gives 253.
					var col = (int)(255.0 * (((double)x) / bmp.Width));
					bmp.SetPixel(x, y, Color.FromArgb(col, col, col));
				}
			}

			return bmp;
		}

		private Bitmap CreateChessBoardBitmap(Size size)
		{
			var bmp = new Bitmap(size.Width, size.Height);

			for (var y = 0; y < bmp.Height; y++)
			{
				for (var x = 0; x < bmp.Width; x++)
				{
					// Pixels where x+y is even are white and the rest are black, giving
					// single-pixel squares: (0,0) is white and (1,0) is black.
					var col = ((y + x) % 2) == 0 ? 255 : 0;
					bmp.SetPixel(x, y, Color.FromArgb(col, col, col));
				}
			}

			return bmp;
		}

		private void ButtonAddOnClick(object sender, EventArgs e)
		{
			// Adds the same ElementItem instance each time, so adding an item twice makes it draw
			// twice.
			listBox1.Items.Add(comboBoxElementSelector.SelectedItem);
		}

		private void ButtonRemoveOnClick(object sender, EventArgs e)
		{
			// With nothing selected, the last item is removed instead. An empty list is left
			// unchanged.
			var sel = listBox1.SelectedItem ?? listBox1.Items.OfType<object>().LastOrDefault();

			if (sel != null)
			{
				listBox1.Items.Remove(sel);			
			}
		}

	    private void ButtonDrawOnClick(object sender, EventArgs e)
		{
			try
			{
				SetStatusBegin("Updating display");
				// Only ElementItem entries are passed, in list-box order.
				_display.UpdateDisplay(listBox1.Items.OfType<ElementItem>().Select(ei => ei.Element));
				SetStatusSuccess("Updating display");
			}
			catch (Exception exc)
			{
				SetStatusFail("Updating display", exc);
			}
		}

		private void ButtonClearOnClick(object sender, EventArgs e)
		{
			try
			{
				SetStatusBegin("Clear display");
				_display.ClearDisplay();
				SetStatusSuccess("Clear display");
			}
			catch (Exception exc)
			{
				SetStatusFail("Clear display", exc);
			}
		}

		private void CheckBoxIlluminatedOnCheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// On failure, the checkbox keeps the state the user set.
				_display.SetIllumination(checkBoxIlluminated.Checked);
				SetStatusSuccess("Changing Illumination");
			}
			catch (Exception exc)
			{
				SetStatusFail("Changing Illumination", exc);
			}
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
        {
			this.checkBoxIlluminated = new System.Windows.Forms.CheckBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.buttonDraw = new System.Windows.Forms.Button();
			this.buttonRemove = new System.Windows.Forms.Button();
			this.buttonAdd = new System.Windows.Forms.Button();
			this.buttonClear = new System.Windows.Forms.Button();
			this.comboBoxElementSelector = new System.Windows.Forms.ComboBox();
			this.SuspendLayout();
			// 
			// _panelStatusBar
			// 
			this._panelStatusBar.Location = new System.Drawing.Point(0, 189);
			this._panelStatusBar.Size = new System.Drawing.Size(269, 23);
			// 
			// checkBoxIlluminated
			// 
			this.checkBoxIlluminated.Location = new System.Drawing.Point(181, 121);
			this.checkBoxIlluminated.Name = "checkBoxIlluminated";
			this.checkBoxIlluminated.Size = new System.Drawing.Size(76, 17);
			this.checkBoxIlluminated.TabIndex = 7;
			this.checkBoxIlluminated.Text = "Illuminated";
			this.checkBoxIlluminated.CheckStateChanged += new System.EventHandler(this.CheckBoxIlluminatedOnCheckedChanged);
			// 
			// listBox1
			// 
			this.listBox1.Location = new System.Drawing.Point(6, 32);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(171, 146);
			this.listBox1.TabIndex = 6;
			// 
			// buttonDraw
			// 
			this.buttonDraw.Location = new System.Drawing.Point(183, 61);
			this.buttonDraw.Name = "buttonDraw";
			this.buttonDraw.Size = new System.Drawing.Size(75, 23);
			this.buttonDraw.TabIndex = 4;
			this.buttonDraw.Text = "Draw";
			this.buttonDraw.Click += new EventHandler(ButtonDrawOnClick);
			// 
			// buttonRemove
			// 
			this.buttonRemove.Location = new System.Drawing.Point(183, 32);
			this.buttonRemove.Name = "buttonRemove";
			this.buttonRemove.Size = new System.Drawing.Size(75, 23);
			this.buttonRemove.TabIndex = 3;
			this.buttonRemove.Text = "Remove";
			this.buttonRemove.Click += new EventHandler(ButtonRemoveOnClick);
			// 
			// buttonAdd
			// 
			this.buttonAdd.Location = new System.Drawing.Point(183, 3);
			this.buttonAdd.Name = "buttonAdd";
			this.buttonAdd.Size = new System.Drawing.Size(75, 23);
			this.buttonAdd.TabIndex = 1;
			this.buttonAdd.Text = "Add";
			this.buttonAdd.Click += new EventHandler(ButtonAddOnClick);
			// 
			// buttonClear
			// 
			this.buttonClear.Location = new System.Drawing.Point(182, 90);
			this.buttonClear.Name = "buttonClear";
			this.buttonClear.Size = new System.Drawing.Size(75, 25);
			this.buttonClear.TabIndex = 5;
			this.buttonClear.Text = "Clear";
			this.buttonClear.Click += new EventHandler(ButtonClearOnClick);
			// 
			// comboBoxElementSelector
			// 
			this.comboBoxElementSelector.Location = new System.Drawing.Point(6, 3);
			this.comboBoxElementSelector.Name = "comboBoxElementSelector";
			this.comboBoxElementSelector.Size = new System.Drawing.Size(171, 23);
			this.comboBoxElementSelector.TabIndex = 0;
			// 
			// DisplayControl
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.Controls.Add(this.buttonAdd);
			this.Controls.Add(this.buttonRemove);
			this.Controls.Add(this.buttonClear);
			this.Controls.Add(this.buttonDraw);
			this.Controls.Add(this.comboBoxElementSelector);
			this.Controls.Add(this.listBox1);
			this.Controls.Add(this.checkBoxIlluminated);
			this.Name = "DisplayControl";
			this.Size = new System.Drawing.Size(269, 212);
			this.Controls.SetChildIndex(this.checkBoxIlluminated, 0);
			this.Controls.SetChildIndex(this.listBox1, 0);
			this.Controls.SetChildIndex(this.comboBoxElementSelector, 0);
			this.Controls.SetChildIndex(this.buttonDraw, 0);
			this.Controls.SetChildIndex(this.buttonClear, 0);
			this.Controls.SetChildIndex(this.buttonRemove, 0);
			this.Controls.SetChildIndex(this.buttonAdd, 0);
			this.Controls.SetChildIndex(this._panelStatusBar, 0);
			this.ResumeLayout(false);
		}

		#endregion

		private Button buttonDraw;
		private Button buttonRemove;
		private Button buttonAdd;
		private Button buttonClear;
		private ComboBox comboBoxElementSelector;
		private ListBox listBox1;
		private CheckBox checkBoxIlluminated;
	}

	/// <summary>
	/// Turns each button event into a message naming the button and the event, then hands it to the
	/// callback.
	/// </summary>
	internal class ButtonListener: IButtonListener
	{
		private readonly Action<string> _statusCallback;

		public ButtonListener(Action<string> statusCallback)
		{
			_statusCallback = statusCallback;
		}

		public void OnButtonDown(ButtonType type)
		{
			_statusCallback(string.Format("Button {0} down", type));
		}

		public void OnButtonLongPressed(ButtonType type)
		{
			_statusCallback(string.Format("Button {0} long pressed", type));
		}

		public void OnButtonUp(ButtonType type)
		{
			_statusCallback(string.Format("Button {0} up", type));
		}
	}
}
