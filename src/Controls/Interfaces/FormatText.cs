namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
    /// <summary>
    /// Turns a cell's value into the text that CustomDataGridTextBoxColumn paints.
    /// </summary>
    internal delegate string FormatText(CustomDataGridTextBoxColumn column, object value);
}
