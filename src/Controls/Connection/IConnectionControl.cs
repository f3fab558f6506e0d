namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Connection
{
    using System.Collections.Generic;

    using Brimeto.Ssi.Connection;

    /// <summary>
    /// A panel of the connect dialog: it collects the parameters of one connection type.
    /// </summary>
    internal interface IConnectionControl
    {
        ConnectionType ConnectionType { get; }

        IEnumerable<IConnectionParameter> ConnectionParameters { get; }
    }
}
