// The editor's timeline helpers, written from VideoEditCore's uses: a timeline over the editing services'
// IAMTimeline at a frame rate, and the transition definitions (DirectX transform id and parameters) that
// VideoEditCore builds for wipes.
using System;
using System.Collections.Generic;
using System.Drawing;
using DirectShowLib.DES;

namespace VisioForge.Controls.VideoEdit.Timeline.Timeline
{
    /// <summary>
    /// A timeline at a frame rate: the editing services' timeline object it holds and its length.
    /// </summary>
    public class DefaultTimeline
    {
        public DefaultTimeline(double fps)
        {
            Fps = fps;
            Timeline = (IAMTimeline)new AMTimeline();
            Timeline.SetDefaultFPS(fps);
        }

        /// <summary>The editing services' timeline.</summary>
        public IAMTimeline Timeline { get; }

        /// <summary>Frames per second.</summary>
        public double Fps { get; }

        /// <summary>The timeline's length in milliseconds.</summary>
        public double Duration
        {
            get
            {
                Timeline.GetDuration(out long duration);
                return duration / 10000.0;
            }
        }
    }

    /// <summary>
    /// The DirectX transforms of the editing services that the editor uses as transitions, by class id.
    /// </summary>
    public static class StandardTransitions
    {
        /// <summary>The SMPTE wipe transform (DxtJpeg).</summary>
        public static readonly Guid SmtpWipeTransition = new Guid("dE75D012-7A65-11D2-8CEA-00A0C9441E20");

        /// <summary>The fade transform (DXTFade).</summary>
        public static readonly Guid FadeTransition = new Guid("16B280C5-EE70-11D1-9066-00C04FD9189D");
    }

    /// <summary>
    /// A property of a transform: its name and value, or the editing services' parameter with values over time.
    /// </summary>
    public class Parameter
    {
        public Parameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public Parameter(DexterParam param, DexterValue[] values)
        {
            Name = param.Name;
            DexterParam = param;
            Values = values;
        }

        public string Name { get; }

        public object Value { get; }

        public DexterParam DexterParam { get; }

        public DexterValue[] Values { get; }
    }

    /// <summary>
    /// A transition to put on a track: the transform's class id and its parameters.
    /// </summary>
    public class TransitionDefinition
    {
        public TransitionDefinition(Guid transitionId)
        {
            TransitionId = transitionId;
        }

        public Guid TransitionId { get; }

        public List<Parameter> Parameters { get; } = new List<Parameter>();
    }

    /// <summary>
    /// A transition between two clips from its start to its stop: a wipe (its SMPTE wipe code, border, offset,
    /// replication and scale), or with code 900 a fade through a colour from one percentage to another (-1: the
    /// default); reversed, it runs from the second clip to the first.
    /// </summary>
    public class Transition
    {
        public TimeSpan StartTime { get; set; }

        public TimeSpan StopTime { get; set; }

        public bool Reverse { get; set; }

        public Color FadeColor { get; set; } = Color.Black;

        public int FadeInPerc { get; set; } = -1;

        public int FadeOutPerc { get; set; } = -1;

        /// <summary>The SMPTE wipe code (1 to 131 and more).</summary>
        public int WipeCode { get; set; }

        public int BorderSoftness { get; set; }

        public int BorderWidth { get; set; }

        public Color BorderColor { get; set; } = Color.Black;

        public int OffsetX { get; set; }

        public int OffsetY { get; set; }

        public int ReplicateX { get; set; }

        public int ReplicateY { get; set; }

        public double ScaleX { get; set; } = 1;

        public double ScaleY { get; set; } = 1;

        public int GetWipeCode() => WipeCode;

        /// <summary>The wipe transform's mask is the SMPTE wipe code.</summary>
        public int GetMaskNumber() => WipeCode;
    }
}
