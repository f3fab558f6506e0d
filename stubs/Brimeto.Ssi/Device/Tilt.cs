// Stand-in for the instrument SDK: the tilt sensor of an instrument.
namespace Brimeto.Ssi.Interfaces.Tilt
{
    using System;

    public interface ISsiTilt : ISsiInterface
    {
        IAsyncResult BeginGetTilt(AsyncCallback callback);

        ITilt EndGetTilt(IAsyncResult asyncResult);
    }

    /// <summary>The tilt in radians along the instrument's X and Y axes.</summary>
    public interface ITilt
    {
        double X { get; }

        double Y { get; }
    }
}
