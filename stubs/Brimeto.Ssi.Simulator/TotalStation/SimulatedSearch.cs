// Simulated instrument: searches a window around the current direction for one of the targets set up around it.
namespace Brimeto.Ssi.Simulator
{
    using System;
    using System.Linq;
    using System.Threading;
    using Brimeto.Ssi.Interfaces.TotalStation.Search;
    using Brimeto.Ssi.Sensors;

    /// <summary>
    /// A search sweeps the window for 1.5 s, then turns the instrument to the target inside it
    /// nearest to where it pointed, or fails when there is none.
    /// </summary>
    public class SimulatedSearch : ISsiSearch
    {
        /// <summary>The targets' directions, HA and VA in degrees.</summary>
        private static readonly double[][] Targets = { new[] { 5.0, 93.0 }, new[] { 95.0, 88.0 }, new[] { 200.0, 91.0 }, new[] { 290.0, 86.0 } };

        private readonly SimulatedInstrument _instrument;
        private ManualResetEvent _cancel = new ManualResetEvent(false);
        private ManualResetEvent _ended = new ManualResetEvent(true);

        public SimulatedSearch(SimulatedInstrument instrument)
        {
            _instrument = instrument;
        }

        public event EventHandler<SearchStateChangedEventArgs> SearchStateChanged;

        public SearchState SearchState { get; private set; }

        public bool IsSupported(SearchParameterType parameterType) => true;

        /// <summary>The window covers everything until its sizes are set.</summary>
        public ISearchParameter CreateParameter(SearchParameterType parameterType) => new Window();

        public IAsyncResult BeginSearch(ISearchParameter parameter, AsyncCallback callback)
        {
            var window = (Window)parameter;
            var cancel = _cancel = new ManualResetEvent(false);
            var ended = _ended = new ManualResetEvent(false);
            return AsyncOperation.Run(() =>
            {
                SetState(SearchState.Searching);
                try
                {
                    if (cancel.WaitOne(1500))
                    {
                        // The instrument takes a moment to brake before the search ends.
                        Thread.Sleep(300);
                        throw new OperationCanceledException("The search was cancelled.");
                    }
                    double ha = _instrument.HorizontalAngle, va = _instrument.VerticalAngle;
                    var found = Targets.Select(t => new { Ha = t[0] * Math.PI / 180, Va = t[1] * Math.PI / 180 })
                        .Select(t => new { t.Ha, t.Va, DHa = Math.Abs(SimulatedInstrument.Normalize(t.Ha - ha + Math.PI) - Math.PI), DVa = Math.Abs(t.Va - va) })
                        .Where(t => t.DHa <= window.HorizontalAngle / 2 && t.DVa <= window.VerticalAngle / 2)
                        .OrderBy(t => t.DHa + t.DVa)
                        .FirstOrDefault();
                    if (found == null)
                    {
                        throw new InvalidOperationException("No target found in the window searched.");
                    }
                    _instrument.Turn(found.Ha, found.Va);
                }
                finally
                {
                    SetState(SearchState.Idle);
                    ended.Set();
                }
            }, callback);
        }

        public void EndSearch(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        /// <summary>Ends when the cancelled search has ended.</summary>
        public IAsyncResult BeginCancelSearch(AsyncCallback callback) => AsyncOperation.Run(() =>
        {
            _cancel.Set();
            _ended.WaitOne();
        }, callback);

        public void EndCancelSearch(IAsyncResult asyncResult) => AsyncOperation.End(asyncResult);

        private void SetState(SearchState state)
        {
            SearchState = state;
            SearchStateChanged?.Invoke(this, new SearchStateChangedEventArgs(state));
        }

        /// <summary>Width and height of the window around the current direction, in radians.</summary>
        private class Window : ISearchParameterRelativeAngles, ISearchParameterHorizontalAngle
        {
            private double _horizontalAngle = 2 * Math.PI;
            private double _verticalAngle = 2 * Math.PI;

            public double HorizontalAngle
            {
                get { return _horizontalAngle; }
                set { _horizontalAngle = Check(value); }
            }

            public double VerticalAngle
            {
                get { return _verticalAngle; }
                set { _verticalAngle = Check(value); }
            }

            private static double Check(double size)
            {
                if (size <= 0 || size > 2 * Math.PI)
                {
                    throw new ArgumentOutOfRangeException(null, "A search window must be more than 0° and at most 360°.");
                }
                return size;
            }
        }
    }
}
