/*
 * Collects the floor and ceiling measurements that put the current page into ORD mode. By default
 * the first measurement is the floor point and the second is the ceiling point. With a
 * LT2D3DLowEnergy laser connection, the first three measurements are floor points and the fourth
 * is the ceiling, and each page entity is rotated using those three floor points. In both cases
 * the points are stored as ORDDetails on the page, a measurement sound plays, and the add-walls
 * operation starts. Arguments only changes the instruction text.
 */
using System.Collections.Generic;
using Falcon.Core.Diagnostics;
using Falcon.Core.Engine;
using Falcon.Core.Events;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.Providers;
using Falcon.Core.UserOperations;
using Falcon.Core.ORD;
using System;

namespace Falcon.Core.ORD
{
    public class EnterORDModeUserOperation : IEnterORDModeUserOperation
    {
        private readonly IManageCurrentPage _currentPage;
        private readonly IProvideJobData _jobPageData;
        private readonly IPlaySound _sound;
        /// <summary>
        /// Set once in the constructor from the laser connection setting. It picks which flow
        /// MeasurementRecieved follows and which instruction texts Arguments shows.
        /// </summary>
        private readonly bool _threePointFloor;

        private CADPoint _ceilingPoint;
        private CADPoint _floorPoint;
        private readonly List<CADPoint> _floorPoints = new List<CADPoint>();

        public EnterORDModeUserOperation(IManageCurrentPage currentPage, IUserSettingManager userSettings, IProvideJobData jobPageData, IPlaySound sound)
        {
            _sound = sound;
            _currentPage = currentPage;
            _jobPageData = jobPageData;

            Details = new InstructionOnlyOperationDetails("Take a measurement on the floor then on the ceiling to enable Cabinet Vision mode");
            AllowSelection = false;

            if(userSettings.Settings.LaserConnection == Entities.Enums.LaserConnectionType.LT2D3DLowEnergy){
                Details = new InstructionOnlyOperationDetails("Take 3 measurements on the floor (left, right, top) then one on the ceiling to enable Cabinet Vision mode");
                _threePointFloor = true;
            }
        }

        public void CADEntitySelected(CADEntitySelected args)
        {

        }

        public void CADEntitiesSelected(CADEntitiesSelected args)
        {

        }

        public void MeasurementRecieved(MeasurementRecieved args)
        {
            // In three-point mode, measurements 1 to 3 land here. The fourth arrives with three
            // points stored, so it falls through and becomes the ceiling point.
            if(_threePointFloor && _floorPoints.Count < 3)
            {
                _floorPoints.Add(args.Point);
                args.Handled = true;
                return;
            }
            else
            {
                // In two-point mode the first measurement is the floor point. Three-point mode
                // skips this branch because its floor comes from _floorPoints.
                if(_floorPoint == null && !_threePointFloor)
                {
                    _floorPoint = args.Point;
                    args.Handled = true;
                    return;
                }

                _ceilingPoint = args.Point;
                args.Handled = true;

                if(_threePointFloor)
                {
                    var jobData = new JobPageData(_jobPageData.GetJobData().CurrentPage, _jobPageData.GetJobData());
                    var entities = jobData.GetEntities();
                    // Each entity is rotated separately. An entity that throws is written to the
                    // console and skipped, so the rest are still rotated.
                    foreach(var entity in entities)
                    {
                        try
                        {
                            entity.ApplyPlaneRotation(_floorPoints);
                        }
                        catch(Exception e)
                        {
                            Console.WriteLine(e);
                        }
                    }
                    // The door and window activities stay disabled until details exist under this
                    // key, and AddWallsUserOperation reads its floor and ceiling planes from them.
                    _currentPage.AddAdditionalDetails(ORDDetails.DETAILS_KEY, new ORDDetails(_floorPoints, _ceilingPoint));
                }
                else
                {
                    _currentPage.AddAdditionalDetails(ORDDetails.DETAILS_KEY, new ORDDetails(_floorPoint, _ceilingPoint));
                }

                _sound.PlaySound(SoundType.Measurement);
                args.SoundPlayed = true;
                // No Arguments are set here, unlike the continue-walls path, which passes a group
                // index.
                DomainEvents.Raise(StartUserOperation.Create<IAddWallsUserOperation>());
            }
        }
        #region IEnterORDModeUserOperation Impelementation
        public IUserOperationDetails Details { get; private set; }
        public bool AllowSelection { get; private set; }

        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        /// <summary>
        /// The getter always returns null. Two recognised mode values replace the instruction text
        /// with wording that names that mode, using the three-floor-point wording when
        /// _threePointFloor is set. Any other value leaves the current text unchanged.
        /// </summary>
        public string Arguments
        {
            get { return null; }
            set
            {
                if (value == "2020")
                {
                    Details = new InstructionOnlyOperationDetails("Take a measurement on the floor then on the ceiling to enable 2020 mode");
                    if (_threePointFloor)
                    {
                        Details = new InstructionOnlyOperationDetails("Take 3 measurements on the floor (left, right, top) then one on the ceiling to enable 2020 mode");
                    }
                }

                if (value == "Microvellum")
                {
                    Details = new InstructionOnlyOperationDetails("Take a measurement on the floor then on the ceiling to enable Microvellum mode");
                    if (_threePointFloor)
                    {
                        Details = new InstructionOnlyOperationDetails("Take 3 measurements on the floor (left, right, top) then one on the ceiling to enable Microvellum mode");
                    }
                }
            }
        }

        #endregion

    }
}
