// Stand-in for the instrument SDK: an RTK survey, its correction data sources and link parameters.
namespace Brimeto.Ssi.Interfaces.Gnss.Rtk
{
    using System;
    using System.Collections.Generic;

    public enum CorrectionDataSourceType
    {
        GSM,
        RtxViaSatellite,
        InternalRadio
    }

    public enum LinkParameterType
    {
        ExternalRadio,
        SbasSatelliteSettings
    }

    public enum CorrectionDataFormat
    {
        Rtcm2,
        Rtcm3
    }

    public enum Parity
    {
        NoParity,
        Even,
        Odd
    }

    public enum TectonicPlate
    {
        NotProvided,
        African,
        Antarctic,
        Eurasian,
        IndoAustralian,
        NorthAmerican,
        Pacific,
        SouthAmerican
    }

    /// <summary>A plate near a position: whether the position lies in it, and how far it is (m).</summary>
    public class TectonicPlateInfo
    {
        public TectonicPlateInfo(TectonicPlate tectonicPlate, bool inside, double distance)
        {
            TectonicPlate = tectonicPlate;
            Inside = inside;
            Distance = distance;
        }

        public TectonicPlate TectonicPlate { get; }

        public bool Inside { get; }

        public double Distance { get; }
    }

    public interface ICorrectionDataSource
    {
        CorrectionDataSourceType Type { get; }
    }

    public interface ICorrectionDataSourceGSMSettings : ICorrectionDataSource
    {
        IList<CorrectionDataFormat> ListSupportedCorrectionDataFormats();

        CorrectionDataFormat DataFormat { get; set; }

        string DialInitCommand { get; set; }

        string DialCommand { get; set; }

        string DialInNumber { get; set; }

        string HangUpCommand { get; set; }
    }

    public interface ICorrectionDataSourceRtxViaSatelliteSettings : ICorrectionDataSource
    {
        TectonicPlate TectonicPlate { get; set; }

        IAsyncResult BeginGetTectonicPlates(Coordinates coordinates, AsyncCallback callback);

        IList<TectonicPlateInfo> EndGetTectonicPlates(IAsyncResult asyncResult);
    }

    public interface ILinkParameter
    {
        LinkParameterType Type { get; }
    }

    public interface ILinkParameterExternalRadioSettings : ILinkParameter
    {
        int Port { get; set; }

        int BaudRate { get; set; }

        int DataBits { get; set; }

        int StopBits { get; set; }

        Parity Parity { get; set; }
    }

    public interface ILinkParameterSBASSatelliteSettings : ILinkParameter
    {
    }

    /// <summary>The settings a survey was last started with.</summary>
    public class RtkSurveySettings
    {
        public RtkSurveySettings(ICorrectionDataSource correctionDataSource, ILinkParameter linkParameter)
        {
            CorrectionDataSource = correctionDataSource;
            LinkParameter = linkParameter;
        }

        public ICorrectionDataSource CorrectionDataSource { get; }

        public ILinkParameter LinkParameter { get; }
    }

    public interface ISsiRtkSurvey : ISsiInterface
    {
        /// <summary>The settings of the last survey started; null before the first.</summary>
        RtkSurveySettings SurveySettings { get; }

        IList<CorrectionDataSourceType> ListSupportedCorrectionDataSourceTypes();

        IList<LinkParameterType> ListSupportedLinkParameterTypes();

        ICorrectionDataSource CreateCorrectionDataSource(CorrectionDataSourceType type);

        ILinkParameter CreateLinkParameter(LinkParameterType type);

        IAsyncResult BeginStartSurvey(ICorrectionDataSource correctionDataSource, ILinkParameter linkParameter, AsyncCallback callback);

        void EndStartSurvey(IAsyncResult asyncResult);

        IAsyncResult BeginStopSurvey(AsyncCallback callback);

        void EndStopSurvey(IAsyncResult asyncResult);
    }
}
