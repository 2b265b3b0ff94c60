using System;
using System.Linq;
using Falcon.Core.Interfaces;
using NLog;
using NLog.Targets;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace Falcon.Core.Presenters {
    public class DiagnosticFiles : IDiagnosticFiles {
        public string LogFileLocation {
            get { return GetFileFromTarget("logger"); }
        }

        public string SerialCommunicationFileLocation {
            get { return GetFileFromTarget("serialPort"); }
        }

        /// <summary>
        /// Captures all screens into one JPEG in the temp folder, overwriting the previous capture.
        /// </summary>
        public string GetScreenShotImage() {
            string filePathToSave = Path.Combine(Path.GetTempPath(), "screenShot.jpg");
            Rectangle rect = Screen.GetBounds(Point.Empty);
            Rectangle boundingBox = Rectangle.Empty;
            //this scales the image up so the user can read the details more easily after attaching to the email.
            foreach(var screen in Screen.AllScreens) {
                boundingBox = Rectangle.Union(boundingBox, screen.Bounds);
            }
            // The box is reset to origin 0,0 and doubled in size; for two 1920x1080 screens side
            // by side that gives 7680x2160, but pixels are copied at their original size, so only
            // the top-left quarter holds screen content (the screens' own area is copied: X11
            // refuses a region past the screen).
            var screens = boundingBox.Size;
            boundingBox = new Rectangle(0, 0, boundingBox.Width * 2, boundingBox.Height * 2);

            using(var image = new Bitmap(boundingBox.Width, boundingBox.Height, PixelFormat.Format32bppArgb)) {
                using(var graphics = Graphics.FromImage(image)) {
                    graphics.CopyFromScreen(boundingBox.Location.X, boundingBox.Location.Y, 0, 0, screens, CopyPixelOperation.SourceCopy);
                }
                image.Save(filePathToSave, ImageFormat.Jpeg);
            }

            return filePathToSave;
        }

        private string GetFileFromTarget(string target) {
            //this required because of NLog's variables and backwards comaptiblity.
            FileTarget localFileTarget = (FileTarget)NLog.LogManager.Configuration.FindTargetByName(target);
            // The file name can contain layout variables such as the date, so it is rendered with
            // the current time to get today's path.
            LogEventInfo logEventInfo = new LogEventInfo() { TimeStamp = DateTime.Now };
            return localFileTarget.FileName.Render(logEventInfo);
        }
    }
}
