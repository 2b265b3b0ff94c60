/*
 * Write side of the current page, built on the read-only IJobPageData. It adds and removes
 * entities, temporary items and pending points, sets and adds named planes, and records laser
 * repositions. It also stores additional details under string keys and runs job updates through
 * delegates that return UpdateJobResult.
 */
using System;
using System.Collections.Generic;
using devDept.Geometry;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Pool;
using Falcon.Core.Presenters;

namespace Falcon.Core.Interfaces
{
    public interface IManageCurrentPage:IJobPageData
    {
        void AddItem(CADEntity entity);
        void AddTemporaryItem(CADEntity entity,bool raisePageChanged);
        void AddPendingPoint(CADPoint pendingPoint);
        void ClearPendingPoints();
        void ClearTemporaryItems();
        void RemoveItem(CADEntity entity);
        void RemoveItem(CADEntity entity, bool forceRemove);
        CaptureMode CurrentCaptureMode { get; set; }
        IChangeAggregator AggregateChanges();
        void AddItemWithoutLayer(CADEntity entity);
        void SetPlane(List<CADPoint> points, string planeName);
        void SetPlane(string planeName);
        void AddPlane(List<CADPoint> points,string planeName);
        /// <summary>
        /// Same signature as the inherited IJobPageData member, as is GetPlane() below; a single
        /// public method in an implementing class satisfies both declarations.
        /// </summary>
        bool PlaneEstablished();
        List<string> ExistingPlaneNames();
        List<CADPoint> GetPlane();
        void AddObjectWithThreadToDispose(object obj);
        List<object> GetDisposableObjects();
        void UpdateJob(Func<UpdateJobResult> updateMethod);
        void UpdateJobWithoutHistory(Func<UpdateJobResult> updateMethod);
        /// <summary>
        /// Overload taking a plane name and returning a CADPlane rather than the point list.
        /// </summary>
        CADPlane GetPlane(string selectedExistingPlane);
        string GetCurrentPlane();
        void AddReposition(RepositionLaser repositionLaser);
        List<RepositionLaser> GetRepositions();
        void AddAdditionalDetails(string key,PersistableEntity additionalDetails);
        bool AdditionalDetailsExist(string key);
        /// <summary>
        /// T must be a reference type with a public parameterless constructor.
        /// </summary>
        T GetAdditionalJobDetails<T>(string key) where T : class,new();
        void UpdateLayer(CADEntity entity, string layerId);
        void UpdateManageCurrentPageObject(IManageCurrentPage manageCurrentPage);
    }
}
