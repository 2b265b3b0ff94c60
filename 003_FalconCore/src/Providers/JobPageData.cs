/*
 * Wraps one job page together with its job, so callers read the page's entities, pending measured
 * points, layers and planes through IJobPageData. The entity, layer and temporary-entity lists are
 * returned as new lists, so adding to them does not change the page. The job, the page and the
 * Plane point list are returned directly.
 */
using System;
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Interfaces;

namespace Falcon.Core.Providers
{
    [Serializable]
    public class JobPageData : IJobPageData
    {
        private readonly JobPage _page;
        private readonly JobData _job;

        public JobPageData(JobPage page, JobData job)
        {
            _page = page;
            _job = job;
        }

        public List<CADEntity> GetEntities()
        {
            // Page entities come first, followed by the additional-detail entities, all in one new
            // list.
            var entities = new List<CADEntity>(_page.Entities);
            entities.AddRange(_page.GetAdditionalDetailsEntities());
            return entities;
        }

        public JobData GetJobData()
        {
            return _job;
        }

        public JobPage GetJobPage()
        {
            return _page;
        }

        public int GetPendingPointsCount()
        {
            return _page.MeasuredPoints.Count;
        }

        public CADPoint GetPendingPoints(int i)
        {
            // i must be below GetPendingPointsCount, or the list indexer throws.
            return _page.MeasuredPoints[i];
        }

        public List<CADLayer> CurrentLayers()
        {
            return new List<CADLayer>(_job.Layers);
        }

        public IEnumerable<CADEntity> GetTemporaryEntities()
        {
            return new List<CADEntity>(_page.TemporaryEntities);
        }

        public bool PlaneEstablished()
        {
            return _page.Plane != null;
        }

        public List<CADPoint> GetPlane()
        {
            return _page.Plane;
        }

        public List<CADPlane> GetPlanes()
        {
            return _page.GetPlanes();
        }
    }
}
