/*
 * Handles an ExportORDFile request by creating the target file in the Windows-1252 code page and
 * writing a header, then walls, windows, doors and fixtures sections, each read from the page's
 * ORDDetails. Every section is a bracketed name followed by one comma-separated row per item, with
 * numbers in invariant culture and text in double quotes. Walls must come before the other item
 * sections, because ExportWall gives each wall its WallNumber and the later rows print that number
 * to tie an opening or fixture to its wall. The wall pass also stores a 45-degree angle correction
 * in a static field that keeps its value between calls.
 */
using System.IO;
using System.Globalization;
using System.Text;
using Falcon.Core.Entities;
using Falcon.Core.Engine;
using Falcon.Core.Entities.CAD;
using Falcon.Core.ORD;
using System;

namespace Falcon.Core.ORD
{
    /// <summary>
    /// Takes information about the drawn ORD and write out the datafile used by CabinetVision
    /// to build the room.
    /// </summary>
    public class ORDFileWriter : Handles<ExportORDFile>
    {
        #region Handles<> implementation

        public void Handle(ExportORDFile args)
        {
            // Path and file name are joined into the full file path. An existing file is
            // overwritten, because the writer is opened with append set to false.
            string saveFolder = Path.Combine(args.Path, args.FileName);

            // Actually save the file now
            var encoding = Encoding.GetEncoding(1252);
            using (StreamWriter saveFileStream = new StreamWriter(saveFolder,false,encoding ))
            {
                // The order is fixed: ExportWalls must run before the windows, doors and fixtures
                // sections, or those rows would print wall numbers left from an earlier export or
                // the default.
                ExportHeader(args, saveFileStream);
                ExportWalls(args, saveFileStream);
                ExportWindows(args, saveFileStream);
                ExportDoors(args, saveFileStream);
                ExportFixtures(args, saveFileStream);
                saveFileStream.Close();
            }
        }

        /// <summary>
        /// Writes one row per fixture: wall number, distance from the left, distance from the
        /// floor, a fixed zero, fixture type, quoted comment, an empty field and a quoted N.
        /// </summary>
        private void ExportFixtures(ExportORDFile args, StreamWriter writer)
        {
            writer.WriteLine("");
            writer.WriteLine("[Fixtures]");
            var ordDetails = args.Page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            foreach (var wallGroup in ordDetails.WallGroups)
            {
                
                foreach (var ordWall in wallGroup.Walls)
                {
                    foreach (var ordFixture in ordWall.Fixtures)
                    {
                        // InvariantCulture keeps the period as the decimal mark, so a value such
                        // as 12.5 never gains a comma that would split the field.
                        writer.Write(ordWall.WallNumber.ToString(CultureInfo.InvariantCulture)); // Wall number
                        writer.Write(",");
                        writer.Write(ordFixture.DistanceFromLeft.ToString(CultureInfo.InvariantCulture)); // Distance from left wall
                        writer.Write(",");
                        writer.Write(ordFixture.DistanceFromFloor.ToString(CultureInfo.InvariantCulture)); // Distance from floor
                        writer.Write(",");
                        writer.Write(0.ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        // The enum is written as its underlying integer, not its name.
                        writer.Write(((int)ordFixture.FixtureType).ToString(CultureInfo.InvariantCulture)); // Fixture type
                        writer.Write(",");
                        writer.Write("\"{0}\"", ordFixture.Comment);// comment
                        writer.Write(",");
                        writer.Write("");
                        writer.Write(",");
                        writer.Write("\"{0}\"", "N");
                        writer.WriteLine();
                    }
                }
            }
        }

        /// <summary>
        /// Writes one row per door: length of the horizontal line, length of the left side, quoted
        /// comment, wall number, distance from the wall start, an empty field and a quoted N.
        /// </summary>
        private void ExportDoors(ExportORDFile args, StreamWriter writer)
        {
            writer.WriteLine("");
            writer.WriteLine("[Doors]");
            var ordDetails = args.Page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            foreach (var wallGroup in ordDetails.WallGroups)
            {
                foreach (var wall in wallGroup.Walls)
                {
                    foreach (var door in wall.Doors)
                    {
                        writer.Write(door.TopLine.Length().ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write(door.LeftLine.Length().ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write("\"{0}\"", door.Comment);
                        writer.Write(",");
                        writer.Write(wall.WallNumber.ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write(door.DistanceFromWallStart.ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write("");
                        writer.Write(",");
                        writer.Write("\"{0}\"", "N");
                        writer.WriteLine();
                    }
                }
            }
        }

        /// <summary>
        /// Window rows follow the door layout but use the bottom line for the first length, and add
        /// the distance from the floor after the distance from the wall start.
        /// </summary>
        private void ExportWindows(ExportORDFile args, StreamWriter writer)
        {
            writer.WriteLine("");
            writer.WriteLine("[Windows]");
            var ordDetails = args.Page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            foreach (var wallGroup in ordDetails.WallGroups)
            {
                foreach (var wall in wallGroup.Walls)
                {
                    foreach (var window in wall.Windows)
                    {
                        writer.Write(window.Bottomline.Length().ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write(window.LeftLine.Length().ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write("\"{0}\"", window.Comment);
                        writer.Write(",");
                        writer.Write(wall.WallNumber.ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write(window.DistanceFromWallStart.ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        // The window computes this distance from the ORDDetails passed in, which
                        // is fetched again for each section.
                        writer.Write(window.GetDistanceFromFloor(ordDetails).ToString(CultureInfo.InvariantCulture));
                        writer.Write(",");
                        writer.Write("");
                        writer.Write(",");
                        writer.Write("\"{0}\"", "N");
                        writer.WriteLine();
                    }
                }
            }
        }

        /// <summary>
        /// Holds the nearest multiple of 45 minus the first exported wall's angle. For an angle of
        /// 47, 47/45 = 1.04 rounds to 1, giving 45 and an adjustment of -2. Because the field is
        /// static, it keeps the last export's value.
        /// </summary>
        private static double _angleAdjust = 0;
        private static void ExportWalls(ExportORDFile args, StreamWriter writer)
        {
            writer.WriteLine("");
            writer.WriteLine("[Walls]");

            var ordDetails = args.Page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            // Wall numbers run on across all groups starting at 1. For groups of two walls and one
            // wall, the walls get 1, 2 and 3.
            int wallNumber = 0;
            foreach (var wallGroup in ordDetails.WallGroups)
            {
                // The previous-wall link resets for each group, so in the same example the walls
                // record 0, 1 and 0.
                int previousWallNumber = 0;
                foreach (var ordWall in wallGroup.Walls)
                {
                    if (wallNumber == 0)
                    {
                        // Math.Round rounds halves to even by default, so an angle of 67.5 gives
                        // 1.5, which rounds to 2, giving 90.
                        var nearestAngle = Math.Round(ordWall.GetAngle() / 45) * 45;
                        _angleAdjust = nearestAngle - ordWall.GetAngle();
                    }
                    wallNumber++;
                    ExportWall(writer, ordWall, wallNumber, previousWallNumber);
                    previousWallNumber = wallNumber;
                }
            }
        }

        /// <summary>
        /// Customer and Contact both take ContactName. Each job field is placed inside double
        /// quotes.
        /// </summary>
        private static void ExportHeader(ExportORDFile args, StreamWriter saveFileStream)
        {
            saveFileStream.WriteLine("[HEADER]");
            saveFileStream.WriteLine("Version=4");
            saveFileStream.WriteLine("Unit=0");
            saveFileStream.WriteLine("Customer=\"{0}\"", args.JobData.JobDetails.ContactName);
            saveFileStream.WriteLine("Contact=\"{0}\"", args.JobData.JobDetails.ContactName);
            saveFileStream.WriteLine("Address1=\"{0}\"", args.JobData.JobDetails.AddressLine1);
            saveFileStream.WriteLine("Address2=\"{0}\"", args.JobData.JobDetails.AddressLine2);
            saveFileStream.WriteLine("City=\"{0}\"", args.JobData.JobDetails.City);
            saveFileStream.WriteLine("State=\"{0}\"", args.JobData.JobDetails.State);
            saveFileStream.WriteLine("Zip=\"{0}\"", args.JobData.JobDetails.PostalCode);
            saveFileStream.WriteLine("Phone=\"{0}\"", args.JobData.JobDetails.PhoneNumber);

       }

        /// <summary>
        /// Besides writing the row, this stores wallNumber on the wall, which the window, door and
        /// fixture rows read later.
        /// </summary>
        private static void ExportWall(StreamWriter saveFileStream, ORDWall ordWall, int wallNumber, int previousWallNumber)
        {
            // The angle and the Y of the wall start are negated, which flips the Y axis between
            // the drawing and the file. X, length, height and thickness are written as they are.
            var angle = (ordWall.GetAngle() * -1);
            ordWall.WallNumber = wallNumber;
            saveFileStream.Write(ordWall.FloorLine.Point1.X.ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write((-1 * ordWall.FloorLine.Point1.Y).ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write(angle.ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write(ordWall.FloorLine.Length().ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write(ordWall.GetHeight().ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write(ordWall.GetThickness().ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write(wallNumber.ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write(1.ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            // 0 marks the first wall of a group; otherwise this is the number of the wall before
            // it in the same group.
            saveFileStream.Write("\"{0}\"", previousWallNumber.ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            // Three empty fields follow, and then a quoted -1 and a quoted N end the row.
            saveFileStream.Write(",");
            saveFileStream.Write(",");
            saveFileStream.Write(",");
            saveFileStream.Write("\"{0}\"", (-1).ToString(CultureInfo.InvariantCulture));
            saveFileStream.Write(",");
            saveFileStream.Write("\"{0}\"", "N");
            saveFileStream.WriteLine();
        }

        #endregion


    }
}
