/*
 * Loads dashboard rows for a context object, either synchronously through Retrieve or on a
 * BackgroundWorker through RetrieveAsync, which reports through the DataRetrieved event. Both
 * paths call DoWork, which turns the object list from GetRoyalObjectList into one display row per
 * object. DoWork returns any exception as its result instead of throwing it; Retrieve rethrows it,
 * while the async path places it in the event's Error. Subclasses supply the objects by overriding
 * GetRoyalObjectList, which yields nothing by default.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace TaltaBex
{
  /// <summary>
  /// Result holder; the one-argument constructors leave the other member null.
  /// </summary>
  public class RoyalObjectDashboardItemRetrieverData
  {
    public List<DisplayRow> DisplayRows { get; set; }
    public object AlternateData { get; set; }

    public RoyalObjectDashboardItemRetrieverData()
    {
      this.DisplayRows = null;
      this.AlternateData = null;
    }

    public RoyalObjectDashboardItemRetrieverData(List<DisplayRow> displayRows)
    {
      this.DisplayRows = displayRows;
    }

    public RoyalObjectDashboardItemRetrieverData(object alternateData)
    {
      this.AlternateData = alternateData;
    }

    public RoyalObjectDashboardItemRetrieverData(List<DisplayRow> displayRows, object alternateData)
    {
      this.DisplayRows = displayRows;
      this.AlternateData = alternateData;
    }
  }

  /// <summary>
  /// Carries either Data or Error, plus the FilterObject in effect when the work finished.
  /// </summary>
  public class RoyalObjectDashboardItemRetrieverEventArgs : EventArgs
  {
    public RoyalObjectDashboardItemRetrieverData Data { get; set; }
    public Exception Error { get; set; }
    public RoyalBase FilterObject { get; set; }

    public RoyalObjectDashboardItemRetrieverEventArgs()
    {
      this.Data = null;
      this.Error = null;
    }

    public RoyalObjectDashboardItemRetrieverEventArgs(RoyalObjectDashboardItemRetrieverData data)
    {
      this.Data = data;
      this.Error = null;
    }

    public RoyalObjectDashboardItemRetrieverEventArgs(Exception error)
    {
      this.Data = null;
      this.Error = error;
    }
  }
  public abstract class RoyalObjectDashboardItemRetrieverBase : IDisposable
  {
    private System.ComponentModel.BackgroundWorker m_bgw;

    /// <summary>
    /// Starts with a no-op handler, so raising it needs no subscribers.
    /// </summary>
    public event EventHandler<RoyalObjectDashboardItemRetrieverEventArgs> DataRetrieved = (c, e) => { };

    public RoyalBase ContextObject { get; private set; }

    public RoyalBase FilterObject { get; set; }

    public bool IsBusy { get; private set; }

    protected RoyalObjectDashboardItemRetrieverBase(RoyalBase contextObject)
    {
      this.ContextObject = contextObject;
    }

    /// <summary>
    /// Any earlier worker is unhooked and disposed first, so a retrieval still running from a
    /// previous call no longer raises DataRetrieved.
    /// </summary>
    public void RetrieveAsync()
    {
      CleanupBackgroundWorker();
      m_bgw = new BackgroundWorker();
      m_bgw.RunWorkerCompleted += new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
      m_bgw.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
      m_bgw.RunWorkerAsync();
    }

    /// <summary>
    /// Runs on the caller's thread and leaves IsBusy untouched; a result that is neither data nor
    /// an exception, possible from an overridden DoWork, yields null.
    /// </summary>
    public RoyalObjectDashboardItemRetrieverData Retrieve()
    {
      var result = DoWork();
      Exception ex = result as Exception;
      RoyalObjectDashboardItemRetrieverData data = result as RoyalObjectDashboardItemRetrieverData;
      if (ex != null)
      {
        throw ex;
      }

      return data;
    }

    /// <summary>
    /// Runs on a thread-pool thread, so IsBusy turns true only once the worker actually starts.
    /// </summary>
    private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
    {
      IsBusy = true;
      e.Result = DoWork();
    }

    /// <summary>
    /// BackgroundWorker raises this on the synchronization context captured by RunWorkerAsync, such
    /// as the UI thread; IsBusy clears only after subscribers have run.
    /// </summary>
    private void BackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
    {
      var args = WorkCompleted(e.Result);
      if (DataRetrieved != null)
      {
        DataRetrieved(this, args);
      }

      IsBusy = false;
    }

    /// <summary>
    /// FilterObject is read at completion, so subscribers see any change made while the work was
    /// running.
    /// </summary>
    protected virtual RoyalObjectDashboardItemRetrieverEventArgs WorkCompleted(object result)
    {
      RoyalObjectDashboardItemRetrieverData data = result as RoyalObjectDashboardItemRetrieverData;
      Exception ex = result as Exception;
      return new RoyalObjectDashboardItemRetrieverEventArgs { Data = data, Error = ex, FilterObject = FilterObject };
    }

    protected virtual object DoWork()
    {
      try
      {
        return new RoyalObjectDashboardItemRetrieverData(GetDisplayRows(ContextObject));
      }
      catch (Exception ex)
      {
        return ex;
      }
    }

    protected virtual System.Collections.Generic.List<DisplayRow> GetDisplayRows(RoyalBase contextObject)
    {
      var objects = GetRoyalObjectList(contextObject);
      var displayRows = new System.Collections.Generic.List<DisplayRow>();
      foreach (var obj in objects)
      {
        displayRows.Add(obj.GetDisplayRow());
      }

      return displayRows;
    }

    protected virtual System.Collections.Generic.IEnumerable<RoyalBase> GetRoyalObjectList(RoyalBase contextObject) => new System.Collections.Generic.List<RoyalBase>();

    private void CleanupBackgroundWorker()
    {
      if (m_bgw != null)
      {
        var bgw = m_bgw;
        bgw.RunWorkerCompleted -= new RunWorkerCompletedEventHandler(BackgroundWorker_RunWorkerCompleted);
        bgw.DoWork -= new DoWorkEventHandler(BackgroundWorker_DoWork);
        bgw.Dispose();
      }
    }

    public void Dispose()
    {
      CleanupBackgroundWorker();
      ContextObject = null;
    }
  }
}
