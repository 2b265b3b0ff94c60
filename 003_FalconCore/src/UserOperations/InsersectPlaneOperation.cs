/*
 * Lets the user build intersection geometry from named planes on the current page. It makes points
 * from three to six chosen planes, lines from four to six, or lines from every named plane. The
 * constructor wires three private handlers into the details object as button actions and fills its
 * plane list. The details' six string choices are read back when a button fires. Each handler
 * resolves names to CADPlane objects through the page manager, hands them to
 * PlaneIntersectionsBuilder, adds the results inside an UpdateJob callback and raises
 * AddHistoryPoint.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Events;
using Falcon.Core.Geometry;
using Falcon.Core.Interfaces;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;

namespace Falcon.Core.UserOperations
{
    public class InsersectPlaneOperation : IIntersectPlaneOperation
    {
        private readonly IManageCurrentPage _currentPageManager;
        private readonly IDisplayUserMessage _displayUserMessage;

        public InsersectPlaneOperation(IManageCurrentPage currentPageManager, IDisplayUserMessage displayUserMessage)
        {
            _currentPageManager = currentPageManager;
            _displayUserMessage = displayUserMessage;
            // The details object exists before the handlers are attached, so its button properties
            // point at this instance's methods; none of the handlers read the object argument they
            // are invoked with.
            CastDetails = new IntersectPlaneDetails();
            CastDetails.CreatePoints = CreatePoints;
            CastDetails.CreateLine = CreateLine;
            CastDetails.CreateAllLines = CreateAllLines;
            var planes = _currentPageManager.ExistingPlaneNames();
            // A blank entry at index 0 gives each choice an empty option. The handlers treat a
            // null or empty name as "not chosen", and CreateAllLines filters the blank back out.
            planes.Insert(0, "");
            CastDetails.ExistingPlanes = planes;
        }

        private void CreateAllLines(object o)
        {
            try
            {
                // Uses the name list captured at construction, so planes added to the page after
                // the operation was created are not included.
                var planes =
                    CastDetails.ExistingPlanes.Where(existingPlane => !string.IsNullOrEmpty(existingPlane))
                        .Select(existingPlane => _currentPageManager.GetPlane(existingPlane))
                        .ToList();
                // Takes the built-in horizontal and vertical planes out of the set before
                // building. List.Remove compares by equality and does nothing if either is absent.
                planes.Remove(CADPlane.HorizontalPlane);
                planes.Remove(CADPlane.VerticalPlane);
                var builder = new PlaneIntersectionsBuilder(planes);

                // The build runs inside the update job callback, so the computation and the added
                // lines form one page update; the result also sets RaiseBestFit.
                _currentPageManager.UpdateJob(() =>
                {
                    var result = builder.Build();
                    foreach (var planeIntersectionLine in result.Lines)
                    {
                        _currentPageManager.AddItem(planeIntersectionLine.Line);
                    }
                    return new UpdateJobResult(true, true) { RaiseBestFit = true };
                });
            }
            catch (Exception ex)
            {
                // An exception from the lookups, builder construction or the UpdateJob call is
                // only written to the console. The history point below is raised either way.
                Console.WriteLine(ex);
            }

            DomainEvents.Raise(new AddHistoryPoint());
        }

        private void CreateLine(object o)
        {
            // RequiredPlane returns true when a name is missing, and the || chain stops at the
            // first missing plane, so at most one message appears. Example: Plane1 and Plane2 set,
            // Plane3 blank gives one error and an early return.
            if (RequiredPlane(CastDetails.Plane1, "Please Select 4 Planes to create a line")
                || RequiredPlane(CastDetails.Plane2, "Please Select 4 Planes to create a line")
                || RequiredPlane(CastDetails.Plane3, "Please Select 4 Planes to create a line")
                || RequiredPlane(CastDetails.Plane4, "Please Select 4 Planes to create a line"))
                return;
            var planes = new List<CADPlane>{ _currentPageManager.GetPlane(CastDetails.Plane1),
                    _currentPageManager.GetPlane(CastDetails.Plane2), 
                    _currentPageManager.GetPlane(CastDetails.Plane3),
                    _currentPageManager.GetPlane(CastDetails.Plane4)
            };
            // Planes 5 and 6 are optional, and a blank choice is skipped, so the builder receives
            // four to six planes.
            if (!string.IsNullOrEmpty(CastDetails.Plane5))
            {
                planes.Add(_currentPageManager.GetPlane(CastDetails.Plane5));
            }
            if (!string.IsNullOrEmpty(CastDetails.Plane6))
            {
                planes.Add(_currentPageManager.GetPlane(CastDetails.Plane6));
            }
            var builder = new PlaneIntersectionsBuilder(planes);
            // The build happens inside the job, and the job and history point run even when it
            // yields no lines.
            _currentPageManager.UpdateJob(() =>
            {
                var result = builder.Build();
                foreach (var planeIntersectionLine in result.Lines)
                {
                    _currentPageManager.AddItem(planeIntersectionLine.Line);
                }
                return new UpdateJobResult(true, true) { RaiseBestFit = true };
            });
            DomainEvents.Raise(new AddHistoryPoint());
        }

        /// <summary>
        /// Returns true, meaning "missing", after showing the message as an error; returns false
        /// when a name is present.
        /// </summary>
        private bool RequiredPlane(string plane, string message)
        {
            if (string.IsNullOrEmpty(plane))
            {
                _displayUserMessage.DisplayMessage(message, DisplayMessageImage.Error, true);
                return true;
            }
            return false;
        }

        private void CreatePoints(object o)
        {
            if (RequiredPlane(CastDetails.Plane1, "Please Select 3 Planes to create a point")
                || RequiredPlane(CastDetails.Plane2, "Please Select 3 Planes to create a point")
                || RequiredPlane(CastDetails.Plane3, "Please Select 3 Planes to create a point"))
                return;
            var planes = new List<CADPlane>{ _currentPageManager.GetPlane(CastDetails.Plane1),
                    _currentPageManager.GetPlane(CastDetails.Plane2), 
                    _currentPageManager.GetPlane(CastDetails.Plane3)
            };
            // Planes 4 to 6 are optional here, so points can come from three to six planes.
            if (!string.IsNullOrEmpty(CastDetails.Plane4))
            {
                planes.Add(_currentPageManager.GetPlane(CastDetails.Plane4));
            }
            if (!string.IsNullOrEmpty(CastDetails.Plane5))
            {
                planes.Add(_currentPageManager.GetPlane(CastDetails.Plane5));
            }
            if (!string.IsNullOrEmpty(CastDetails.Plane6))
            {
                planes.Add(_currentPageManager.GetPlane(CastDetails.Plane6));
            }
            var builder = new PlaneIntersectionsBuilder(planes);
            // Built before any page update so that an empty result skips both the job and the
            // history point.
            var planeIntersections = builder.Build();
            if (planeIntersections.Intersections.Count > 0)
            {
                _currentPageManager.UpdateJob(() =>
                {
                    foreach (var planeIntersection in planeIntersections.Intersections)
                    {
                        // The clone, not the intersection's own Point, is flagged IsCross and
                        // added. MirrorDrawingUserOperation only mirrors points that carry this
                        // flag.
                        var point = planeIntersection.Point.Clone();
                        point.IsCross = true;
                        _currentPageManager.AddItem(point);
                    }
                    return new UpdateJobResult(true, true) { RaiseBestFit = true };
                });
                DomainEvents.Raise(new AddHistoryPoint());
            }
        }

        #region IUserOperation Implementation

        /// <summary>
        /// Selection, multi-selection and measurement events are ignored; this operation works only
        /// through its buttons.
        /// </summary>
        public void CADEntitySelected(CADEntitySelected args)
        {
            
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
            
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            
        }

        public IUserOperationDetails Details { get { return CastDetails; } }

        public IntersectPlaneDetails CastDetails { get; private set; }

        /// <summary>
        /// Never assigned in this class, so it stays false.
        /// </summary>
        public bool AllowSelection { get; private set; }

        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit{ get; set; }
        public string Arguments { get; set; }

        #endregion //IUserOperation Implementation
    }

    /// <summary>
    /// Sidebar model for the operation. Button and Choice attributes give each property its label,
    /// and every Choice names ExistingPlanes as its DataSource.
    /// </summary>
    public class IntersectPlaneDetails : UserOperationDetails
    {
        public IntersectPlaneDetails()
        {
            DisplaySideBar = true;
            Instructions = "Choose the three planes that intersect to create a point or four to create a line";
            AllowMultiSelect = false;
        }

        [Button(Label = "Create All Lines (using all planes)")]
        public Action<object> CreateAllLines { get; set; }

        [Choice(Label = "Plane 1", DataSource = "ExistingPlanes")]
        public string Plane1 { get; set; }

        [Choice(Label = "Plane 2", DataSource = "ExistingPlanes")]
        public string Plane2 { get; set; }

        [Choice(Label = "Plane 3", DataSource = "ExistingPlanes")]
        public string Plane3 { get; set; }

        [Choice(Label = "Plane 4", DataSource = "ExistingPlanes")]
        public string Plane4 { get; set; }

        [Choice(Label = "Plane 5", DataSource = "ExistingPlanes")]
        public string Plane5 { get; set; }

        [Choice(Label = "Plane 6", DataSource = "ExistingPlanes")]
        public string Plane6 { get; set; }

        [Button(Label="Create Point(s)")]
        public Action<object> CreatePoints{ get; set; }

        [Button(Label="Create Line(s)")]
        public Action<object> CreateLine{ get; set; }

        /// <summary>
        /// Filled once by the operation's constructor, with a leading blank entry.
        /// </summary>
        public List<string> ExistingPlanes { get; set; }
    }
}
