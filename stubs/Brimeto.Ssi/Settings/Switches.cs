// Stand-in for the instrument SDK: the instrument's switches (track light, reticle illumination, compensator).
namespace Brimeto.Ssi.Interfaces.TotalStation
{
    /// <summary>The track light that guides the rod person.</summary>
    public interface ISsiTrackLight : ISsiInterface
    {
        bool Enabled { get; set; }
    }

    /// <summary>The reticle's illumination.</summary>
    public interface ISsiReticle : ISsiInterface
    {
        bool Enabled { get; set; }
    }
}

namespace Brimeto.Ssi.Interfaces.Tilt
{
    /// <summary>The compensator that corrects the angles for the instrument's tilt.</summary>
    public interface ISsiTiltCompensator : ISsiInterface
    {
        bool Enabled { get; set; }
    }
}
