// What the editor keeps of its inputs, tracks, transitions and audio fades until the timeline is built, written
// from VideoEditSlave's uses. Times are in milliseconds (the slave multiplies them by 10,000 for the editing
// services) except a track's start and stop, which are in 100 ns units as the timeline reports them. Where pieces
// set a value under one name and read it under another, the second name reads and writes the same value.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using DirectShowLib.DES;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// One input: a video, audio or image file, or a blank colour clip, and where it goes on the timeline.
    /// </summary>
    internal class VFStream
    {
        public string Filename { get; set; }

        public string FileName { get => Filename; set => Filename = value; }

        /// <summary>The video file whose audio this audio input replaces, if any.</summary>
        public string ConnectedVideoFile { get; set; }

        public VFVideoEditStreamType StreamType { get; set; }

        /// <summary>Start and end in the file (ms); -1 for both: the whole file.</summary>
        public long FileBeginTime { get; set; } = -1;

        public long FileEndTime { get; set; } = -1;

        /// <summary>Where the input starts on the timeline (ms); -1: after the previous input.</summary>
        public long TimelineInsertTime { get; set; } = -1;

        public double Rate { get; set; } = 1;

        public VFVideoEditStretchMode Stretch { get; set; }

        public VFVideoEditStretchMode StretchMode { get => Stretch; set => Stretch = value; }

        /// <summary>The audio stream of the file to take; -1: the file's default.</summary>
        public int StreamNumber { get; set; } = -1;

        public int AudioStreamNumber { get => StreamNumber; set => StreamNumber = value; }

        /// <summary>The output audio stream the input goes to.</summary>
        public int TargetAudioStream { get; set; }

        /// <summary>Size and colour of a blank clip.</summary>
        public int Width { get; set; }

        public int Height { get; set; }

        public Color Color { get; set; }

        public void SetBlankColor(Color color)
        {
            Color = color;
        }
    }

    /// <summary>
    /// A still image placed on a track, with its decoded frame once loaded.
    /// </summary>
    internal class VFImageInTrack
    {
        public VFImageInTrack(string filename, long startTime, long stopTime)
        {
            Filename = filename;
            StartTime = startTime;
            StopTime = stopTime;
        }

        public string Filename { get; }

        public long StartTime { get; }

        public long StopTime { get; }

        /// <summary>The image as an RGB24 frame (bottom-up rows, as the video frames come), once loaded.</summary>
        public IntPtr Buffer { get; private set; }

        public IntPtr vfi => Buffer;

        public bool Loaded => Buffer != IntPtr.Zero;

        /// <summary>
        /// Decodes the image at the frame size; an image that can't be read stays not loaded.
        /// </summary>
        public void Load(int width, int height)
        {
            try
            {
                using (var source = new Bitmap(Filename))
                using (var frame = new Bitmap(source, width, height))
                {
                    var data = frame.LockBits(new Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
                    var row = new byte[width * 3];
                    var buffer = Marshal.AllocHGlobal(row.Length * height);
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(data.Scan0 + (y * data.Stride), row, 0, row.Length);
                        Marshal.Copy(row, 0, buffer + ((height - 1 - y) * row.Length), row.Length);
                    }

                    frame.UnlockBits(data);
                    Buffer = buffer;
                }
            }
            catch (Exception)
            {
                Buffer = IntPtr.Zero;
            }
        }
    }

    /// <summary>
    /// A track the slave put on the timeline: its timeline object, its span (100 ns units) and the images on it.
    /// </summary>
    internal class VFDESTrack
    {
        public VFDESTrack(VFVideoEditStreamType streamType)
        {
            StreamType = streamType;
        }

        /// <summary>A field: the timeline creates the track object into it (CreateEmptyNode's out parameter).</summary>
        public IAMTimelineObj Track;

        public VFVideoEditStreamType StreamType { get; set; }

        public long StartTime { get; set; }

        public long StopTime { get; set; }

        public List<VFImageInTrack> Images { get; } = new List<VFImageInTrack>();

        public void Clear()
        {
            Images.Clear();
        }
    }

    /// <summary>
    /// A transition between inputs: its wipe or effect id, span (ms) and the wipe, fade and picture-in-picture settings.
    /// </summary>
    internal class VFTransition
    {
        public int ID { get; set; }

        public long StartTime { get; set; }

        public long StopTime { get; set; }

        public long Start { get => StartTime; set => StartTime = value; }

        public long Stop { get => StopTime; set => StopTime = value; }

        /// <summary>Swaps the transition's inputs.</summary>
        public bool Reverse { get; set; }

        public Color BorderColor { get; set; } = Color.Black;

        public int BorderSoftness { get; set; }

        public int BorderWidth { get; set; }

        public int OffsetX { get; set; }

        public int OffsetY { get; set; }

        public int ReplicateX { get; set; }

        public int ReplicateY { get; set; }

        public double ScaleX { get; set; } = 1;

        public double ScaleY { get; set; } = 1;

        public Color FadeColor { get; set; } = Color.Black;

        /// <summary>Fade levels in percent; -1: a full fade.</summary>
        public int FadeInPerc { get; set; } = -1;

        public int FadeOutPerc { get; set; } = -1;

        public int PIPOffsetX { get; set; }

        public int PIPOffsetY { get; set; }

        public int PIPWidth { get; set; }

        public int PIPHeight { get; set; }

        /// <summary>The part of the source shown in the picture; -1: all of it.</summary>
        public int PIPSrcOffsetX { get; set; } = -1;

        public int PIPSrcOffsetY { get; set; } = -1;

        public int PIPSrcLeft { get => PIPSrcOffsetX; set => PIPSrcOffsetX = value; }

        public int PIPSrcTop { get => PIPSrcOffsetY; set => PIPSrcOffsetY = value; }

        public int PIPSrcWidth { get; set; } = -1;

        public int PIPSrcHeight { get; set; } = -1;
    }

    /// <summary>
    /// A volume ramp on one audio stream: span (ms) and start and stop levels in percent.
    /// </summary>
    internal class VFAudioFade
    {
        public int StreamIndex { get; set; }

        public int TrackNum { get => StreamIndex; set => StreamIndex = value; }

        public int Track { get => StreamIndex; set => StreamIndex = value; }

        public long StartTime { get; set; }

        public long StopTime { get; set; }

        public double StartValue { get; set; }

        public double StopValue { get; set; }

        public double StartVolume { get => StartValue; set => StartValue = value; }

        public double StopVolume { get => StopValue; set => StopValue = value; }
    }
}
