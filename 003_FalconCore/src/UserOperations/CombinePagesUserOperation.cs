/*
 * Aligns one page onto another from six clicked points and copies the first page's content across.
 * Each click is checked against the earlier picks, marked with a numbered temporary label, and
 * appended to a shared list. The page that was current when that list was empty is kept as the
 * source. At the sixth point both triples must pass a near-collinearity check, and the destination
 * triple may be reversed to match the source. The source entities and any ORD wall data are then
 * transformed into the current page in one history-creating job, and temporary items on every page
 * are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.ORD;
using Falcon.Core.Utility;
using System.Windows.Forms;
using devDept.Geometry;


namespace Falcon.Core.UserOperations
{
    /// <summary>
    /// Disposing the operation clears the pick list and the temporary items on every page.
    /// </summary>
    public class CombinePagesUserOperation : ICombinePages, IDisposable
    {
        private readonly IProvideJobData _jobData;
        private readonly IManageCurrentPage _manageCurrentPage;
        private readonly IDisplayUserMessage _displayUserMessage;
        private readonly CaptureMode _origCaptureMode;

        /// <summary>
        /// _origPage is the source page captured at a click made while the pick list was empty.
        /// _set only records that such a capture has happened at least once.
        /// </summary>
        private JobPage _origPage;
        private bool _set;

        /// <summary>
        /// Picks in click order. Indices 0 to 2 are on the source page and 3 to 5 on the
        /// destination page, as CheckValidity enforces.
        /// </summary>
        private readonly List<CADPoint> _points; 
        public CombinePagesUserOperation(IManageCurrentPage manageCurrentPage, IProvideJobData jobData, IDisplayUserMessage displayUserMessage)
        {
            _jobData = jobData;
            _manageCurrentPage = manageCurrentPage;
            _displayUserMessage = displayUserMessage;
            _set = false;
            _points = new List<CADPoint>();
            // ClearPending empties the picks and every page's temporary entities. _set stays true,
            // but the empty list makes the next click recapture the source page.
            Details = new CombinePagesDetails
            {
                ClearPending = e =>
                {
                    _manageCurrentPage.UpdateJobWithoutHistory(() =>
                    {
                        _points.Clear();
                        foreach (var jobPage in _jobData.GetJobData().Pages)
                        {
                            jobPage.TemporaryEntities.Clear();
                        }
                        DomainEvents.Raise(new CurrentPageChanged());
                        return new UpdateJobResult(success: true, createHistory: true);
                    });                    
                }
            };
        }

        /// <summary>
        /// Handles one click. Non-point entities only trigger a page refresh. Invalid points are
        /// rejected with a warning. Valid points are stored and labelled, and the sixth one
        /// triggers the combine.
        /// </summary>
        public void CADEntitySelected(CADEntitySelected args)
        {
            // The source page is captured at the first click after construction or after pending
            // points are cleared, and later clicks do not change it.
            if (!_set || _points.Count == 0)
            {
                // The capture happens before the point is validated, so even a rejected first
                // click fixes the source as whichever page is current.
                _origPage = _jobData.GetJobData().CurrentPage;
                _set = true;
            }
            var point = args.Entity as CADPoint;
            if (point == null)
            {
                // Clicks on anything other than a point only refresh the page.
                DomainEvents.Raise(new CurrentPageChanged());
                return;
            }
            if (!CheckValidity(point))
                return;

            _points.Add(point);
            _manageCurrentPage.UpdateJobWithoutHistory(() =>
            {
                var cadPoint = new SelectedSnapPoint(point);
                _manageCurrentPage.AddTemporaryItem(cadPoint, false);
                // The label sits 4 units above the point in Z, at size 4 with both angles set to
                // 45, on the first of the current layers. Its text is the pick's 1-based number.
                var text = new CADText(cadPoint.X, cadPoint.Y, cadPoint.Z + 4);
                text.Text = _points.Count.ToString();
                text.Size = 4;
                text.AnglesSet = true;
                text.VerticalAngle = 45;
                text.HorizontalAngle = 45;
                text.LayerId = _manageCurrentPage.CurrentLayers().First().Id;

                // The sixth label announces the combine that runs right after this update.
                if (_points.Count == 6)
                    text.Text = "6 (Combining...)";

                _manageCurrentPage.AddTemporaryItem(text, true);
                return new UpdateJobResult(success: true, createHistory: true);
            });

            if (_points.Count == 6)
            {
                //Check if two set can eve be combine (If they form a straight line, then no)
                if ((!PointsToAngleCheck(_points.GetRange(0, 3))))
                {
                    // A nearly straight source triple discards all six picks and every page's
                    // temporary items, so the user starts over.
                    _displayUserMessage.DisplayStandardMessage("Combine Pages",
                    "Points selected on both pages cannot be in a straight line.",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                    _manageCurrentPage.UpdateJobWithoutHistory(() =>
                    {
                        _points.Clear();
                        foreach (var jobPage in _jobData.GetJobData().Pages)
                        {
                            jobPage.TemporaryEntities.Clear();
                        }
                        return new UpdateJobResult(success: true, createHistory: true);
                    });
                }
                else if ((!PointsToAngleCheck(_points.GetRange(3, 3))))
                {
                    // The destination triple gets the same check and the same full reset.
                    _displayUserMessage.DisplayStandardMessage("Combine Pages",
                    "Points selected on both pages cannot be in a straight line.",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                    _manageCurrentPage.UpdateJobWithoutHistory(() =>
                    {
                        _points.Clear();
                        foreach(var jobPage in _jobData.GetJobData().Pages)
                        {
                            jobPage.TemporaryEntities.Clear();
                        }
                        return new UpdateJobResult(success: true, createHistory: true);
                    });
                }
                else
                {
                    var sourceList = new List<CADPoint>();
                    sourceList.AddRange(_points.GetRange(0, 3));
                    var destinationList = new List<CADPoint>();
                    destinationList.AddRange(_points.GetRange(3, 3));

                    // top compares the source's first segment with the destination's first
                    // segment, and bottom compares it with the destination's second segment. If
                    // the second matches better, the destination is treated as picked in reverse.
                    // Example: d(p0,p1)=5, d(p3,p4)=8 and d(p4,p5)=5 give top 3 and bottom 0, so
                    // the list becomes p5, p4, p3.
                    var top = Math.Abs(_points[0].DistanceFrom(_points[1]) - _points[3].DistanceFrom(_points[4]));
                    var bottom = Math.Abs(_points[0].DistanceFrom(_points[1]) - _points[4].DistanceFrom(_points[5]));

                    if (bottom < top)
                        destinationList.Reverse();

                    // The transformation is built from the two planes in source-then-destination
                    // order. It is reused for every entity and every ORD element below.
                    var planeSource = new CADPlane(sourceList, "Source");
                    var planeDest = new CADPlane(destinationList, "Destination");

                    var reposition = new RepositionLaser(planeSource, planeDest);

                    var tranform = reposition.CreateTranformation();

                    _manageCurrentPage.UpdateJob(() =>
                    {
                        // Entities are copied from a snapshot of the source page into the current
                        // page. An entity that throws while being transformed or added is written
                        // to the console and skipped, so the rest still copy.
                        foreach (var item in _origPage.Entities.ToList())
                        {
                            try
                            {
                                CADEntity newEntity = item.RepositionEntity(tranform);
                                _manageCurrentPage.AddItemWithoutLayer(newEntity);
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine(e);
                            }
                            
                        }

                        // ORD data is copied only when the source page has it. If the current page
                        // already has ORDDetails, those are extended. Otherwise new details are
                        // built from the transformed floor and ceiling points and registered under
                        // the same key.
                        if (_origPage.AdditionalDetailsExist(ORDDetails.DETAILS_KEY))
                        {
                            var origDetails =
                                _origPage.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
                            ORDDetails newDetails;
                            if (_manageCurrentPage.AdditionalDetailsExist(ORDDetails.DETAILS_KEY))
                            {
                                newDetails =
                                    _manageCurrentPage.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
                            }
                            else
                            {
                                // The floor point list is used when present; otherwise the single
                                // FloorPoint is transformed.
                                if (origDetails.FloorPoints != null)
                                {
                                    var transformedPoints = origDetails.FloorPoints.Select(cadPoint => (CADPoint) cadPoint.RepositionEntity(tranform))
                                    .ToList();
                                    newDetails = new ORDDetails(transformedPoints,
                                        (CADPoint)
                                            origDetails.CeilingPoint.RepositionEntity(tranform));
                                }
                                else
                                {
                                    newDetails = new ORDDetails(
                                    (CADPoint)origDetails.FloorPoint.RepositionEntity(tranform),
                                    (CADPoint)origDetails.CeilingPoint.RepositionEntity(tranform));
                                }
                                _manageCurrentPage.AddAdditionalDetails(ORDDetails.DETAILS_KEY, newDetails);
                            }
                            

                            // Each source wall group becomes a new group appended to the target
                            // details. Its walls, doors, windows and fixtures are rebuilt from
                            // transformed lines and points, and their distances, comments, wall
                            // numbers and layer ids are copied as they are.
                            foreach (ORDWallGroup wallGroup in origDetails.WallGroups.ToList())
                            {
                                var newWallGroup = new ORDWallGroup();
                                newDetails.WallGroups.Add(newWallGroup);
                                foreach (var wall in wallGroup.Walls)
                                {
                                    var newWall = new ORDWall(
                                        (CADLine)wall.FloorLine.RepositionEntity(tranform),
                                        (CADLine)wall.CeilingLine.RepositionEntity(tranform));
                                    newWall.LayerId = wall.LayerId;
                                    newWall.WallNumber = wall.WallNumber;
                                    newWallGroup.Walls.Add(newWall);
                                    foreach (var door in wall.Doors)
                                    {
                                        var newDoor = new ORDDoor();
                                        newDoor.DistanceFromWallStart = door.DistanceFromWallStart;
                                        newDoor.LeftLine = (CADLine) door.LeftLine.RepositionEntity(tranform);
                                        newDoor.RightLine = (CADLine) door.RightLine.RepositionEntity(tranform);
                                        newDoor.TopLine = (CADLine) door.TopLine.RepositionEntity(tranform);
                                        newDoor.Comment = door.Comment;
                                        newDoor.CurrentLayerId = door.CurrentLayerId;
                                        newWall.Doors.Add(newDoor);
                                    }
                                    foreach (var window in wall.Windows)
                                    {
                                        var newWindow = new ORDWindow();
                                        newWindow.DistanceFromWallStart = window.DistanceFromWallStart;
                                        newWindow.LeftLine = (CADLine) window.LeftLine.RepositionEntity(tranform);
                                        newWindow.RightLine = (CADLine) window.RightLine.RepositionEntity(tranform);
                                        newWindow.TopLine = (CADLine) window.TopLine.RepositionEntity(tranform);
                                        newWindow.Bottomline = (CADLine) window.Bottomline.RepositionEntity(tranform);
                                        newWindow.Comment = window.Comment;
                                        newWindow.CurrentLayerId = window.CurrentLayerId;
                                        newWall.Windows.Add(newWindow);
                                    }
                                    foreach (var fixture in wall.Fixtures)
                                    {
                                        var newFixture = new ORDFixture();
                                        newFixture.DistanceFromLeft = fixture.DistanceFromLeft;
                                        newFixture.DistanceFromFloor = fixture.DistanceFromFloor;
                                        newFixture.PointOnWall = (CADPoint) fixture.PointOnWall.RepositionEntity(tranform);
                                        newFixture.Comment = fixture.Comment;
                                        newFixture.CurrentLayerId = fixture.CurrentLayerId;
                                        newWall.Fixtures.Add(newFixture);
                                    }
                                }
                            }
                        }
                        return new UpdateJobResult(success: true, createHistory: true);
                    });
                    // After the job, temporary items are cleared on every page, not only the two
                    // involved. This happens before the events that start an empty operation,
                    // record history and refresh the page.
                    foreach (var jobPage in _jobData.GetJobData().Pages)
                    {
                        jobPage.TemporaryEntities.Clear();
                    }
                    DomainEvents.Raise(StartUserOperation.CreateEmpty());
                    DomainEvents.Raise(new AddHistoryPoint());
                    DomainEvents.Raise(new CurrentPageChanged());
                }
                
            }
        }

        /// <summary>
        /// Validates the candidate as if it were appended to the picks. It must be a plain
        /// CADPoint, the page sequence must be one run of up to three points followed by at most
        /// one other page, and it must not equal an earlier pick. Each failure shows a warning and
        /// returns false.
        /// </summary>
        private bool CheckValidity(CADPoint point)
        {
            var pages = new List<string>();
            var temp = new List<CADPoint>();
            temp.AddRange(_points);
            temp.Add(point);


            if (point.GetType() != typeof(CADPoint))
            {
                _displayUserMessage.DisplayStandardMessage("Combine Pages",
                    "Please select a valid CAD point.", 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Warning);
                return false;
            }

            // Each pick maps to the name of the page holding a matching point. A point found on no
            // page maps to null, which equals the initial run marker and so does not start a new
            // run.
            foreach (var cadPoint in temp)
            {
                pages.Add(PageOfPoint(cadPoint));
            }

            int numOfPages = 0;
            int pointsSelected = 0;
            string leastRecentPage = null;

            // The page names are walked as runs. Example: A,A,B fails at B because the first run
            // has only 2 points. A,A,A,A fails on the fourth A. A,A,A,B,B passes.
            foreach (string p in pages)
            {
                if (p != leastRecentPage)
                {
                    if (pointsSelected != 3  && numOfPages > 0)
                    {
                        _displayUserMessage.DisplayStandardMessage("Combine Pages",
                        "Please first select 3 points on one page before going onto the next page. Only 2 pages can be combined at a time.",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                        return false;
                    }
                    pointsSelected = 0;
                    numOfPages++;
                    leastRecentPage = p;
                }
                       
                pointsSelected++;
                if (pointsSelected > 3)
                {
                    _displayUserMessage.DisplayStandardMessage("Combine Pages",
                        "Three points have already been selected on this page!",
                        System.Windows.Forms.MessageBoxButtons.OK,
                        System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }
            }
                

            if (numOfPages > 2)
            {
                _displayUserMessage.DisplayStandardMessage("Combine Pages",
                    "First 3 points must be selected on the same page, and the remaining 3 must be selected on different page. No more then 2 pages can be combined at a time.",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                return false;
            }
            // Remove drops the first element equal to the point. If an earlier pick equals it, the
            // appended copy stays in the list and still matches, so a duplicate is caught either
            // way.
            temp.Remove(point);
            foreach (var entity in temp)
            {
                if (point.Equals(entity))
                {
                    _displayUserMessage.DisplayStandardMessage("Combine Pages",
                    "The same point cannot be selected more than once.",
                    System.Windows.Forms.MessageBoxButtons.OK,
                    System.Windows.Forms.MessageBoxIcon.Warning);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the first page, in page order, holding a plain CADPoint whose X, Y and Z string
        /// forms match the given point's. Returns null when no page has a match.
        /// </summary>
        private string PageOfPoint(CADPoint point)
        {
            foreach (var page in _jobData.GetJobData().Pages)
            {
                foreach (var entity in page.Entities.Where(o => o.GetType() == typeof (CADPoint)).ToList())
                {
                    var cadPoint = (CADPoint) entity;
                    if (cadPoint.X.ToString() == point.X.ToString() && cadPoint.Y.ToString() == point.Y.ToString() && cadPoint.Z.ToString() == point.Z.ToString())
                        return page.Name;
                }
            }

            return null;
        }
        /// <summary>
        /// Returns false when the three points are nearly in line. It takes the vectors from the
        /// middle point to the other two and rejects an angle below 10 or above 170 degrees.
        /// Example: (0,0,0), (1,0,0), (2,0,0) give opposite vectors at 180 and fail, while (1,1,0),
        /// (0,0,0), (1,0,0) give 45 and pass.
        /// </summary>
        private static bool PointsToAngleCheck(List<CADPoint> points)
        {
            const float angleThreshHold = 10; //The angle between point 0 & 1 and point 2 & 1
            var x1 = points[0].X - points[1].X;
            var y1 = points[0].Y - points[1].Y;
            var z1 = points[0].Z - points[1].Z;

            var x2 = points[2].X - points[1].X;
            var y2 = points[2].Y - points[1].Y;
            var z2 = points[2].Z - points[1].Z;

            Vector3D v1 = new Vector3D(x1, y1, z1);
            Vector3D v2 = new Vector3D(x2, y2, z2);
            v1.Normalize();
            v2.Normalize();
            double angle = Vector3D.AngleBetween(v1, v2);
            angle = MM.ToDegrees(angle);
            if (angle < angleThreshHold || angle > 180 - angleThreshHold)
                return false;
            return true;
        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
        }

        public IUserOperationDetails Details {get; private set;}

        public bool AllowSelection
        {
            get { return true; }
        }

        public bool KeepPendingPoints {get;set;}

        public bool KeepPendingPointsOnExit { get; set; }

        public string Arguments { get; set; }

        /// <summary>
        /// Clears the picks and every page's temporary entities, then refreshes the page, so
        /// leaving mid-selection removes the numbered labels.
        /// </summary>
        public void Dispose()
        {
            if (_origCaptureMode != _manageCurrentPage.CurrentCaptureMode)
            {
                DomainEvents.Raise(new CaptureModeChanged(_origCaptureMode));
            }
            _points.Clear();
            foreach (var jobPage in _jobData.GetJobData().Pages)
            {
                jobPage.TemporaryEntities.Clear();
            }
            DomainEvents.Raise(new CurrentPageChanged());
        }
    }

    /// <summary>
    /// Implements IUserOperationDetails directly, with the sidebar always shown and multi-select
    /// always off. The operation's constructor assigns ClearPending.
    /// </summary>
    public class CombinePagesDetails : IUserOperationDetails
    {
        public CombinePagesDetails()
        {
            Instructions =
                "Click on 3 points on first page, then 3 points on the second page. Everything on the first page will be copied over"+
                " to the second page. Points on both pages should be selected in the same order.";
        }
        public bool DisplaySideBar
        {
            get { return true; }
        }

        public string Instructions { get; private set; }
        public bool AllowMultiSelect
        {
            get { return false; }
        }

        public event EventHandler RefreshDetails;


        [Attributes.ButtonAttribute(Label = "Clear Pending")]
        public Action<object> ClearPending { get; set; }
    }
}
