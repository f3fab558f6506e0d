// Stand-in for the instrument SDK: how the program shows and reads angles, distances and percentages.
namespace Brimeto.Ssi.Components.Core.Formats
{
    using System;
    using System.Globalization;

    public enum AngleTypes
    {
        /// <summary>Degrees, shown with a degree sign.</summary>
        Degrees,

        /// <summary>Decimal degrees, shown as a plain number.</summary>
        Decimal
    }

    public enum DistanceTypes
    {
        MetricMeter
    }

    /// <summary>The units the program shows values in.</summary>
    public static class Units
    {
        public static readonly UnitsAngle Angles = new UnitsAngle(AngleTypes.Degrees, 4);

        public static readonly UnitsDistance Distances = new UnitsDistance(DistanceTypes.MetricMeter, 3);

        public static readonly UnitsDistance StandardDeviations = new UnitsDistance(DistanceTypes.MetricMeter, 4);

        public static readonly UnitsPercentage Percentage = new UnitsPercentage();

        internal static double ParseNumber(string text, string unit)
        {
            string number = (text ?? string.Empty).Trim();
            if (unit.Length > 0 && number.EndsWith(unit, StringComparison.OrdinalIgnoreCase))
            {
                number = number.Substring(0, number.Length - unit.Length).Trim();
            }
            // Throws FormatException on text that isn't a number.
            return double.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        internal static string FormatNumber(double value, int decimals)
        {
            return value.ToString("F" + decimals, CultureInfo.InvariantCulture);
        }
    }

    /// <summary>Angles are radians inside the SDK and degrees on screen.</summary>
    public class UnitsAngle
    {
        private readonly AngleTypes _type;
        private readonly int _decimals;

        public UnitsAngle(AngleTypes type, int decimals)
        {
            _type = type;
            _decimals = decimals;
        }

        private string Symbol => _type == AngleTypes.Degrees ? "°" : string.Empty;

        public string Format(double radians)
        {
            return Units.FormatNumber(radians * 180.0 / Math.PI, _decimals) + Symbol;
        }

        public double Parse(string text)
        {
            return Units.ParseNumber(text, "°") * Math.PI / 180.0;
        }
    }

    /// <summary>Distances are metres inside the SDK and on screen.</summary>
    public class UnitsDistance
    {
        private readonly int _decimals;

        public UnitsDistance(DistanceTypes type, int decimals)
        {
            _decimals = decimals;
        }

        public string Format(double metres)
        {
            return Units.FormatNumber(metres, _decimals) + " m";
        }

        public double Parse(string text)
        {
            return Units.ParseNumber(text, "m");
        }
    }

    /// <summary>A percentage from 0 to 100.</summary>
    public class UnitsPercentage
    {
        public string Format(double percent)
        {
            return Units.FormatNumber(percent, 0) + " %";
        }
    }
}
