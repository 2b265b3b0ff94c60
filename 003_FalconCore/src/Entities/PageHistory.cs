/*
 * Keeps an undo/redo list of up to 20 page-manager snapshots with a cursor on the current one.
 * AddHistory drops any redo branch and appends, evicting the oldest entry when full and shifting
 * stored indices; Undo and Redo move the cursor and return a fresh deep clone so callers can edit
 * it without altering history. A movable floor limits how far Undo goes, and snapshots flagged
 * temporary can be removed together with ClearTemporaryPoints.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Entities
{
    [Serializable]
    public class PageHistory
    {
        /// <summary>
        /// Index of the current snapshot; -1 only before the constructor's first AddHistory.
        /// </summary>
        private int _currentHistoryPoint;
        private readonly List<IManageCurrentPage> _historyPoints;
        private readonly int _maxSize;
        /// <summary>
        /// Lowest index Undo may step back to; 0 means no floor.
        /// </summary>
        private int _maxUndoPage;
        /// <summary>
        /// Indices into _historyPoints of snapshots added as temporary.
        /// </summary>
        private readonly List<int> _temporaryHistoryPoints;

        public PageHistory(IManageCurrentPage manageCurrentPage)
        {
            _currentHistoryPoint = -1;
            _historyPoints = new List<IManageCurrentPage>(_maxSize);
            _maxSize = 20;
            _maxUndoPage = 0;
            _temporaryHistoryPoints = new List<int>();

            // Stores a clone so later edits to the caller's object leave the first snapshot
            // unchanged.
            AddHistory(DeepClone(manageCurrentPage), false, true);
        }

        public void SetMaxUndo(bool set)
        {
            if (set)
            {
                _maxUndoPage = _currentHistoryPoint;
            }
            else
                _maxUndoPage = 0;
        }


        public IManageCurrentPage Undo()
        {
            // At index 0 or at the floor the cursor stays put and a clone of the same snapshot is
            // returned again.
            if ((_currentHistoryPoint > 0) && (_currentHistoryPoint > _maxUndoPage))
            {
                _currentHistoryPoint--;
            }
            if (_historyPoints.Count == 0)
            {
                return null;
            }
            return DeepClone(_historyPoints[_currentHistoryPoint]);
        }

        public IManageCurrentPage Redo()
        {
            if (_currentHistoryPoint < (_historyPoints.Count - 1))
            {
                _currentHistoryPoint++;
            }
            if (_historyPoints.Count == 0)
            {
                return null;
            }
            return DeepClone(_historyPoints[_currentHistoryPoint]);
        }

        public void AddHistory(IManageCurrentPage pageData, bool temporary, bool constructorCalled)
        {
            // Empties Images on the object passed in, so snapshots carry no image data.
            pageData.GetJobData().Images.Clear();
            if ((_currentHistoryPoint + 1) < _historyPoints.Count)
            {
                // After undos the newer entries form a redo branch that a new entry discards, e.g.
                // 5 entries with the cursor at 2 removes entries 3 and 4 and their temporary
                // marks.
                int i = _historyPoints.Count - _currentHistoryPoint - 1;
                _historyPoints.RemoveRange(_currentHistoryPoint + 1, i);
                _temporaryHistoryPoints.RemoveAll(t => t > _currentHistoryPoint);
            }
            if (_historyPoints.Count < _maxSize)
            {
                _historyPoints.Add(pageData);
                _currentHistoryPoint++;
            }
            else
            {
                // When full, the cursor is already on the last entry, so dropping entry 0 and
                // appending keeps it on the newest snapshot; the floor and temporary indices shift
                // down by one, and a mark on the evicted entry is dropped.
                _historyPoints.RemoveAt(0);
                _historyPoints.Add(pageData);
                if (_maxUndoPage > 0)
                {
                    _maxUndoPage--;
                }
                for (int x = _temporaryHistoryPoints.Count - 1; x >= 0; x--)
                {
                    if (_temporaryHistoryPoints[x] - 1 < 0)
                    {
                        _temporaryHistoryPoints.RemoveAt(x);
                    }
                    else
                    {
                        _temporaryHistoryPoints[x]--;
                    }
                }
            }
            if (temporary)
                _temporaryHistoryPoints.Add(_currentHistoryPoint);
        }

        public void ClearTemporaryPoints()
        {
            // Marks are visited in reverse order of addition; each removal steps the cursor back
            // by one, never below 0, and marks beyond the list are ignored.
            for (int i = _temporaryHistoryPoints.Count - 1; i >= 0; i--)
            {
                if (_temporaryHistoryPoints[i] < _historyPoints.Count)
                {
                    _historyPoints.RemoveAt(_temporaryHistoryPoints[i]);
                    if (_currentHistoryPoint > 0)
                    {
                        _currentHistoryPoint--;
                    }
                }
            }
            _temporaryHistoryPoints.Clear();
        }

        public void ResetIsDirtyFlag()
        {
            // Every snapshot except the current one is marked dirty, so returning to this state by
            // undo or redo reads as clean.
            foreach (IManageCurrentPage historyPoint in _historyPoints)
            {
                historyPoint.GetJobData().IsDirty = true;
            }
            _historyPoints[_currentHistoryPoint].GetJobData().IsDirty = false;
        }

        public void Recolor()
        {
            foreach (IManageCurrentPage historyPoint in _historyPoints)
            {
                foreach (JobPage page in historyPoint.GetJobData().Pages)
                {
                    page.SetVisible(true);
                }
            }
        }

        public void RemovePageFromHistory(string name)
        {
            foreach (IManageCurrentPage historyPoint in _historyPoints)
            {

                // Walks a copy so the page can be removed mid-loop; only the first page with the
                // name is removed, and the remaining pages are renumbered from "0".
                foreach (JobPage page in historyPoint.GetJobData().Pages.ToList())
                {
                    if (page.Name == name)
                    {
                        historyPoint.GetJobData().Pages.Remove(page);
                        int i = 0;
                        foreach (var page1 in historyPoint.GetJobData().Pages.ToList())
                        {
                            page1.Id = i.ToString();
                            i++;
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Negates Undo's guard, so this is true exactly when Undo would not move the cursor.
        /// </summary>
        public bool ReachedBegining()
        {
            if ((_currentHistoryPoint == 0) || !(_currentHistoryPoint > _maxUndoPage))
            {
                return true;
            }
            return false;
        }

        public bool ReachedEnd()
        {
            if (_currentHistoryPoint == (_historyPoints.Count - 1))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Round-trips the object through BinaryFormatter in memory; every object in the graph must
        /// be [Serializable], and NonSerialized fields come back as their defaults.
        /// </summary>
        public static T DeepClone<T>(T obj)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, obj);
                ms.Position = 0;

                return (T)formatter.Deserialize(ms);
            }
        }
    }
}
