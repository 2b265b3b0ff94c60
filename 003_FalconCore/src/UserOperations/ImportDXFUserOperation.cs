/*
 * Imports a DXF file and places a rotated copy of its entities at each clicked point. Choose File
 * raises an ImportDXFFile event and keeps the result only when it contains entities. The two angle
 * buttons install a handler that takes over the next two clicks: the first marks a snap point, and
 * the second stores an angle in the details and returns clicks to placing mode. GetEntities
 * applies the stored VerticalAngle and Angle as rotations and then moves each copy to the last
 * clicked point.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Falcon.Core.Attributes;
using Falcon.Core.Entities.CAD;
using Falcon.Core.Events;
using Falcon.Core.Geometry.EyeshotConversion;
using Falcon.Core.Interfaces;
using Falcon.Core.ORD;
using Falcon.Core.Utility;
using devDept.Geometry;
using Falcon.Core.Engine;

namespace Falcon.Core.UserOperations
{
    public class ImportDXFUserOperation : IImportDXFUserOperation, IUserOperation
    {
        private readonly IGetFileName _fileName;
        private readonly IManageCurrentPage _currentPage;
        private readonly IProvideFixtureDXFFiles _fixtureDxfFiles;
        private ImportDXFUserOperationDetails _details;
        private ImportAutoCadResult _importedFile;
        /// <summary>
        /// First point of a two-click angle measurement. It is null while waiting for the first
        /// click and reset to null after the second.
        /// </summary>
        private CADPoint point1;

        /// <summary>
        /// When set, every pick goes to this handler instead of placing the imported entities.
        /// </summary>
        private Action<CADEntitySelected> _entitySelectedOverride;
        private CADPoint _selectedPoint;


        public ImportDXFUserOperation(IGetFileName fileName, IManageCurrentPage currentPage, IProvideFixtureDXFFiles fixtureDxfFiles)
        {
            _fileName = fileName;
            _currentPage = currentPage;
            _fixtureDxfFiles = fixtureDxfFiles;

            _details = new ImportDXFUserOperationDetails();
            _details.ChooseFile = OnChooseFile;
            _details.TwoPointAngle = OnTwoPointAngle;
            _details.VerticalTwoPointAngle = OnVerticalTwoPointAngle;
        }


        private void OnVerticalTwoPointAngle(object obj)
        {
            _entitySelectedOverride = VerticalTwoPointAngleOverride;
        }

        private void OnTwoPointAngle(object obj)
        {
            _entitySelectedOverride = TwoPointAngleOverride;
        }

        /// <summary>
        /// Measures the angle in the Y-Z plane between two clicked points. The result feeds the
        /// rotation about AxisX + AxisY in GetEntities.
        /// </summary>
        private void VerticalTwoPointAngleOverride(CADEntitySelected obj)
        {
            if (point1 == null)
            {
                point1 = obj.Closest;
                _currentPage.UpdateJobWithoutHistory(() =>
                {
                    _currentPage.AddTemporaryItem(new SelectedSnapPoint(point1), false); ;
                    return new UpdateJobResult(true, true);
                });
            }
            else
            {

                //Calculate both the Vertical and Horizontal angle
                var horizontaldif = obj.Closest.Y - point1.Y;
                var verticaldif = obj.Closest.Z - point1.Z;
                // Atan2 gives the angle in radians, which is converted to degrees and negated. For
                // example, a step of Y=1 and Z=1 gives 45°, so VerticalAngle becomes -45.
                _details.VerticalAngle = -1 * System.Math.Atan2(verticaldif, horizontaldif) * (180 / System.Math.PI);

                //Change back to second point
                _entitySelectedOverride = null;
                // Resetting both the handler and the first point lets the next click place
                // entities again.
                point1 = null;
                _currentPage.UpdateJobWithoutHistory(() =>
                {
                    _currentPage.ClearTemporaryItems(); ;
                    return new UpdateJobResult(true, true);
                });


            }
        }

        private void TwoPointAngleOverride(CADEntitySelected obj)
        {
            if (point1 == null)
            {
                point1 = obj.Closest;
                _currentPage.UpdateJobWithoutHistory(() =>
                {
                    _currentPage.AddTemporaryItem(new SelectedSnapPoint(point1), false); ;
                    return new UpdateJobResult(true, true);
                });
            }
            else
            {

                //Just Calculate the Horizontal Angle.
                var horizontaldif = obj.Closest.X - point1.X;
                var verticaldif = obj.Closest.Y - point1.Y;
                // Same calculation as the vertical case but in the X-Y plane. A step of X=1 and
                // Y=1 stores an Angle of -45.
                _details.Angle = -1 * System.Math.Atan2(verticaldif, horizontaldif) * (180 / System.Math.PI);

                //Change back to Second Point
                _entitySelectedOverride = null;
                point1 = null;
                _currentPage.UpdateJobWithoutHistory(() =>
                {
                    _currentPage.ClearTemporaryItems(); ;
                    return new UpdateJobResult(true, true);
                });


            }
        }


        private void OnChooseFile(object obj)
        {
            //Opens a dialog for the user to pick the file to draw.
            var importFileLocation = _fileName.GetFileNameForOpen(FileType.DXF, _fixtureDxfFiles.GetFixtureFolder());

            // A cancelled dialog leaves any earlier import and file name in place.
            if (importFileLocation.Result)
            {
                
                var dxfEvent = new ImportDXFFile(importFileLocation.FileName, string.Empty);
                
                DomainEvents.Raise(dxfEvent);

                // An import with a null result or no entities is ignored, so the earlier file
                // stays active.
                if (dxfEvent.Result != null && dxfEvent.Result.Entities.Count > 0)
                {
                     _importedFile = dxfEvent.Result;
                    _details.FileName = System.IO.Path.GetFileName(importFileLocation.FileName);
                }

            }


            return;
        }

             public void CADEntitySelected(CADEntitySelected args)
        {
            //Checks if we are overriding the draw handler.
            if (_entitySelectedOverride != null)
            {
                // Angle measurement consumes the click, so nothing is placed on it.
                _entitySelectedOverride(args);
                return;
            }

            // Stored before the null check, so a click made before any file is loaded still
            // records a point.
            _selectedPoint = args.Closest;
            // Each click while a file is loaded adds another full copy of its entities, followed
            // by a history point.
            if(_importedFile!= null)
                 _currentPage.UpdateJobWithoutHistory(() =>
           {
               // GetEntities is lazy, so _selectedPoint and both angles are read while this loop
               // runs.
               foreach (var item in GetEntities())
                   _currentPage.AddItem(item);

               DomainEvents.Raise(new AddHistoryPoint());

               return new UpdateJobResult(true, true);
           });
             
        }
             public IEnumerable<CADEntity> GetEntities()
        {
            // The three points all lie in z = 0, so the plane's AxisZ is perpendicular to the
            // world XY plane.
            Plane plane = new Plane(new Point3D(0, 0, 0), new Point3D(10, 10, 0), new Point3D(29, 0, 0));
            var tempCADEntity = _importedFile.Entities;
            foreach (var cadEntity in tempCADEntity)
            {
                var eyeshotEntity = cadEntity.ToEyeshotEntity();

                // The vertical tilt is applied before the horizontal turn. Both rotate about the
                // origin of the file's coordinates, and the move to the clicked point happens only
                // after them.
                Transformation verticalTransformation = new devDept.Geometry.Rotation((double)_details.VerticalAngle.ToRadians(), plane.AxisX + plane.AxisY);
                eyeshotEntity.TransformBy(verticalTransformation);

                // Angle is in degrees and turns each entity about the Z axis.
                Transformation transformation = new devDept.Geometry.Rotation((double)_details.Angle.ToRadians(), plane.AxisZ);
                eyeshotEntity.TransformBy(transformation);

                // Translating by the clicked point's coordinates puts the file origin at that
                // point.
                eyeshotEntity.Translate(_selectedPoint.X, _selectedPoint.Y, _selectedPoint.Z);
                yield return eyeshotEntity.ToCADEntity();
            }
        }
        public void CADEntitiesSelected(CADEntitiesSelected args)
        {
        }

        public void MeasurementRecieved(MeasurementRecieved args) { }

        public IUserOperationDetails Details { get { return _details; } }
        public bool AllowSelection {get { return true; }}
        public bool KeepPendingPoints { get; set; }
        public bool KeepPendingPointsOnExit { get; set; }
        public string Arguments { get; set; }

    }
}
