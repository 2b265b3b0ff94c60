/*
 * Grabs one video frame from a file at a given time as a 24-bit RGB Bitmap. It probes the file for
 * its primary video stream's size, builds an FFmpeg input that seeks to the timestamp and reads
 * 500 ms, and sends decoded frames to a preview sink whose callback keeps the first frame. The
 * sink is disposed after processing, even when it throws.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Threading.Tasks;
using VisioForge.Shared.MFP;

namespace VisioForge.MediaFramework.FFMPEGCore
{
    public static class FFMPEGSnapshot
    {
        public static async Task<Bitmap> GetAsync(string filename, TimeSpan timestamp)
        {
            Bitmap result = null;

            var ff = FFMpegArguments.FromFileInput(filename, true, options => options
                            .Seek(timestamp)
                            .WithDuration(TimeSpan.FromMilliseconds(500)));

            var analysisResult = await FFProbe.AnalyseAsync(filename);

            FFMpegPreview ffp;

            // Without a primary video stream there is no frame size for the preview, so null is
            // returned before FFmpeg runs.
            if (analysisResult != null && analysisResult.VideoStreams.Count > 0 && analysisResult.PrimaryVideoStream != null)
            {
                ffp = new FFMpegPreview(analysisResult.PrimaryVideoStream.Width, analysisResult.PrimaryVideoStream.Height, 1);
            }
            else
            {
                return null;
            }

            ffp.Start();

            ffp.OnBuffer += (sender, args) =>
            {
                // Later frames in the window are ignored.
                if (result == null)
                {
                    result = new Bitmap(args.Frame.Width, args.Frame.Height, PixelFormat.Format24bppRgb);
                    ImageHelper.IntPtrToBitmap(args.Frame.Data, args.Frame.Width, args.Frame.Height, PixelFormat.Format24bppRgb, ref result);
                }
            };

            ff = ff.SetPreview(ffp);

            var processor = new FFMpegArgumentProcessor(ff);
            try
            {
                await processor.ProcessAsynchronously();
            }
            finally
            {
                ffp.Dispose();
            }

            // Null if the callback never fired.
            return result;
        }
    }
}
