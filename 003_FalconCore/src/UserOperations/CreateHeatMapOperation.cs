/*
 * Colors measured points by how far they lie from a plane. Given a plane, each measurement becomes
 * a colored point whose color band comes from its distance divided by the tolerance, with a text
 * label of the distance. The side-bar object created in the constructor holds the tolerance,
 * strict mode and button actions wired to the handlers here. Its background thread calls
 * OnTolerenceChange to rebuild every colored point once the tolerance settles. Rebuilt points keep
 * the plane they were measured against, while new ones use the page's current plane. On
 * application exit or dispose, the side-bar thread is stopped.
 */
using System.Collections.Generic;
using System;
using System.Drawing;
using Falcon.Core.Activities;
using Falcon.Core.Attributes;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;

namespace Falcon.Core.UserOperations {
    public class CreateHeatMapOperation : ICreateHeatMapOperation, Handles<ApplicationExit>
    {
        #region Fields
        private readonly IManageCurrentPage _currentPageManager;
        private readonly IDisplayUserMessage _displayUserMessage;
        #endregion

        #region Constructors
        
        public CreateHeatMapOperation( IManageCurrentPage currentPageManager, IDisplayUserMessage displayUserMessage)
        {
            _currentPageManager = currentPageManager;
            _displayUserMessage = displayUserMessage;
            CreateHeatMapDetails = new CreateHeatMapDetails(_currentPageManager, this);
            CreateHeatMapDetails.SetExisting += OnSetExisting;
            CreateHeatMapDetails.SetNew += OnSetNew;
            CreateHeatMapDetails.ClearMap += OnClearMap;
            // Assigning through the setter also restarts the side-bar delay, so roughly a quarter
            // second later OnTolerenceChange recolors any colored points already on the page.
            CreateHeatMapDetails.Tolerance = ".0625"; //We want the default value to be .0625, but we want to be able to change it 
            CreateHeatMapDetails.SelectedExistingPlane = _currentPageManager.GetCurrentPlane();
            CreateHeatMapDetails.SetShowOffsets += OnShowOffset;
            _showOffset = false;
        }
        #endregion


        public void CADEntitySelected(CADEntitySelected args) {
        }

        private void CreateHeatMap(CADPoint cadPoint, CADColoredPoint cadColoredPoint)
        {   
            double tolerenceAsDouble;
            bool success = Double.TryParse(CreateHeatMapDetails.Tolerance, out tolerenceAsDouble);
            bool update = true;
            double tolerance;
            // The tolerance never drops below 0.0625: "0.1" gives 0.1, while "0.03", "0" or
            // unparsable text give 0.0625.
            if (success && tolerenceAsDouble > 0.0625) {
                tolerance = tolerenceAsDouble;
            } else {
                tolerance = 0.0625;
            }
            
            // A plane must come from the page or from the existing colored point being rebuilt;
            // with neither, the user sees an error and nothing is added.
            if (_currentPageManager.GetPlane() == null && (cadColoredPoint == null || cadColoredPoint.Plane == null))
            {
                _displayUserMessage.DisplayMessage("Please set the plane in order to take heat points.", DisplayMessageImage.Error, true);
                return;
            }
            var _plane = _currentPageManager.GetPlane();

            double distance;
            //if the cadcolorpoint has a own plane associated with it, it uses this plane.

            if (cadColoredPoint != null && cadColoredPoint.Plane != null)
            {
                distance = CreateHeatMapOperation.ComputeDistance(cadPoint, cadColoredPoint.Plane);
            }
            else
            {
                distance = CreateHeatMapOperation.ComputeDistance(cadPoint, _plane);
            }


            // Abs makes the side of the plane irrelevant: distance -0.1 with tolerance 0.0625
            // gives 1.6, which is red in strict mode and yellow otherwise.
            var heatOffsetPercentage = Math.Abs(distance / tolerance);
            Color color;

            if (CreateHeatMapDetails.IsStrictTolerence)
            {
                if (heatOffsetPercentage < 1)
                {
                    color = Color.Lime;
                }
                else
                {
                    color = Color.Red;

                }
            }
            else
            {
                // Bands are whole multiples of the tolerance: below 1 is lime, below 2 yellow,
                // below 3 dark orange, and anything else red.
                if (heatOffsetPercentage < 1)
                {
                    color = Color.Lime;
                }
                else if (heatOffsetPercentage >= 1 && heatOffsetPercentage < 2)
                {
                    color = Color.Yellow;
                }
                else if (heatOffsetPercentage >= 2 && heatOffsetPercentage < 3)
                {
                    color = Color.DarkOrange;
                }
                else
                {
                    color = Color.Red;

                }                                   
            }
            
            var text = new Entities.CADText(cadPoint.X, cadPoint.Y, cadPoint.Z);
            text.Text = Math.Round(distance, 3).ToString();
            text.Size = 1;
            // IsColoredPointText is what OnClearMap uses to find and remove these labels.
            text.IsColoredPointText = true;
            text.SetTextToPlane = true;
            text.Plane = _plane;
            
            CADColoredPoint point;

            // When an existing point is rebuilt, the new point keeps that point's plane and label
            // plane. update is false, so the page is not refreshed per point; OnTolerenceChange
            // raises CurrentPageChanged once after its loop.
            if (cadColoredPoint != null && cadColoredPoint.Plane != null)
                {
                    
                text.Plane = cadColoredPoint.Text.Plane;
                point = new CADColoredPoint(cadPoint.X, cadPoint.Y, cadPoint.Z, color, text, _showOffset, cadColoredPoint.Plane);
                update = false;
                }
            else
            {
                text.Plane = _plane;
                point = new CADColoredPoint(cadPoint.X, cadPoint.Y, cadPoint.Z, color, text, _showOffset, _plane);
            }

            _currentPageManager.UpdateJob(() => 
            {
                _currentPageManager.AddItem(point);
                return new UpdateJobResult(result: true, updatePage: update);
            });

        }


        /// <summary>
        /// Builds a plane from the point list via ToEyeshotPlane and measures the point's distance
        /// to it with Eyeshot's DistanceTo.
        /// </summary>
        public static double ComputeDistance(CADPoint point, List<CADPoint> _plane) {
            var eysPoint = new devDept.Geometry.Point3D(point.X, point.Y, point.Z);
            return _plane.ToEyeshotPlane().DistanceTo(eysPoint);
        }

        protected CreateHeatMapDetails CreateHeatMapDetails { get; set; }
        
        public void CADEntitiesSelected(Events.CADEntitiesSelected args) {
        }

        /// <summary>
        /// Each measurement starts a new colored point with no plane of its own, is marked handled,
        /// and adds a history point.
        /// </summary>
        public void MeasurementRecieved(MeasurementRecieved args) {
            CreateHeatMap(args.Point, null);
            args.Handled = true;
            DomainEvents.Raise(new AddHistoryPoint());
        }

        /// <summary>
        /// Makes the chosen name the page's plane, then raises CurrentPageChanged with BestFit
        /// true.
        /// </summary>
        private void OnSetExisting(object obj) {
            _currentPageManager.SetPlane(CreateHeatMapDetails.SelectedExistingPlane);
            ExitOperation(true);
        }

        private static void OnSetNew(object obj) {
            DomainEvents.Raise(StartUserOperation.Create<ISetPlaneUserOperation>());
        }

        /// <summary>
        /// Removes every colored point and every text flagged IsColoredPointText, leaving other
        /// text alone, then adds a history point.
        /// </summary>
        private void OnClearMap(object obj) {
            foreach (var entity in _currentPageManager.GetEntities()) {
                if (entity is CADColoredPoint) {
                    _currentPageManager.RemoveItem(entity);
                }
                if (entity is Entities.CADText) {
                    var text = (Entities.CADText) entity;
                    if (text.IsColoredPointText) {
                        _currentPageManager.RemoveItem(entity);
                    }
                }
            }
            DomainEvents.Raise(new AddHistoryPoint());
            ExitOperation(false);
        }

        private bool _showOffset;
        /// <summary>
        /// Flips the shared flag and applies it to every colored point's ShowText; new points also
        /// take the flag in CreateHeatMap.
        /// </summary>
        public void OnShowOffset(object obj) {
            _showOffset = !_showOffset;
            foreach (var entity in _currentPageManager.GetEntities()) {
                if (entity is CADColoredPoint) {
                    var point = (CADColoredPoint) entity;
                    point.ShowText = _showOffset;
                }
            }
            ExitOperation(bestFit: false);
        }

        /// <summary>
        /// Each colored point is rebuilt with CreateHeatMap against its own plane and then removed,
        /// so only the recolored copy remains. Called from the side-bar thread after a tolerance
        /// change, and directly when strict mode changes.
        /// </summary>
        public void OnTolerenceChange()
        {
            //we want to retake the points after the timespan to new tolerance
            foreach (var entity in _currentPageManager.GetEntities())
            {
                if (entity is CADColoredPoint)
                {
                    var point = (CADColoredPoint)entity;
                    var p = point.GetPoint();
                    CreateHeatMap(p, point);
                    _currentPageManager.RemoveItem(entity);
                }
            }
            DomainEvents.Raise(new CurrentPageChanged());
            ExitOperation(bestFit: false);
        }

        private static void ExitOperation(bool bestFit) {
            DomainEvents.Raise(new CurrentPageChanged { BestFit = bestFit});
        }

        #region Implementation of Handles<ApplicationExit>

        /// <summary>
        /// Running writes a static flag, so stopping any registered side-bar object ends every
        /// polling thread.
        /// </summary>
        public void Handle(ApplicationExit args) {
            foreach (var item in _currentPageManager.GetDisposableObjects()) {
                if (item is CreateHeatMapDetails) {
                    var heatMapDetails = (CreateHeatMapDetails) item;
                    heatMapDetails.Running = false;
                }
            }
        }

        #endregion

        #region Implementation of IDisposable

        public void Dispose() {
            Dispose(true);
        }

        /// <summary>
        /// Turns offsets back off if they are shown, by toggling once more, before stopping the
        /// side-bar thread.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (_showOffset) {
                OnShowOffset(null);
            }
            CreateHeatMapDetails.Running = false;
        }

        #endregion

        #region IUserOperation Implementation

        public IUserOperationDetails Details { get { return CreateHeatMapDetails; } }
        public bool AllowSelection { get { return true; } }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }

        #endregion
    }
}
