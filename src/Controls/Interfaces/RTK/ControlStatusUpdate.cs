namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces.RTK
{
    /// <summary>
    /// Lets an RTK panel report a status text to the page that hosts it.
    /// </summary>
    public delegate void ControlStatusUpdate(string status);
}
