/*
 * Undo and redo history. Points are taken as temporary or lasting, pages are added or removed, and
 * ReachedBegining and ReachedEnd report whether either end of the history has been reached.
 */
namespace Falcon.Core.Interfaces
{
    public interface IJobHistoryProvider
    {
        bool Refresh { get; set; }

        void SetMaxUndo(bool set);

        void Undo();

        void Redo();

        void TakeHistoryPoint(bool temporary);

        void AddHistoryPage();

        void RemoveHistoryPage(int index,string name);

        void ClearTemporaryPoints();

        void ResetIsDirtyFlags();

        void Clear(bool newJob);

        bool ReachedBegining();

        bool ReachedEnd();

        void Recolor();
    }
}
