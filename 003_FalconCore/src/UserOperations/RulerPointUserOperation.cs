/*
 * Captures a ruler point from two measurements. The first measurement is kept as a temporary
 * marker. The second is replaced by a point on the line from the first point through the second,
 * at the distance held in the sidebar's Amount. The rewritten point is left unhandled so it
 * continues on as an ordinary measurement. The preset buttons fill Amount with 5 or 20 user units.
 * Any error clears the pending points and markers, shows a message and marks the measurement
 * handled.
 */
using System;
using System.Linq;
using Falcon.Core.Activities;
using Falcon.Core.Attributes;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Entities;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Interfaces.View;
using Falcon.Core.Presenters;
using Falcon.Core.Utility;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using ANP = Falcon.Core.Geometry.EyeshotConversion.ANPointExtensionMethods;
using ANS = Falcon.Core.Geometry.EyeshotConversion.ANSizeExtensionMethods;
using ANV = Falcon.Core.Geometry.EyeshotConversion.ANVectorExtensionMethods;
using EyeshotExtensions = Falcon.Core.Geometry.EyeshotConversion.EyeshotExtensionMethods;

namespace Falcon.Core.UserOperations
{
    public class RulerPointUserOperation : IRulerPointUserOperation, IDisposable
    {
        public CADPoint Point1 { get; set; }
        public CADPoint Point2 { get; set; }

        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }


        private readonly IProvideDevice _device;
        private readonly IDiagnosticsLogger _logger;
        private readonly IDisplayUserMessage _userMessage;
        private readonly IProvideStatus _statusProvider;
        private readonly IManageCurrentPage _manageCurrentPage;
        private RulerPointUserOperationDetails _details;
        private IDistanceConverter _converter;

        public RulerPointUserOperation(IProvideDevice device,
            IDiagnosticsLogger logger,
            IDisplayUserMessage userMessage,
            IProvideStatus statusProvider,
            IDistanceConverter distanceConverter,
            IManageCurrentPage manageCurrentPage)
        {
            _device = device;
            _logger = logger;
            _userMessage = userMessage;
            _statusProvider = statusProvider;
            _converter = distanceConverter;
            _manageCurrentPage = manageCurrentPage;
            Details = _details = new RulerPointUserOperationDetails();


            // Sidebar preset buttons that fill Amount.
            _details.Distance20Inches = Distance20Inches;
            _details.Distance5Inches = Distance5Inches;

            AllowSelection = false;
            // Pending points are kept both during and after the operation.
            KeepPendingPoints = true;
            KeepPendingPointsOnExit = true;
        }

        private void Distance5Inches( object o)
        {
            // The preset is converted with GetUserValue and then wrapped as a standard linear
            // measurement.
            _details.Amount = LinearMeasurementValue.CreateStandard( _converter.GetUserValue(5));
        }

        private void Distance20Inches(object o)
        {
            _details.Amount = LinearMeasurementValue.CreateStandard(_converter.GetUserValue(POINT1_TO_REAL_POINT_LONG));
        }

        
        public void CADEntitySelected( CADEntitySelected args)
        {
        }
        
        public void CADEntitiesSelected(CADEntitiesSelected args)
        {

        }

        /// <summary>
        /// This constant is also the value behind the 20-inch preset.
        /// </summary>
        public const double POINT1_TO_REAL_POINT_LONG = 20;  //This value is used to determine the point to apply the line length at.
        public const double TOLERENCE = .2;
        public void MeasurementRecieved(MeasurementRecieved args)
        {
            try 
            {
                // No temporary entities means this is the first measurement of a pair.
                if (!_manageCurrentPage.GetTemporaryEntities().Any())
                {
                    // AllowPoint is switched off on the job data while the first point is held.
                    _manageCurrentPage.GetJobData().AllowPoint = false;
                    _manageCurrentPage.AddTemporaryItem(new SelectedSnapPoint(args.Point), true);
                    DomainEvents.Raise(new AddHistoryPoint());
                    return;
                }
                else //2nd Point to generate Line from
                {
                    _manageCurrentPage.AddTemporaryItem(new SelectedSnapPoint(args.Point), true);
                    // Reads the two markers back from the page. A failed cast or a missing entry
                    // lands in the catch block.
                    Point1 = (CADPoint)_manageCurrentPage.GetJobData().CurrentPage.TemporaryEntities[0];
                    Point2 = (CADPoint)_manageCurrentPage.GetJobData().CurrentPage.TemporaryEntities[1];
                    var pt1 = Point1.ToEyeshotPoint();
                    var pt2 = Point2.ToEyeshotPoint();

                    using (var ln = new devDept.Eyeshot.Entities.Line(pt1, pt2))
                    {
                        // The line is evaluated at the sidebar distance, and the resulting point
                        // replaces the second measurement.
                        var newPoint = ln.PointAt(GetLengthToRealPoint());
                        args.Point = newPoint.ToCADPoint();
                    }


                    // Leaving the event unhandled passes the adjusted point on to other consumers.
                    args.Handled = false;
                    // The state is reset so the next measurement starts a new pair.
                    Point1 = null;
                    Point2 = null;
                    _manageCurrentPage.ClearTemporaryItems();
                    _statusProvider.UpdateStatus("Ruler point successfully captured.", 5000);
                }
            }
            catch (Exception e)
            {
                Point1 = null;
                Point2 = null;
                _manageCurrentPage.ClearTemporaryItems();
                _logger.WriteException(e);
                _userMessage.DisplayStandardMessage("Error", "Problem with ruler point, please try again." + Environment.NewLine +
                        Environment.NewLine + e.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    args.Handled = true;
            }
        }

        /// <summary>
        /// Converts Amount to common units with the distance converter. The method is virtual, so a
        /// subclass can supply a different length.
        /// </summary>
        public virtual double GetLengthToRealPoint ()
        {
            return _details.Amount.GetCommonValue(_converter);
        }

        /// <summary>
        /// Removes any marker still pending when the operation ends.
        /// </summary>
        public void Dispose()
        {
            _manageCurrentPage.ClearTemporaryItems();
        }
    }
}
