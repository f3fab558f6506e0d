/*
 * Lets the user start and cancel a total-station search and watch both the search state and the
 * current target. The constructor fills in default angles, subscribes to the change events of the
 * search and target services, and shows their current values; Dispose removes both subscriptions.
 * Each click goes to ButtonSearchOnClick, which uses the private _state either to build a
 * parameter from the selected tab and call BeginSearch, or to call BeginCancelSearch. Each
 * asynchronous completion callback reports success or failure to the status bar and returns the
 * control to Idle through SetState, which also sets the button's text and enabled flag.
 */
using System;
using System.Windows.Forms;
using Brimeto.Ssi.Components.Core.Formats;
using Brimeto.Ssi.Interfaces.TotalStation.Search;
using Brimeto.Ssi.Interfaces.TotalStation.Targets;

namespace Brimeto.Ssi.Samples.SampleAppCE.Controls.Interfaces
{
  internal partial class SearchControl : StatusControl
  {
    /// <summary>
    /// Button life cycle: Idle starts a search, Searching lets the same button cancel it, and
    /// Stopping disables the button until the cancel completes.
    /// </summary>
    private enum State
    {
      Idle,
      Searching,
      Stopping
    }
    /// <summary>
    /// Operation names passed to the SetStatus methods, so the begin, success and fail messages of
    /// one operation share one label.
    /// </summary>
    private const string cancelSearchString = "Cancel Search";
    private const string startSearchString = "Start Search";
    private readonly ISsiSearch _search;
    private readonly ISsiTargets _targets;
    /// <summary>
    /// Starts as Idle, the enum's default value, and changes only through SetState.
    /// </summary>
    private State _state;

    public SearchControl(ISsiSearch search, ISsiTargets targets)
    {
      _search = search;

      InitializeComponent();

      // Each angle box starts with text that Search later hands to Units.Angles.Parse.
      textBoxHA.Text = "15°";
      textBoxVA.Text = "15°";
      textBoxHaOnly.Text = "15°";

      search.SearchStateChanged += OnSearchStateChanged;
      // The box shows the state once here; later changes arrive through OnSearchStateChanged.
      textBoxSearchState.Text = _search.SearchState.ToString();

      _targets = targets;
      _targets.TargetChanged += OnTargetChanged;

      // The target panel and type box show the current target at once; OnTargetChanged refreshes
      // both afterwards.
      ITarget target = _targets.GetTarget();
      targetControlCurrent.SetTarget(target, true);
      textBoxTarget.Text = target.TargetType.ToString();
    }

    private void OnSearchStateChanged(object sender, SearchStateChangedEventArgs e)
    {
      this.SafeInvoke(() =>
        {
          // The event args carry the new state, so the text comes from e and is not read back from
          // the service.
          textBoxSearchState.Text = e.SearchState.ToString();
        });
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        // The services keep references to these handlers, so without unsubscribing they would go
        // on calling into a disposed control.
        _targets.TargetChanged -= OnTargetChanged;
        _search.SearchStateChanged -= OnSearchStateChanged;
        if (components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose(disposing);
    }

    private void OnTargetChanged(object sender, TargetChangedEventArgs e)
    {
      // The target control is updated directly, while only the type text box update goes through
      // SafeInvoke.
      targetControlCurrent.SetTarget(e.Target, true);
      this.SafeInvoke(() => textBoxTarget.Text = e.Target.TargetType.ToString());
    }

    private void ButtonSearchOnClick(object sender, EventArgs e)
    {
      // Stopping has no case, so a click while a cancel is pending does nothing; SetState also
      // disables the button in that state.
      switch (_state)
      {
        case State.Idle:
          Search();
          break;

        case State.Searching:
          SetStatusBegin(cancelSearchString);
          // Stopping is set before BeginCancelSearch so the button stays disabled while the cancel
          // runs; OnCancelSearchCompleted returns to Idle.
          SetState(State.Stopping);
          _search.BeginCancelSearch(OnCancelSearchCompleted);
          break;
      }
    }

    private void Search()
    {
      SearchParameterType type;

      // The parameter type follows the selected tab: Search gives Relative (HA and VA) and
      // Horizontal only gives RelativeHorizontalAngle; the Current Target tab has no parameter and
      // is rejected.
      if (tabControl1.TabPages.IndexOf(tabPageSearch) == tabControl1.SelectedIndex)
      {
        type = SearchParameterType.Relative;
      }
      else if (tabControl1.TabPages.IndexOf(tabPageHaOnly) == tabControl1.SelectedIndex)
      {
        type = SearchParameterType.RelativeHorizontalAngle;
      }
      else
      {
        MessageBox.Show("Invalid search parameter type");
        return;
      }

      // An unsupported type stops here with _state still Idle, so the user can pick another tab
      // and try again.
      if (!_search.IsSupported(type))
      {
        MessageBox.Show(string.Format("Cannot start search parameter type {0} is not supported.", type.ToString()));
        return;
      }

      ISearchParameter parameter = _search.CreateParameter(type);

      try
      {
        // The parameter for each type is cast to the interface that carries its angles; a parse
        // error in any box shows a message and leaves the search unstarted and _state unchanged.
        if (type == SearchParameterType.Relative)
        {
          ((ISearchParameterRelativeAngles)parameter).HorizontalAngle = Units.Angles.Parse(textBoxHA.Text);
          ((ISearchParameterRelativeAngles)parameter).VerticalAngle = Units.Angles.Parse(textBoxVA.Text);
        }
        if (type == SearchParameterType.RelativeHorizontalAngle)
        {
          ((ISearchParameterHorizontalAngle)parameter).HorizontalAngle = Units.Angles.Parse(textBoxHaOnly.Text);
        }
      }
      catch (ArgumentOutOfRangeException ex)
      {
        MessageBox.Show(string.Format("Invalid angles: {0}", ex.Message));
        return;
      }
      catch (FormatException)
      {
        MessageBox.Show("Error while parsing search angles.");
        return;
      }

      // Only a non-null parameter starts a search; otherwise nothing is reported and the state
      // stays Idle.
      if (parameter != null)
      {
        SetStatusBegin(startSearchString);
        // Searching is set before BeginSearch, so the Idle that OnSearchCompleted sets stays even
        // when the search ends at once.
        SetState(State.Searching);
        _search.BeginSearch(parameter, OnSearchCompleted);
      }
    }

    private void OnSearchCompleted(IAsyncResult asyncResult)
    {
      try
      {
        // Any exception from EndSearch becomes a failed status and does not escape the callback.
        _search.EndSearch(asyncResult);
        SetStatusSuccess(startSearchString);
      }
      catch (Exception ex)
      {
        SetStatusFail(startSearchString, ex);
      }

      // Idle is set after both success and failure, so the button becomes usable again either way.
      SetState(State.Idle);
    }

    private void OnCancelSearchCompleted(IAsyncResult asyncResult)
    {
      try
      {
        // A failed cancel is reported the same way, and the state again returns to Idle.
        _search.EndCancelSearch(asyncResult);
        SetStatusSuccess(cancelSearchString);
      }
      catch (Exception ex)
      {
        SetStatusFail(cancelSearchString, ex);
      }

      SetState(State.Idle);
    }

    private void SetState(State state)
    {
      // _state is written on the calling thread; only the button change goes through SafeInvoke,
      // and the completion callbacks also reach this method.
      _state = state;

      bool enabled;
      string text;
      switch (state)
      {
        case State.Idle:
          enabled = true;
          text = "Search";
          break;

        case State.Searching:
          enabled = true;
          text = "Stop";
          break;

        case State.Stopping:
          enabled = false;
          text = "Stopping";
          break;

        // Any value outside the three states disables the button and clears its text.
        default:
          enabled = false;
          text = string.Empty;
          break;
      }

      buttonSearch.SafeInvoke(() =>
        {
          buttonSearch.Enabled = enabled;
          buttonSearch.Text = text;
        });
    }

    private void labelSearchState_ParentChanged(object sender, EventArgs e)
    {

    }

  }
}
