using Falcon.Core.Entities;

namespace Falcon.Core.Interfaces
{
  /// <summary>
  /// Interface for classes providing undo redo functionality.
  /// </summary>
  public interface IProvideHistory
  {
    /// <summary>
    /// Takes the history point.
    /// </summary>
    void TakeHistoryPoint();

    /// <summary>
    /// Determines whether this instance can undo.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if this instance can undo; otherwise, <c>false</c>.
    /// </returns>
    bool CanUndo();

    /// <summary>
    /// Determines whether this instance can redo.
    /// </summary>
    /// <returns>
    /// 	<c>true</c> if this instance can redo; otherwise, <c>false</c>.
    /// </returns>
    bool CanRedo();

    /// <summary>
    /// Undoes this instance.
    /// </summary>
    void Undo();

    /// <summary>
    /// Redoes this instance.
    /// </summary>
    void Redo();

    /// <summary>
    /// Clears this instance.
    /// </summary>
    void Clear();
  }

}
