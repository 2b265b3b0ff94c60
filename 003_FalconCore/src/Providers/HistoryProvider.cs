using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
  /// <summary>
  /// Providers for storing and working with history items.
  /// </summary>
  public class HistoryProvider : IProvideHistory
  {
    private const int MAX_CAPACITY = 20;
    private readonly IProvideJobData _jobDataProvider;
    /// <summary>
    /// Index 0 holds the newest snapshot. Snapshots are kept newest to oldest, with at most
    /// MAX_CAPACITY of them.
    /// </summary>
    private readonly List<JobDataHistory> _items = new List<JobDataHistory>(MAX_CAPACITY);
    /// <summary>
    /// -1 means the job data is current and not viewing any snapshot; a value of 0 or more is the
    /// index of the snapshot being shown.
    /// </summary>
    private int _position = -1;

    /// <summary>
    /// Initializes a new instance of the <see cref="HistoryProvider" /> class.
    /// </summary>
    /// <param name="jobDataProvider">The job data provider.</param>
    public HistoryProvider(IProvideJobData jobDataProvider)
    {
      _jobDataProvider = jobDataProvider;
    }

    /// <summary>
    /// Gets the position.
    /// </summary>
    /// <value>The position.</value>
    public int Position
    {
      get { return _position; }
    }

    /// <summary>
    /// Gets a value indicating whether this instance has history items.
    /// </summary>
    /// <value>
    /// 	<c>true</c> if this instance has history items; otherwise, <c>false</c>.
    /// </value>
    public bool HasHistoryItems
    {
      get { return _items.Count != 0; }
    }

    /// <summary>
    /// Clears this instance.
    /// </summary>
    public void Clear()
    {
      for (int i = _items.Count - 1; i >= 0; i--)
      {
        _items.RemoveAt(i);
      }

      _position = -1;
    }

    /// <summary>
    /// Takes the history point.
    /// </summary>
    public void TakeHistoryPoint()
    {
      // Snapshots newer than the current position are redo states, and taking a new snapshot
      // throws them away. For example, at position 3, indices 0 to 2 are removed and the old index
      // 3 becomes index 0.
      if (_position > 0)
      {
        for (int i = _position - 1; i >= 0; i--)
        {
          _items.RemoveAt(i);
        }

        _position = 0;
      }

      JobDataHistory history = JobDataHistory.CreateHistory(_jobDataProvider.GetJobData());
      _items.Insert(0, history);

      // At most one item is ever over the limit here, so removing index 20 drops only the oldest
      // snapshot.
      if (_items.Count > MAX_CAPACITY)
      {
        _items.RemoveAt(MAX_CAPACITY);
      }
    }

    /// <summary>
    /// Determines whether this instance can undo.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if this instance can undo; otherwise, <c>false</c>.
    /// </returns>
    public bool CanUndo()
    {
      // Undo is allowed only while there is an older snapshot beyond the current position.
      return _items.Count > 0 && _items.Count - 1 > _position;
    }

    /// <summary>
    /// Determines whether this instance can redo.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if this instance can redo; otherwise, <c>false</c>.
    /// </returns>
    public bool CanRedo()
    {
      return _position > 0 && _items.Count >= _position;
    }

    /// <summary>
    /// Undoes this instance.
    /// </summary>
    public void Undo()
    {
      // On the first undo from live data, the current state is saved at index 0 so that redo can
      // return to it, and then the step moves to index 1.
      if (_position == -1)
      {

        //At top of history
        //Take copy of current before undo so they can come back.
        TakeHistoryPoint();
        _position = 0;
      }

      _position += 1;

      //Update job data provider with job data.
      ApplyHistoryToJobData();
    }

    /// <summary>
    /// Redoes this instance.
    /// </summary>
    public void Redo()
    {
      // Moves toward newer snapshots; at position 0 the state shown is the one saved on the first
      // undo.
      _position -= 1;

      //Update job data provider with job data.
      ApplyHistoryToJobData();
    }

    private void ApplyHistoryToJobData()
    {
      // Copies the chosen snapshot into the live job data and then raises an event so listeners
      // can refresh.
      _items[_position].ApplyToJobData(_jobDataProvider.GetJobData());
      DomainEvents.Raise(new HistoryApplied());
    }
  }
}
