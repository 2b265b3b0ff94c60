/*
 * Represents one drawing page: its entities, temporary entities, measured points, user planes,
 * laser repositions and a keyed store of extra details. Plane lookups see two built-in planes,
 * horizontal and vertical, ahead of the page's own planes, and the selection is kept as a plane Id
 * that the Plane property resolves to points. Details values implementing IContainEntities take
 * part in entity counting, visibility, removal and layer updates, so page-wide operations also
 * reach entities held outside the Entities list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Entities.CAD;
using Newtonsoft.Json;

namespace Falcon.Core.Entities
{
    [Serializable]
    public class JobPage
    {
        /// <summary>
        /// PageHistory.RemovePageFromHistory rewrites this field to "0", "1", ... after removing a
        /// page.
        /// </summary>
        public string Id;
        private List<CADPoint> _measuredPoints;
        private string _selectedPlaneId;

        public JobPage(string id)
        {
            Entities = new List<CADEntity>();
            Planes = new List<CADPlane>();
            TemporaryEntities = new List<CADEntity>();
            Id = id;
            // Every new page starts named "Page 1" regardless of the id passed in.
            Name = "Page 1";
            Repositions = new List<RepositionLaser>();
            AdditionalPageDetails = new Dictionary<string, object>();
        }

        public string Name { get; set; }

        public List<CADEntity> Entities { get; set; }

        public List<CADEntity> TemporaryEntities { get; set; }

        public string Notes { get; set; }

        /// <summary>
        /// Created on first read, so reads never return null.
        /// </summary>
        public List<CADPoint> MeasuredPoints
        {
            get
            {
                if (_measuredPoints == null)
                {
                    _measuredPoints = new List<CADPoint>();
                }

                return _measuredPoints;
            }
            set { _measuredPoints = value; }
        }

        public List<CADPlane> Planes { get; set; }

        /// <summary>
        /// Builds a new list on each call, with the horizontal and vertical built-ins at positions
        /// 0 and 1 followed by the page's planes, so name and Id searches check the built-ins
        /// first.
        /// </summary>
        public List<CADPlane> GetPlanes()
        {
            List<CADPlane> list = new List<CADPlane>();
            list.Add(CADPlane.HorizontalPlane);
            list.Add(CADPlane.VerticalPlane);
            list.AddRange(Planes);
            return list;
        }

        public CADPlane AddPlane(List<CADPoint> points, string planeName)
        {
            string name = planeName;
            if (string.IsNullOrEmpty(name))
            {
                // The default name counts user planes only, e.g. with two planes the new one is
                // "Plane 3".
                name = string.Format("Plane {0}", Planes.Count + 1);
            }
            CADPlane plane = new CADPlane(points, name);
            Planes.Add(plane);
            return plane;
        }

        public void SetPlane(List<CADPoint> points, string planeName)
        {
            CADPlane plane = AddPlane(points, planeName);
            SelectedPlaneId = plane.Id;
        }

        /// <summary>
        /// Searches user planes before the built-ins and returns an empty string for an unknown Id.
        /// </summary>
        public string GetPlaneNameByID(string id)
        {
            foreach (CADPlane plane in Planes)
            {
                if (plane.Id == id)
                {
                    return plane.Name;
                }
            }
            if (id == CADPlane.HorizontalPlane.Id)
            {
                return CADPlane.HorizontalPlane.Name;
            }
            else if (id == CADPlane.VerticalPlane.Id)
            {
                return CADPlane.VerticalPlane.Name;
            }
            return "";
        }

        /// <summary>
        /// Selects the first plane with this name, a built-in winning over a same-named user plane;
        /// an unknown name clears the selection to an empty string.
        /// </summary>
        public void SetPlane(string name)
        {
            if (PlaneExists(name))
            {
                SelectedPlaneId = GetPlanes().First(x => x.Name == name).Id;
            }
            else
            {
                SelectedPlaneId = string.Empty;
            }
        }

        public string SelectedPlaneId
        {
            get { return _selectedPlaneId; }
            set { _selectedPlaneId = value; }
        }


        /// <summary>
        /// Derived from SelectedPlaneId and excluded from JSON; null when the selection matches no
        /// plane, such as after an unknown name was set.
        /// </summary>
        [JsonIgnore]
        public List<CADPoint> Plane
        {
            get
            {
                if (!PlaneExistsById(SelectedPlaneId))
                {
                    return null;
                }
                return GetPlanes().First(x => x.Id == SelectedPlaneId).Points;

            }
        }

        public List<RepositionLaser> Repositions { get; set; }

        private bool PlaneExists(string name)
        {
            return GetPlanes().Any(x => x.Name == name);
        }

        private bool PlaneExistsById(string id)
        {
            return GetPlanes().Any(x => x.Id == id);
        }

        public CADPlane GetPlane(string planeName)
        {
            if (PlaneExists(planeName))
            {
                return GetPlanes().First(x => x.Name == planeName);
            }
            return null;
        }

        /// <summary>
        /// Values that do not implement IContainEntities are skipped; the result is a new list.
        /// </summary>
        public IEnumerable<CADEntity> GetAdditionalDetailsEntities()
        {
            List<CADEntity> entities = new List<CADEntity>();
            foreach (KeyValuePair<string, object> item in AdditionalPageDetails)
            {
                IContainEntities container = item.Value as IContainEntities;
                if (container != null)
                {
                    entities.AddRange(container.GetEntities());
                }
            }
            return entities;
        }

        /// <summary>
        /// Applies to container entities and Entities; TemporaryEntities are left unchanged.
        /// </summary>
        public void SetVisible(bool visibility)
        {
            foreach (KeyValuePair<string, object> item in AdditionalPageDetails)
            {
                IContainEntities container = item.Value as IContainEntities;
                if (container != null)
                {
                    container.SetVisible(visibility);
                }
            }
            foreach (CADEntity entity in Entities)
            {
                entity.Visible = visibility;
            }
        }

        /// <summary>
        /// Replaces any value already stored under the key instead of throwing on a duplicate.
        /// </summary>
        public void AddAdditionalDetails(string key, PersistableEntity additionalDetails)
        {
            if (AdditionalPageDetails.ContainsKey(key))
            {
                AdditionalPageDetails.Remove(key);
            }
            AdditionalPageDetails.Add(key, additionalDetails);
        }

        public Dictionary<string, object> AdditionalPageDetails { get; set; }

        public bool AdditionalDetailsExist(string key)
        {
            return AdditionalPageDetails.ContainsKey(key);
        }

        /// <summary>
        /// Same get-or-create rule as JobDatails.GetAdditionalJobDetails: a missing key gets a new
        /// T, and a key of another type throws InvalidCastException.
        /// </summary>
        public T GetAdditionalJobDetails<T>(string key) where T : class, new()
        {
            if (!AdditionalPageDetails.ContainsKey(key))
            {
                AdditionalPageDetails.Add(key, new T());
            }
            return (T) AdditionalPageDetails[key];
        }

        /// <summary>
        /// Passes the entity to every container in the store, whether or not that container holds
        /// it.
        /// </summary>
        public void RemoveAdditionalDetailsEntity(CADEntity entity)
        {
            foreach (KeyValuePair<string, object> item in AdditionalPageDetails)
            {
                IContainEntities container = item.Value as IContainEntities;
                if (container != null)
                {
                    container.RemoveEntity(entity);
                }
            }
        }

        /// <summary>
        /// Forwards the layer change to every container, like RemoveAdditionalDetailsEntity.
        /// </summary>
        public void UpdateAdditionalDetailsEntityLayer(CADEntity entity, string layerId)
        {
            foreach (KeyValuePair<string, object> item in AdditionalPageDetails)
            {
                IContainEntities container = item.Value as IContainEntities;
                if (container != null)
                {
                    container.UpdateEntityLayer(entity, layerId);
                }
            }
        }
    }
}
