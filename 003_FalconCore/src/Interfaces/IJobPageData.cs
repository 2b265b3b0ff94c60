/*
 * Read-only access to a page: its entities, job and page, pending points fetched by index
 * alongside their count, layers, temporary entities, and plane state.
 */
using System.Collections.Generic;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.Interfaces
{
    public interface IJobPageData
    {
        List<CADEntity> GetEntities();

        JobData GetJobData();

        JobPage GetJobPage();

        int GetPendingPointsCount();

        CADPoint GetPendingPoints(int i);

        List<CADLayer> CurrentLayers();

        IEnumerable<CADEntity> GetTemporaryEntities();

        bool PlaneEstablished();

        List<CADPoint> GetPlane();
        List<CADPlane> GetPlanes();
    }
}
