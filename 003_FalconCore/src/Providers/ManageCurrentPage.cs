/*
 * Wraps the current page of the job data from IProvideJobData: it adds and removes entities,
 * temporary entities and pending points, and handles planes, repositions and additional details.
 * Visible changes become CurrentPageChanged domain events. Members reach the page through
 * _jobData.GetJobData() on each call rather than keeping a page reference. Changes can be batched.
 * AggregateChanges stores a ChangeAggregator in a thread-static field, and while it is set
 * RaiseCurrentPageChanged only marks it. Disposing the aggregator clears the field and raises one
 * event, but only if a change was marked and Complete was set. UpdateJobWithoutHistory runs a
 * caller's update delegate inside such a batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Assertions;
using Falcon.Core.Entities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    [Serializable]
    public class ManageCurrentPage : IManageCurrentPage, IJobPageData
    {
        private readonly IProvideJobData _jobData;
        private readonly IProvideApplicationDisplayAttributes _provideApplicationDisplayAttributes;
        [NonSerialized] // the side bar details with threads are not page data: history clones leave them out
        private readonly List<object> _toDispose;

        /// <summary>
        /// Each thread has its own value, so a batch opened on one thread does not absorb changes
        /// made on another. Only one aggregator per thread is tracked. A second AggregateChanges
        /// call replaces the first, and the first Dispose to run sets the field to null, so later
        /// changes in an outer batch raise events directly.
        /// </summary>
        [ThreadStatic]
        private static IChangeAggregator _aggregator;

        public ManageCurrentPage(IProvideJobData jobData, IProvideApplicationDisplayAttributes provideApplicationDisplayAttributes)
        {
            _jobData = jobData;
            _provideApplicationDisplayAttributes = provideApplicationDisplayAttributes;
            _toDispose = new List<object>();
        }

        /// <summary>
        /// Records whether any change happened during a batch. Dispose raises CurrentPageChanged
        /// only when a change was recorded and Complete is true, so a failed or empty batch raises
        /// nothing.
        /// </summary>
        public class ChangeAggregator : IChangeAggregator, IDisposable
        {
            private bool _changesMade;

            private ManageCurrentPage PageManager { get; set; }

            public ChangeAggregator(ManageCurrentPage current)
            {
                PageManager = current;
            }

            public void ChangeMade()
            {
                // let the manage item know that we should raise an event
                _changesMade = true;
            }

            public bool Complete { get; set; }

            public void Dispose()
            {
                // Cleared first so that RaiseCurrentPageChanged below finds no aggregator and
                // raises the event directly instead of marking this aggregator again.
                ManageCurrentPage._aggregator = null;
                if (_changesMade)
                {
                    if (Complete)
                    {
                        PageManager.RaiseCurrentPageChanged();
                    }
                }
            }
        }


        /// <summary>
        /// Adds the entity to the page's Entities and stamps it with the job's current layer id.
        /// Adding a CADColoredPoint raises no page-changed event.
        /// </summary>
        public void AddItem(CADEntity entity)
        {
            entity.AssertNotNull("Entity cannot be null", "entity");
            _jobData.GetJobData().CurrentPage.Entities.Add(entity);
            entity.LayerId = _jobData.GetJobData().CurrentLayerId;
            if (!(entity is CADColoredPoint))
            {
                RaiseCurrentPageChanged();
            }
        }

        /// <summary>
        /// No null check and no layer assignment here; the caller decides whether the page-changed
        /// event is raised.
        /// </summary>
        public void AddTemporaryItem(CADEntity entity, bool raisePageChanged)
        {
            _jobData.GetJobData().CurrentPage.TemporaryEntities.Add(entity);

            if(raisePageChanged)
                RaiseCurrentPageChanged();
        }

        /// <summary>
        /// Keeps whatever LayerId the entity already has, and raises the event for every entity
        /// type, colored points included.
        /// </summary>
        public void AddItemWithoutLayer(CADEntity entity)
        {
            entity.AssertNotNull("Entity cannot be null", "entity");
            _jobData.GetJobData().CurrentPage.Entities.Add(entity);
            RaiseCurrentPageChanged();
        }

        /// <summary>
        /// Only this overload raises AddHistoryPoint. None of the plane methods raise
        /// CurrentPageChanged.
        /// </summary>
        public void SetPlane(List<CADPoint> points, string planeName)
        {
            _jobData.GetJobData().CurrentPage.SetPlane(points, planeName);
            DomainEvents.Raise(new AddHistoryPoint());
        }

        public void AddPlane(List<CADPoint> points, string planeName)
        {
            _jobData.GetJobData().CurrentPage.AddPlane(points, planeName);
        }

        public void SetPlane(string planeName)
        {
            _jobData.GetJobData().CurrentPage.SetPlane(planeName);
        }

        public CADPlane GetPlane(string planeName)
        {
            return _jobData.GetJobData().CurrentPage.GetPlane(planeName);
        }

        /// <summary>
        /// Returns null when there is no current page; otherwise maps the page's SelectedPlaneId to
        /// a plane name through the page.
        /// </summary>
        public string GetCurrentPlane()
        {
            if(_jobData.GetJobData().CurrentPage == null) 
                return null;

            var id = _jobData.GetJobData().CurrentPage.SelectedPlaneId;
            
            return _jobData.GetJobData().CurrentPage.GetPlaneNameByID(id);
        }
        public void AddReposition(RepositionLaser repositionLaser)
        {
            _jobData.GetJobData().CurrentPage.Repositions.Add(repositionLaser);
        }

        public List<RepositionLaser> GetRepositions()
        {
            return _jobData.GetJobData().CurrentPage.Repositions;
        }

        public void AddAdditionalDetails(string key, PersistableEntity additionalDetails)
        {
            _jobData.GetJobData().CurrentPage.AddAdditionalDetails(key, additionalDetails);
        }

        public bool AdditionalDetailsExist(string key)
        {
            return _jobData.GetJobData().CurrentPage.AdditionalDetailsExist(key);
        }

        public T GetAdditionalJobDetails<T>(string key) where T : class, new()
        {
            return (_jobData.GetJobData().CurrentPage.GetAdditionalJobDetails<T>(key));
        }

        public void UpdateLayer(CADEntity entity, string layerId)
        {
            _jobData.GetJobData().CurrentPage.UpdateAdditionalDetailsEntityLayer(entity, layerId);
        }

        /// <summary>
        /// True when the page's Plane point list is non-null; an empty list still counts as
        /// established.
        /// </summary>
        public bool PlaneEstablished()
        {
            return (_jobData.GetJobData().CurrentPage.Plane != null);
        }

        public List<string> ExistingPlaneNames()
        {
            return GetPlanes().Select(cadPlane => cadPlane.Name).ToList();
        }

        public List<CADPoint> GetPlane()
        {
            return _jobData.GetJobData().CurrentPage.Plane;
        }

        public List<CADPlane> GetPlanes()
        {
            return _jobData.GetJobData().CurrentPage.GetPlanes();
        }
        /// <summary>
        /// The job is marked dirty before the update runs, so it stays dirty even when the update
        /// reports failure or throws.
        /// </summary>
        public void UpdateJob(Func<UpdateJobResult> updateMethod)
        {
            _jobData.GetJobData().IsDirty = true;

            UpdateJobWithoutHistory(updateMethod);
        }

        /// <summary>
        /// Events marked inside the batch are raised at Dispose only when the result reports
        /// Success; if the delegate throws, the batch is disposed without Complete and nothing is
        /// raised. UpdateDrawing triggers a separate event after the batch, whatever Success is.
        /// Example: Success true, UpdateDrawing true and one item added gives two
        /// CurrentPageChanged events, first one with default BestFit from Dispose, then one
        /// carrying RaiseBestFit.
        /// </summary>
        public void UpdateJobWithoutHistory(Func<UpdateJobResult> updateMethod)
        {
            var shouldUpdateDrawing = false;
            var raiseBestFit = false;
            using (var ca = AggregateChanges())
            {
                var result = updateMethod();
                shouldUpdateDrawing = result.UpdateDrawing;
                raiseBestFit = result.RaiseBestFit;
                if (result.Success)
                {
                    ca.Complete = true;
                }
            }
            if (shouldUpdateDrawing)
            {
                DomainEvents.Raise(new CurrentPageChanged { BestFit = raiseBestFit });
            }
        }

        /// <summary>
        /// A new list, so callers can add to or remove from it without changing the job's layers;
        /// the layer objects themselves are shared.
        /// </summary>
        public List<CADLayer> CurrentLayers()
        {
            return new List<CADLayer>(_jobData.GetJobData().Layers);
        }

        public IEnumerable<CADEntity> GetTemporaryEntities()
        {
            // Same top-level copy as CurrentLayers, taken from the page's temporary entities.
            return new List<CADEntity>(_jobData.GetJobData().CurrentPage.TemporaryEntities);
        }

        public JobPage GetJobPage()
        {
            return null;
        }


        public JobData GetJobData()
        {
            return _jobData.GetJobData();
        }

        /// <summary>
        /// Page entities come first, followed by the entities held in additional details, all in a
        /// new list.
        /// </summary>
        public List<CADEntity> GetEntities()
        {
            List<CADEntity> entities = new List<CADEntity>(_jobData.GetJobData().CurrentPage.Entities);
            entities.AddRange(_jobData.GetJobData().CurrentPage.GetAdditionalDetailsEntities());
            return entities;
        }

        /// <summary>
        /// The point goes both into the job-level PendingPoints and into the page's MeasuredPoints.
        /// ClearPendingPoints empties only the job-level list, so measured points stay on the page.
        /// </summary>
        public void AddPendingPoint(CADPoint pendingPoint)
        {
            pendingPoint.AssertNotNull("Pending Point cannot be null", "pendingPoint");
            _jobData.GetJobData().PendingPoints.Add(pendingPoint);
            _jobData.GetJobData().CurrentPage.MeasuredPoints.Add(pendingPoint);
            RaiseCurrentPageChanged();
        }

        /// <summary>
        /// Raises the event only when there was something to clear.
        /// </summary>
        public void ClearPendingPoints()
        {
            if (_jobData.GetJobData().PendingPoints.Any())
            {
                _jobData.GetJobData().PendingPoints.Clear();
                RaiseCurrentPageChanged();
            }
        }

        public void ClearTemporaryItems()
        {
            // With no current page there is nothing to clear and no event.
            if (_jobData.GetJobData().CurrentPage == null)
                return;

            if (_jobData.GetJobData().CurrentPage.TemporaryEntities.Any())
            {
                _jobData.GetJobData().CurrentPage.TemporaryEntities.Clear();
                RaiseCurrentPageChanged();
            }
        }

        /// <summary>
        /// An entity not found in the page's Entities is handed to RemoveAdditionalDetailsEntity
        /// instead. As with AddItem, removing a CADColoredPoint raises no event.
        /// </summary>
        public void RemoveItem(CADEntity entity)
        {
            entity.AssertNotNull("Entity cannot be null", "entity");
            if (_jobData.GetJobData().CurrentPage.Entities.Contains(entity))
            {
                _jobData.GetJobData().CurrentPage.Entities.Remove(entity);
            }
            else
            {
                _jobData.GetJobData().CurrentPage.RemoveAdditionalDetailsEntity(entity);
            }

            if (!(entity is CADColoredPoint))
            {
                RaiseCurrentPageChanged();
            }
        }

        /// <summary>
        /// forceRemove does not change what is removed; it only makes a colored point removal raise
        /// the page-changed event.
        /// </summary>
        public void RemoveItem(CADEntity entity, bool forceRemove)
        {
            entity.AssertNotNull("Entity cannot be null", "entity");
            if (_jobData.GetJobData().CurrentPage.Entities.Contains(entity))
            {
                _jobData.GetJobData().CurrentPage.Entities.Remove(entity);
            }
            else
            {
                _jobData.GetJobData().CurrentPage.RemoveAdditionalDetailsEntity(entity);
            }

            if (!(entity is CADColoredPoint) || forceRemove)
            {
                RaiseCurrentPageChanged();
            }
        }

        public CaptureMode CurrentCaptureMode
        {
            get { return _jobData.GetJobData().CurrentCaptureMode; }
            // Switching capture mode empties the pending points, raising an event if any existed,
            // before the display attributes are refreshed.
            set
            {
                _jobData.GetJobData().CurrentCaptureMode = value;
                ClearPendingPoints();
                _provideApplicationDisplayAttributes.RefreshAttributes();
            }
        }

        public CADLayer CurrentLayer
        {
            get { return _jobData.GetCurrentLayer(); }
            // Only the layer's Id is stored, and the getter resolves the layer again through
            // _jobData. A null value throws NullReferenceException at value.Id.
            set
            {
                _jobData.GetJobData().CurrentLayerId = value.Id;
                _provideApplicationDisplayAttributes.RefreshAttributes();
            }
        }

        public CADPoint GetPendingPoints(int index)
        {
            return _jobData.GetJobData().PendingPoints[index];
        }

        public int GetPendingPointsCount()
        {
            return _jobData.GetJobData().PendingPoints.Count;
        }

        /// <summary>
        /// Inside a batch on this thread the change is only recorded; otherwise the event is raised
        /// at once.
        /// </summary>
        protected void RaiseCurrentPageChanged()
        {
            if (_aggregator != null)
            {
                _aggregator.ChangeMade();
            }
            else
                DomainEvents.Raise(new CurrentPageChanged());
        }

        /// <summary>
        /// The returned object must be disposed. Until then, every RaiseCurrentPageChanged on this
        /// thread is absorbed into it.
        /// </summary>
        public IChangeAggregator AggregateChanges()
        {
            var ca = new ChangeAggregator(this);
            _aggregator = ca;
            return ca;
        }

        /// <summary>
        /// Collected here for the owner to dispose; GetDisposableObjects hands out the live list,
        /// not a copy.
        /// </summary>
        public void AddObjectWithThreadToDispose(object obj)
        {
            _toDispose.Add(obj);
        }

        public List<object> GetDisposableObjects()
        {
            return _toDispose;
        }

        /// <summary>
        /// Copies the current page from another manager into this job, keeping this job's own
        /// repositions. It also takes over the other job's pending points and dirty flag, then
        /// raises ClearCurrentOperation. A null argument does nothing. CurrentPageId must parse as
        /// an integer and is used as the index into both jobs' Pages. Example: with id "2", this
        /// job's Pages[2] is replaced by the other job's Pages[2], and the Repositions of the old
        /// Pages[2] are put back on it.
        /// </summary>
        public void UpdateManageCurrentPageObject(IManageCurrentPage manageCurrentPage)
        {
            if (manageCurrentPage != null)
            {
                var currentPageId = int.Parse(_jobData.GetJobData().CurrentPageId);
                // Read before the replacement below, because after that the old page object is no
                // longer reachable through Pages.
                var repo = _jobData.GetJobData().Pages[currentPageId].Repositions;
                _jobData.GetJobData().Pages[currentPageId] = manageCurrentPage.GetJobData().Pages[currentPageId];
                _jobData.GetJobData().Pages[currentPageId].Repositions = repo;

                _jobData.GetJobData().PendingPoints = manageCurrentPage.GetJobData().PendingPoints;
                _jobData.GetJobData().IsDirty = manageCurrentPage.GetJobData().IsDirty;
                DomainEvents.Raise(new ClearCurrentOperation());
            }
        }
    }
} 
