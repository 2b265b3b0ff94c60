/*
 * Writes the current page's ORD walls as an XML wall-transfer file. a2020FileWriter handles the
 * Export2020File event, maps each ORDWall and its doors and windows into the serializable
 * WallTransfer, a2020Wall, a2020Opening and a2020Point classes, then serializes the result with
 * XmlSerializer. Units default to imperial, and values are converted from double to decimal as
 * they are copied.
 */
namespace Falcon.Core.ORD {
    using System.Collections.Generic;
    using Castle.Components.DictionaryAdapter;
    using Core.Entities;
    using Engine;

    /// <summary>
    /// Used For 2020
    /// </summary>
    [System.Xml.Serialization.XmlRoot]
    public class WallTransfer {
        /// <summary>
        /// The defaults give a ready-to-serialize document: imperial units, an empty project
        /// element and an empty wall list.
        /// </summary>
        public WallTransfer() {
            this.UnitSystem = a2020UnitSystem.Imperial;
            this.Project = new a2020Project();
            this.Walls = new EditableList<a2020Wall>();
        }

        /// <summary>
        /// Serialized as an attribute of the root element rather than as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public a2020UnitSystem UnitSystem { get; set; }
        public a2020Project Project { get; set; }
        /// <summary>
        /// Each wall is written as a Wall element inside the Walls list.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Wall")]
        public List<a2020Wall> Walls { get; set; }
    }

    public class a2020Wall {
        public a2020Wall() {
            this.Openings = new List<a2020Opening>();
        }

        public a2020Point StartPoint { get; set; }
        public a2020Point EndPoint { get; set; }
        public decimal Height { get; set; }
        public decimal Thickness { get; set; }

        /// <summary>
        /// Each opening is written as an Opening element.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItem(ElementName = "Opening")]
        public List<a2020Opening> Openings { get; set; }
    }

    public class a2020Opening {
        public a2020Point Location { get; set; }
        public bool Mirrored { get; set; }
        public bool Flipped { get; set; }
        public a2020OpeningModel Model3D { get; set; }
        public decimal Height { get; set; }
        public decimal Width { get; set; }
        public decimal Depth { get; set; }
    }

    public class a2020Point {
        public decimal X { get; set; }
        public decimal Y { get; set; }
        public decimal Z { get; set; }
    }

    public class a2020Project {
    }

    public class a2020FileWriter : Handles<Export2020File> {
        /// <summary>
        /// Used both as every wall's Thickness and as every opening's Depth.
        /// </summary>
        private const decimal a2020OpeningDepth = 4m;

        /// <summary>
        /// FileMode.Create replaces an existing file of the same name, and the using block closes
        /// the stream even if serialization throws.
        /// </summary>
        public void Handle(Export2020File args) {
            var filename = System.IO.Path.Combine(args.Path, args.FileName);
            var wallTransfer = new WallTransfer();

            this.AddWalls(wallTransfer, args);

            var serializer = new System.Xml.Serialization.XmlSerializer(typeof(WallTransfer));
            using (var fs = new System.IO.FileStream(filename, System.IO.FileMode.Create)) {
                serializer.Serialize(fs, wallTransfer);
            }
        }

        /// <summary>
        /// Flattens the wall groups: every wall of every group becomes one a2020Wall, in group
        /// order and then wall order.
        /// </summary>
        private void AddWalls(WallTransfer wallTransfer, Export2020File args) {
            var ordDetails = args.Page.GetAdditionalJobDetails<ORDDetails>(ORDDetails.DETAILS_KEY);
            foreach (var wallGroup in ordDetails.WallGroups) {
                foreach (var wall in wallGroup.Walls) {
                    this.ExportWall(wallTransfer, wall, ordDetails);
                }
            }
        }

        /// <summary>
        /// Start and end come from the floor line, so the wall's base defines its position. Doors
        /// are added before windows, so Openings lists all doors first; only doors and windows
        /// become openings.
        /// </summary>
        private void ExportWall(WallTransfer wallTransfer, ORDWall ordWall, ORDDetails ordDetails) {
            // The decimal casts throw OverflowException for NaN, infinity or values beyond
            // decimal's range.
            var a2020Wall = new a2020Wall {
                StartPoint = ordWall.FloorLine.Point1.Create2020Point(),
                EndPoint = ordWall.FloorLine.Point2.Create2020Point(),
                Height = (decimal)ordWall.GetHeight(),
                Thickness = a2020OpeningDepth
            };
            wallTransfer.Walls.Add(a2020Wall);

            foreach (var door in ordWall.Doors) {
                this.ExportDoor(a2020Wall, door);
            }

            foreach (var window in ordWall.Windows) {
                this.ExportWindow(a2020Wall, window, ordDetails);
            }
        }

        private void ExportWindow(a2020Wall a2020Wall, ORDWindow ordWindow, ORDDetails ordDetails) {
            // X is the distance along the wall from its start, Y stays zero, and Z is the window's
            // distance from the floor; the left line's length gives the height and the top line's
            // length the width.
            var a2020Window = new a2020Opening {
                Location = new a2020Point {
                    X = (decimal)ordWindow.DistanceFromWallStart, 
                    Y = decimal.Zero,
                    Z = (decimal)ordWindow.GetDistanceFromFloor(ordDetails)
                },
                Height = (decimal)ordWindow.LeftLine.Length(),
                Width = (decimal)ordWindow.TopLine.Length(),
                Depth = a2020OpeningDepth,
                Model3D = a2020OpeningModel.Window
            };
            a2020Wall.Openings.Add(a2020Window);
        }

        private void ExportDoor(a2020Wall a2020Wall, ORDDoor ordDoor) {
            // Doors sit on the floor, so Z is zero; size comes from the left and top lines, as for
            // windows.
            var a2020Door = new a2020Opening {
                Location = new a2020Point {
                    X = (decimal)ordDoor.DistanceFromWallStart, 
                    Y = decimal.Zero,
                    Z = decimal.Zero
                },
                Height = (decimal)ordDoor.LeftLine.Length(),
                Width = (decimal)ordDoor.TopLine.Length(),
                Depth = a2020OpeningDepth,
                Model3D = a2020OpeningModel.Door
            };
            a2020Wall.Openings.Add(a2020Door);
        }
    }

    /// <summary>
    ///     http://www.cabinetfiles.com/download/2020_Wall_Import_and_Export_Design_specifications_V15_01.pdf
    /// </summary>
    public static class a2020Extensions {
        /// <summary>
        /// Copies each coordinate with a double-to-decimal cast, which throws OverflowException for
        /// NaN or out-of-range values.
        /// </summary>
        public static a2020Point Create2020Point(this Core.Entities.CAD.CADPoint point) {
            return new a2020Point {
                X = (decimal)point.X, 
                Y = (decimal)point.Y, 
                Z = (decimal)point.Z
            };
        }
    }
}
