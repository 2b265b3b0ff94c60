/*
 * Handles an ExportMicrovellumFile request by building a MicrovellumWallTransfer from the page's
 * ORD job details and writing it as XML to the requested folder and file name. Handle creates the
 * transfer. AddWalls walks every wall group and each wall in it, and ExportWall adds one wall
 * together with its door and window openings. The transfer is filled completely before the file is
 * opened, so a failure while collecting walls happens before any file is created or overwritten.
 */
using System.IO;
using System.Xml.Serialization;
using Falcon.Core.Engine;
using Falcon.Core.Entities;

namespace Falcon.Core.ORD
{
    public class MicrovellumFileWriter : Handles<ExportMicrovellumFile>
    {
        public void Handle(ExportMicrovellumFile args)
        {
            var fileName = Path.Combine(args.Path, args.FileName);

            var wallTransfer = new MicrovellumWallTransfer();

            AddWalls(wallTransfer, args);

            var s = new XmlSerializer(typeof(MicrovellumWallTransfer));
            // FileMode.Create replaces an existing file of the same name, and the using block
            // closes the stream even if serialization throws.
            using (var sw = new FileStream(fileName, FileMode.Create))
            {
                s.Serialize(sw, wallTransfer);
            }
        }

        private void AddWalls(MicrovellumWallTransfer wallTransfer, ExportMicrovellumFile args)
        {
            // The ORD details are stored on the page under ORDDetails.DETAILS_KEY. Walls are
            // exported group by group, in list order within each group.
            var ordDetails = args.Page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);

            foreach (var ordWallGroup in ordDetails.WallGroups)
            {
                foreach (var ordWall in ordWallGroup.Walls)
                {
                    ExportWall(wallTransfer, ordWall, ordDetails);
                }
            }
        }

        private void ExportWall(MicrovellumWallTransfer wallTransfer, ORDWall ordWall, ORDDetails ordDetails)
        {
            var microvellumWall = new MicrovellumWall();

            microvellumWall.StartPoint = ordWall.FloorLine.Point1.CreateMicrovellumPoint();
            microvellumWall.EndPoint = ordWall.FloorLine.Point2.CreateMicrovellumPoint();
            // The cast is needed because the transfer types hold all measurements as decimal.
            microvellumWall.Height = (decimal)ordWall.GetHeight();
            // Wall thickness is a fixed value of 4 rather than a value read from the ORD wall.
            microvellumWall.Thickness = 4;

            // The wall is added to the list before its openings are filled in. The list holds the
            // same object, so openings added afterwards are still serialized.
            wallTransfer.Walls.Add(microvellumWall);

            foreach (var ordDoor in ordWall.Doors)
            {
                ExportDoor(microvellumWall, ordDoor);
            }

            foreach (var ordWindow in ordWall.Windows)
            {
                ExportWindow(microvellumWall, ordWindow, ordDetails);
            }
        }

        private void ExportWindow(MicrovellumWall microvellumWall, ORDWindow ordWindow, ORDDetails ordDetails)
        {
            var microvellumOpening = new MicrovellumOpening();
            // X is the distance along the wall from its start, Y is always 0, and Z is the
            // window's height above the floor, computed from the ORD details.
            microvellumOpening.Location = new MicrovellumPoint
                                          {
                                              X = (decimal)ordWindow.DistanceFromWallStart,
                                              Y = 0,
                                              Z = (decimal)ordWindow.GetDistanceFromFloor(ordDetails)
                                          };

            // The opening's height comes from the length of its left edge and its width from the
            // length of its top edge. Depth is fixed at 4, the same as the wall thickness.
            microvellumOpening.Height = (decimal)ordWindow.LeftLine.Length();
            microvellumOpening.Width = (decimal)ordWindow.TopLine.Length();
            microvellumOpening.Depth = 4;

            microvellumOpening.Model3D = MicrovellumOpeningModel.Window;

            microvellumWall.Openings.Add(microvellumOpening);
        }

        private void ExportDoor(MicrovellumWall microvellumWall, ORDDoor ordDoor)
        {
            var microvellumOpening = new MicrovellumOpening();

            // Doors are placed on the floor, so unlike windows their Z is always 0.
            microvellumOpening.Location = new MicrovellumPoint
                                          {
                                              X = (decimal)ordDoor.DistanceFromWallStart,
                                              Y = 0,
                                              Z = 0
                                          };
            microvellumOpening.Height = (decimal)ordDoor.LeftLine.Length();
            microvellumOpening.Width = (decimal)ordDoor.TopLine.Length();
            microvellumOpening.Depth = 4;

            microvellumOpening.Model3D = MicrovellumOpeningModel.Door;

            microvellumWall.Openings.Add(microvellumOpening);
        }
    }
}
