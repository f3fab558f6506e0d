/*
 * Starts the sample app; any exception escaping App.Run is shown in full in a message box titled
 * with its message.
 */
using System;
using Brimeto.Ssi;
using Brimeto.Ssi.Sensors;
using System.Windows.Forms;

namespace Brimeto.Ssi.Samples.SampleAppCE
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [MTAThread]
        static void Main()
        {
            try
            {
                var app = new App();
                app.Run();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString(), ex.Message);
                // Rethrown unchanged after the box closes.
                throw;
            }
        }
    }
}
