/*
 * Runs an action on the thread that owns a control, and skips it once the control is disposed.
 */
namespace Brimeto.Ssi.Samples.SampleAppCE
{
    using System;
    using System.Windows.Forms;

    internal static class ControlExtensions
    {
        public static void SafeInvoke(this Control target, Action action)
        {
            if (target.IsDisposed)
            {
                return;
            }

            try
            {
                if (target.InvokeRequired)
                {
                    // Re-enters SafeInvoke on the UI thread, where InvokeRequired is false, so the
                    // action runs there; a disposal that races this call ends in the swallowed
                    // ObjectDisposedException.
                    target.Invoke(new Action<Control, Action>(SafeInvoke), target, action);
                }
                else
                {
                    action();
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }
    }
}
