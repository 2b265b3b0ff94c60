/*
 * Keeps an undo/redo history for each job page, one PageHistory per page in HistoryPages, indexed
 * by the integer parsed from the job's CurrentPageId. It registers itself for domain events.
 * AddHistoryPoint and AddTemporaryHistoryPoint store binary deep clones of the current-page
 * object, and JobDataSet appends a page history unless LoadingNewJob is set. Undo and Redo hand
 * the chosen snapshot back to the current-page manager and raise CurrentPageChanged with BestFit
 * off. When a page is removed, its list entry goes and its name is passed to every remaining
 * history.
 */
using System.Collections.Generic;
using Falcon.Core.Events;
using Falcon.Core.Engine;
using System;
using Falcon.Core.Entities;
using Falcon.Core.Interfaces;

using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Falcon.Core.Providers
{
    [Serializable]
    public class JobHistoryProvider : IJobHistoryProvider, Handles<AddHistoryPoint>, Handles<AddTemporaryHistoryPoint>, Handles<JobDataSet>
    {
        #region  Fields

        private readonly IProvideJobData _jobDataProvider;

        private readonly IManageCurrentPage _manageCurrentPage;

        /// <summary>
        /// A page's position in this list must match the integer form of CurrentPageId. For
        /// example, CurrentPageId "2" selects HistoryPages[2].
        /// </summary>
        public readonly List<PageHistory> HistoryPages;

        #endregion

        #region  Constructors and Destructors

        public JobHistoryProvider(
            IProvideJobData jobDataProvider,
            IManageCurrentPage manageCurrentPage)
        {
            _jobDataProvider = jobDataProvider;
            _manageCurrentPage = manageCurrentPage;
            HistoryPages = new List<PageHistory>();

            // Registering here makes the Handle methods below receive events as soon as the
            // provider is constructed.
            DomainEvents.RegisterPresenter(this);
            Refresh = true;

            LoadingNewJob = false;
            ImagesIsDirty = false;
        }

        #endregion

        #region  Public Methods and Operators

        public void Handle(JobDataSet args)
        {
            // While LoadingNewJob is true, JobDataSet adds no page history; otherwise each
            // JobDataSet appends one.
            if (!LoadingNewJob)
            {
                HistoryPages.Add(new PageHistory(_manageCurrentPage));
            }
        }

        public bool Refresh { get; set; }

        public void SetMaxUndo(bool set)
        {
            foreach (var page in HistoryPages)
            {
                page.SetMaxUndo(set);
            }
        }

        public void Undo()
        {
            // Refresh stays false while the undone state is applied and the event is raised, and
            // is set back to true afterwards. Redo does not touch it.
            Refresh = false;

            // CurrentPageId must parse as an integer inside the HistoryPages range, or the parse
            // or the index throws.
            var pageNumber = int.Parse(_jobDataProvider.GetJobData().CurrentPageId);
            var trans = HistoryPages[pageNumber].Undo();
            // When images have changed since the last reset, the restored job is marked dirty even
            // if the snapshot itself was clean.
            if (ImagesIsDirty)
            {
                trans.GetJobData().IsDirty = true;
            }

            _manageCurrentPage.UpdateManageCurrentPageObject(trans);

            DomainEvents.Raise(new CurrentPageChanged {BestFit = false});
            Refresh = true;
        }

        public void Redo()
        {
            var pageNumber = int.Parse(_jobDataProvider.GetJobData().CurrentPageId);
            var trans = HistoryPages[pageNumber].Redo();

            if (ImagesIsDirty)
            {
                trans.GetJobData().IsDirty = true;
            }
            _manageCurrentPage.UpdateManageCurrentPageObject(trans);

            DomainEvents.Raise(new CurrentPageChanged { BestFit = false });
        }

        public void TakeHistoryPoint(bool temporary)
        {
            // called when a task ends that isn't a non-repeated measurement or a highlight entity selection
            _jobDataProvider.GetJobData().IsDirty = true;

            var pageNumber = int.Parse(_jobDataProvider.GetJobData().CurrentPageId);
            // The current-page object is deep-cloned so that later edits do not alter the stored
            // snapshot. Its whole object graph must be serializable.
            var cloned = DeepClone(_manageCurrentPage);

            HistoryPages[pageNumber].AddHistory(cloned, temporary, false);
        }

        public void AddHistoryPage()
        {
            HistoryPages.Add(new PageHistory(_manageCurrentPage));

            DomainEvents.Raise(new PageAdded());
        }

        public void ClearTemporaryPoints() // called when hover leaves an entity.
        {
            foreach (var history in HistoryPages)
            {
                history.ClearTemporaryPoints();
            }
        }

        /// <summary>
        /// index removes that page's own history, and name is then passed to each remaining history
        /// through RemovePageFromHistory.
        /// </summary>
        public void RemoveHistoryPage(int index, string name)
        {
            HistoryPages.RemoveAt(index);

            foreach (var page in HistoryPages)
            {
                page.RemovePageFromHistory(name);

            }
        }

        public void ResetIsDirtyFlags()
        {
            foreach (var page in HistoryPages)
            {
                page.ResetIsDirtyFlag();
            }
            ImagesIsDirty = false;
        }

        /// <summary>
        /// With newJob true, a single fresh page history remains; with false, the list stays empty
        /// until pages are added.
        /// </summary>
        public void Clear(bool newJob)
        {
            HistoryPages.Clear();
            if (newJob)
            {
                var pageHistory = new PageHistory(_manageCurrentPage);
                HistoryPages.Add(pageHistory);
            }
        }

        public bool ReachedBegining()
        {
            var pageNumber = int.Parse(_jobDataProvider.GetJobData().CurrentPageId);

            // A page number of -1 counts as both the beginning and the end. && binds tighter than
            // ||, so an empty list with page 0 returns false without indexing.
            if (pageNumber == -1 || HistoryPages?.Count > 0 && HistoryPages[pageNumber].ReachedBegining())
            {
                return true;
            }
            return false;
        }

        public bool ReachedEnd()
        {
            var pageNumber = int.Parse(_jobDataProvider.GetJobData().CurrentPageId);

            if (pageNumber == -1 || HistoryPages?.Count > 0 && HistoryPages[pageNumber].ReachedEnd())
            {
                return true;
            }
            return false;
        }

        #endregion
        /// <summary>
        /// A public field read by the JobDataSet handler to decide whether to add a page history.
        /// </summary>
        public bool LoadingNewJob;

        /// <summary>
        /// When true, Undo and Redo mark the restored job dirty; ResetIsDirtyFlags clears it.
        /// </summary>
        public bool ImagesIsDirty;

        public void Recolor()
        {
            foreach (var page in HistoryPages)
            {
                page.Recolor();
            }
        }

        #region IHandles<AddHistoryPoint>

        public void Handle(AddHistoryPoint args)
        {
            TakeHistoryPoint(false);
        }

        #endregion

        #region IHandles<AddTemporaryHistoryPoint>

        public void Handle(AddTemporaryHistoryPoint args)
        {
            TakeHistoryPoint(true);
        }
        #endregion

        /// <summary>
        /// Round-trips obj through BinaryFormatter in memory to produce an independent copy. Every
        /// type in the object graph must be marked serializable, or Serialize throws.
        /// </summary>
        public static T DeepClone<T>(T obj)
        {
            using (var memoryStream = new MemoryStream())
            {
                var binaryFormatter
                    = new BinaryFormatter();
                binaryFormatter.Serialize(memoryStream, obj);
                // Rewinds the stream so that Deserialize reads from the start of the bytes that
                // were just written.
                memoryStream.Position = 0;
                return (T)binaryFormatter.Deserialize(memoryStream);
            }
        }
    }
}
