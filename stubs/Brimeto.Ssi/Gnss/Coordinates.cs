// Stand-in for the instrument SDK: a position on the earth, as the GNSS interfaces pass it.
namespace Brimeto.Ssi.Interfaces.Gnss
{
    /// <summary>A position: latitude and longitude in radians, height in metres.</summary>
    public class Coordinates
    {
        public Coordinates(double latitude, double longitude, double height)
        {
            Latitude = latitude;
            Longitude = longitude;
            Height = height;
        }

        public double Latitude { get; }

        public double Longitude { get; }

        public double Height { get; }
    }
}
