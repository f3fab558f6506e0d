// Stand-in for the instrument SDK: searching for a target around where the instrument points.
namespace Brimeto.Ssi.Interfaces.TotalStation.Search
{
    using System;

    /// <summary>Searches a window around the current direction and ends pointing at the target found.</summary>
    public interface ISsiSearch : ISsiInterface
    {
        event EventHandler<SearchStateChangedEventArgs> SearchStateChanged;

        SearchState SearchState { get; }

        bool IsSupported(SearchParameterType parameterType);

        ISearchParameter CreateParameter(SearchParameterType parameterType);

        IAsyncResult BeginSearch(ISearchParameter parameter, AsyncCallback callback);

        void EndSearch(IAsyncResult asyncResult);

        IAsyncResult BeginCancelSearch(AsyncCallback callback);

        void EndCancelSearch(IAsyncResult asyncResult);
    }

    public enum SearchState
    {
        Idle,
        Searching
    }

    public enum SearchParameterType
    {
        /// <summary>A window of horizontal and vertical size around the current direction.</summary>
        Relative,

        /// <summary>A horizontal window around the current direction, at any vertical angle.</summary>
        RelativeHorizontalAngle
    }

    public interface ISearchParameter
    {
    }

    /// <summary>The window's width and height in radians; ArgumentOutOfRangeException outside (0, 2π].</summary>
    public interface ISearchParameterRelativeAngles : ISearchParameter
    {
        double HorizontalAngle { get; set; }

        double VerticalAngle { get; set; }
    }

    /// <summary>The window's width in radians; ArgumentOutOfRangeException outside (0, 2π].</summary>
    public interface ISearchParameterHorizontalAngle : ISearchParameter
    {
        double HorizontalAngle { get; set; }
    }

    public class SearchStateChangedEventArgs : EventArgs
    {
        public SearchStateChangedEventArgs(SearchState searchState)
        {
            SearchState = searchState;
        }

        public SearchState SearchState { get; }
    }
}
