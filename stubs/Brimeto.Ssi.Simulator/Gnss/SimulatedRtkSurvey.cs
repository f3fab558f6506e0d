// Simulated instrument: the RTK survey, its correction data sources and link parameters.
namespace Brimeto.Ssi.Simulator.Gnss
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Brimeto.Ssi.Interfaces.Gnss;
    using Brimeto.Ssi.Interfaces.Gnss.Rtk;
    using Brimeto.Ssi.Sensors;

    public class SimulatedRtkSurvey : ISsiRtkSurvey
    {
        private bool _running;

        public SimulatedRtkSurvey(SimulatedInstrument instrument)
        {
        }

        public RtkSurveySettings SurveySettings { get; private set; }

        public IList<CorrectionDataSourceType> ListSupportedCorrectionDataSourceTypes() =>
            (CorrectionDataSourceType[])Enum.GetValues(typeof(CorrectionDataSourceType));

        public IList<LinkParameterType> ListSupportedLinkParameterTypes() =>
            (LinkParameterType[])Enum.GetValues(typeof(LinkParameterType));

        public ICorrectionDataSource CreateCorrectionDataSource(CorrectionDataSourceType type)
        {
            switch (type)
            {
                case CorrectionDataSourceType.GSM:
                    return new GsmSettings();
                case CorrectionDataSourceType.RtxViaSatellite:
                    return new RtxSettings();
                default:
                    return new DataSource { Type = type };
            }
        }

        public ILinkParameter CreateLinkParameter(LinkParameterType type)
        {
            return type == LinkParameterType.ExternalRadio ? new ExternalRadioSettings() : (ILinkParameter)new SbasSettings();
        }

        public IAsyncResult BeginStartSurvey(ICorrectionDataSource correctionDataSource, ILinkParameter linkParameter, AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                SurveySettings = new RtkSurveySettings(correctionDataSource, linkParameter);
                _running = true;
            }, callback);
        }

        public void EndStartSurvey(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        public IAsyncResult BeginStopSurvey(AsyncCallback callback)
        {
            return AsyncOperation.Run(() =>
            {
                if (!_running)
                {
                    throw new InvalidOperationException("No survey is running.");
                }
                _running = false;
            }, callback);
        }

        public void EndStopSurvey(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        private class DataSource : ICorrectionDataSource
        {
            public CorrectionDataSourceType Type { get; set; }
        }

        private class GsmSettings : DataSource, ICorrectionDataSourceGSMSettings
        {
            public GsmSettings() => Type = CorrectionDataSourceType.GSM;

            public IList<CorrectionDataFormat> ListSupportedCorrectionDataFormats() =>
                (CorrectionDataFormat[])Enum.GetValues(typeof(CorrectionDataFormat));

            public CorrectionDataFormat DataFormat { get; set; }

            public string DialInitCommand { get; set; }

            public string DialCommand { get; set; }

            public string DialInNumber { get; set; }

            public string HangUpCommand { get; set; }
        }

        /// <summary>
        /// Finds the plates near a position from a plain table of plates bounded by latitude and
        /// longitude (degrees; the first one that holds the point is its plate).
        /// </summary>
        private class RtxSettings : DataSource, ICorrectionDataSourceRtxViaSatelliteSettings
        {
            private const double EarthRadius = 6371000;
            private const double NeighbourDistance = 2000000;

            private static readonly (TectonicPlate Plate, double South, double North, double West, double East)[] Plates =
            {
                (TectonicPlate.Antarctic, -90, -60, -180, 180),
                (TectonicPlate.NorthAmerican, 15, 90, -180, -30),
                (TectonicPlate.SouthAmerican, -60, 15, -90, -30),
                (TectonicPlate.Pacific, -60, 15, -180, -90),
                (TectonicPlate.Eurasian, 35, 90, -30, 180),
                (TectonicPlate.African, -60, 35, -30, 50),
                (TectonicPlate.IndoAustralian, -60, 35, 50, 180),
            };

            public RtxSettings() => Type = CorrectionDataSourceType.RtxViaSatellite;

            public TectonicPlate TectonicPlate { get; set; }

            public IAsyncResult BeginGetTectonicPlates(Coordinates coordinates, AsyncCallback callback)
            {
                return AsyncOperation.Run(() =>
                {
                    double lat = coordinates.Latitude * 180 / Math.PI;
                    double lon = coordinates.Longitude * 180 / Math.PI;
                    var inside = Plates.FirstOrDefault(p => lat >= p.South && lat <= p.North && lon >= p.West && lon <= p.East).Plate;
                    if (inside == TectonicPlate.NotProvided)
                    {
                        throw new ArgumentException("The coordinates lie outside ±90° latitude or ±180° longitude.");
                    }
                    return Plates
                        .Select(p => new TectonicPlateInfo(p.Plate, p.Plate == inside,
                            p.Plate == inside ? 0 : Math.Round(Distance(lat, lon, Clamp(lat, p.South, p.North), Clamp(lon, p.West, p.East)))))
                        .Where(p => p.Inside || p.Distance <= NeighbourDistance)
                        .OrderBy(p => p.Distance)
                        .ToList();
                }, callback);
            }

            public IList<TectonicPlateInfo> EndGetTectonicPlates(IAsyncResult asyncResult) => AsyncOperation.End<List<TectonicPlateInfo>>(asyncResult);

            private static double Clamp(double value, double min, double max) => Math.Max(min, Math.Min(max, value));

            /// <summary>Great-circle distance in metres between two points given in degrees.</summary>
            private static double Distance(double lat1, double lon1, double lat2, double lon2)
            {
                double r = Math.PI / 180;
                double a = Math.Pow(Math.Sin((lat2 - lat1) * r / 2), 2)
                    + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Pow(Math.Sin((lon2 - lon1) * r / 2), 2);
                return 2 * EarthRadius * Math.Asin(Math.Sqrt(a));
            }
        }

        private class ExternalRadioSettings : ILinkParameterExternalRadioSettings
        {
            public LinkParameterType Type => LinkParameterType.ExternalRadio;

            public int Port { get; set; }

            public int BaudRate { get; set; }

            public int DataBits { get; set; }

            public int StopBits { get; set; }

            public Parity Parity { get; set; }
        }

        private class SbasSettings : ILinkParameterSBASSatelliteSettings
        {
            public LinkParameterType Type => LinkParameterType.SbasSatelliteSettings;
        }
    }
}
