// Simulated instrument: its small display, drawn into a window of its own (run on the simulator's own
// UI thread), with the instrument's buttons below it.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows.Forms;
    using Brimeto.Ssi.Interfaces.Display;

    public class SimulatedDisplay : ISsiDisplayBeta, IDisposable
    {
        private static readonly Size ScreenSize = new Size(160, 64);
        private static readonly Font ScreenFont = new Font(FontFamily.GenericSansSerif, 8, GraphicsUnit.Pixel);

        private readonly object _sync = new object();
        private IButtonListener _listener;
        private Task _events = Task.FromResult(0);
        private System.Threading.Timer _longPress;
        private Bitmap _screen;
        private bool _illuminated;
        private DisplayWindow _window;
        private bool _disposed;

        public SimulatedDisplay(SimulatedInstrument instrument)
        {
            _listener = DefaultButtonListener;
        }

        /// <summary>With no program listening, the instrument ignores its buttons.</summary>
        public IButtonListener DefaultButtonListener { get; } = new IgnoringListener();

        public void SetButtonListener(IButtonListener listener)
        {
            lock (_sync) _listener = listener;
            Redraw();
        }

        public bool IsSupported(DisplayElementType elementType) => true;

        public T CreateDisplayElement<T>(DisplayElementType elementType) where T : class, IDisplayElement
        {
            return (elementType == DisplayElementType.Text ? (IDisplayElement)new TextElement() : new BitmapElement()) as T;
        }

        public void UpdateDisplay(IEnumerable<IDisplayElement> elements)
        {
            var screen = new Bitmap(ScreenSize.Width, ScreenSize.Height);
            using (var graphics = Graphics.FromImage(screen))
            {
                foreach (var element in elements)
                {
                    if (element is IDisplayElementText text)
                    {
                        graphics.DrawString(text.Text, ScreenFont, Brushes.Black, text.Start.X, text.Start.Y);
                    }
                    else if (element is IDisplayElementBitmap bitmap && bitmap.Bitmap != null)
                    {
                        graphics.DrawImage(bitmap.Bitmap, 0, 0);
                    }
                }
            }
            lock (_sync) _screen = screen;
            Redraw();
        }

        public void ClearDisplay()
        {
            lock (_sync) _screen = null;
            Redraw();
        }

        public bool GetIllumination()
        {
            lock (_sync) return _illuminated;
        }

        public void SetIllumination(bool illuminated)
        {
            lock (_sync) _illuminated = illuminated;
            Redraw();
        }

        public void Dispose()
        {
            lock (_sync)
            {
                _disposed = true;
                _longPress?.Dispose();
                _window?.BeginInvoke(new Action(_window.Close));
            }
        }

        /// <summary>Opens the window when first needed and shows the display's current content.</summary>
        private void Redraw()
        {
            lock (_sync)
            {
                if (_disposed)
                {
                    return;
                }
                if (_window == null)
                {
                    var opened = new ManualResetEvent(false);
                    var thread = new Thread(() =>
                    {
                        _window = new DisplayWindow(this);
                        opened.Set();
                        // Pumped by hand, not by Application.Run: under Mono a form run with a context
                        // can't enable itself again (see DisplayWindow).
                        _window.Show();
                        while (!_window.IsDisposed)
                        {
                            Application.DoEvents();
                            Thread.Sleep(20);
                        }
                    }) { IsBackground = true, Name = "Simulated display" };
                    thread.SetApartmentState(ApartmentState.STA);
                    thread.Start();
                    opened.WaitOne();
                }
                var screen = _screen;
                var color = _illuminated ? Color.FromArgb(200, 230, 160) : Color.FromArgb(140, 150, 130);
                _window.BeginInvoke(new Action(() => _window.ShowScreen(screen, color)));
            }
        }

        /// <summary>A button of the instrument went down or up; held a second, it is a long press.</summary>
        private void Press(ButtonType button, bool down)
        {
            lock (_sync)
            {
                _longPress?.Dispose();
                _longPress = down ? new System.Threading.Timer(_ => Raise(l => l.OnButtonLongPressed(button)), null, 1000, Timeout.Infinite) : null;
            }
            Raise(down ? (Action<IButtonListener>)(l => l.OnButtonDown(button)) : l => l.OnButtonUp(button));
        }

        /// <summary>Calls the listener on a worker thread, one call after the other.</summary>
        private void Raise(Action<IButtonListener> call)
        {
            lock (_sync)
            {
                var listener = _listener;
                _events = _events.ContinueWith(_ => call(listener));
            }
        }

        private class TextElement : IDisplayElementText
        {
            public Interfaces.Display.Point Start { get; set; }

            public string Text { get; set; }
        }

        private class BitmapElement : IDisplayElementBitmap
        {
            public Size MaxBitmapSize => ScreenSize;

            public Bitmap Bitmap { get; set; }
        }

        private class IgnoringListener : IButtonListener
        {
            public void OnButtonDown(ButtonType type) { }

            public void OnButtonUp(ButtonType type) { }

            public void OnButtonLongPressed(ButtonType type) { }
        }

        private class DisplayWindow : Form
        {
            private readonly System.Windows.Forms.Timer _enable = new System.Windows.Forms.Timer { Interval = 300, Enabled = true };
            private readonly PictureBox _screen = new PictureBox { Name = "pictureBoxScreen", Location = new System.Drawing.Point(8, 8), Size = new Size(ScreenSize.Width * 2, ScreenSize.Height * 2), SizeMode = PictureBoxSizeMode.StretchImage, BorderStyle = BorderStyle.FixedSingle };

            public DisplayWindow(SimulatedDisplay display)
            {
                Name = "SimulatedDisplayWindow";
                Text = "Instrument display";
                FormBorderStyle = FormBorderStyle.FixedToolWindow;
                ControlBox = false;
                StartPosition = FormStartPosition.Manual;
                Location = new System.Drawing.Point(600, 40);
                ClientSize = new Size(_screen.Width + 16, _screen.Height + 52);
                Controls.Add(_screen);
                var buttons = (ButtonType[])Enum.GetValues(typeof(ButtonType));
                for (int i = 0; i < buttons.Length; i++)
                {
                    var type = buttons[i];
                    var button = new Button { Name = "button" + type, Text = type.ToString(), Location = new System.Drawing.Point(8 + i * _screen.Width / buttons.Length, _screen.Bottom + 10), Size = new Size(_screen.Width / buttons.Length - 4, 28) };
                    button.MouseDown += (s, e) => display.Press(type, true);
                    button.MouseUp += (s, e) => display.Press(type, false);
                    Controls.Add(button);
                }
                CreateHandle();
                // Under Mono a modal dialog of the program disables every open form, even this one on
                // its own thread, and a form opened during one takes no input until its Enabled is
                // applied to its X window again. So that the instrument's buttons stay usable, every
                // 300 ms the window sets Enabled and applies it (OnEnabledChanged) to its X window.
                _enable.Tick += (s, e) => { Enabled = true; OnEnabledChanged(e); };
            }

            public void ShowScreen(Image screen, Color background)
            {
                _screen.Image = screen;
                _screen.BackColor = background;
            }

            protected override void OnFormClosed(FormClosedEventArgs e)
            {
                _enable.Dispose();
                base.OnFormClosed(e);
            }
        }
    }
}
