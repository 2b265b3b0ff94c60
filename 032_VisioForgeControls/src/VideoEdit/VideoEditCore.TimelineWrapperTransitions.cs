/*
 * Builds DirectShow Editing Services timeline objects for the editor's fade, picture-in-picture
 * and chroma key transitions. MadeFadeTransition adds a solid colour track to the group, then puts
 * an alpha-setter effect and a key transition over the same time span on the caller's track.
 * AddPIPTransition works out a destination rectangle for the top and bottom tracks according to
 * the PIP mode. It builds each compositor transition through MadePIPTransition, which turns only
 * the positive geometry fields into parameters. MadeChromaKeyTransition returns a key transition
 * whose parameters are all fixed constants.
 */
using System;
using System.Drawing;

using VisioForge.Controls.VideoEdit.Timeline.Timeline;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// Video editor.
    /// </summary>
    /// <seealso cref="VisioForge.Controls.VideoEdit.IVideoEditCore" />
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        /// <summary>
        /// Maded the fade transition.
        /// </summary>
        /// <param name="transition">Transition settings.</param>
        /// <param name="track">Track instance.</param>
        /// <param name="group">Group instance.</param>
        /// <param name="fadeOut">Is is fade out movement?.</param>
        private void MadeFadeTransition(VideoEditTransitions.TransitionItem transition, ITrack track, IGroup group, bool fadeOut)
        {
            // Creates a separate track in the same group and places a clip of transition.Color on
            // it, starting at StartTime and lasting StopTime minus StartTime seconds. For example,
            // a span from 2 s to 5 s gives a 3 second colour clip.
            var fadeTrack = group.AddTrack("Fade", 0, false);
            fadeTrack.AddColor(InsertPosition.AfterClip, transition.StartTime.TotalSeconds, (transition.StopTime - transition.StartTime).TotalSeconds, transition.Color);

            var effect = new EffectDefinition(StandardEffects.AlphaSetterEffect);

            // The Alpha parameter gets two keyframes: a Jump value at relative time 0 and an
            // Interpolate value at the end of the span, which ramps between them. Alpha values lie
            // in 0..255.
            DexterParam tp = default(DexterParam);
            DexterValue[] tVals = new DexterValue[2];
            tp.Name = "Alpha";
            tp.dispID = 0;
            tp.nValues = 2;

            // A value of -1 in either FadeFrom or FadeTo selects the full 0 to 255 ramp, with its
            // direction chosen by fadeOut. Any other pair is treated as percentages.
            if (transition.FadeFrom == -1 || transition.FadeTo == -1)
            {
                if (fadeOut)
                {
                    tVals[0].v = 0;
                    tVals[0].rt = 0;
                    tVals[0].dwInterp = Dexterf.Jump;

                    tVals[1].v = 255;
                    // Keyframe times are DirectShow reference times in 100-nanosecond units, so
                    // milliseconds are multiplied by 10000. For example, a 3 second span is 3000 ×
                    // 10000 = 30,000,000.
                    tVals[1].rt = (long)((transition.StopTime - transition.StartTime).TotalMilliseconds * 10000.0);
                    tVals[1].dwInterp = Dexterf.Interpolate;
                }
                else
                {
                    // Fade in runs the opposite way to fade out: it jumps to 255 at the start and
                    // interpolates down to 0 by the end of the span.
                    tVals[0].v = 255;
                    tVals[0].rt = 0;
                    tVals[0].dwInterp = Dexterf.Jump;

                    tVals[1].v = 0;
                    tVals[1].rt = (long)((transition.StopTime - transition.StartTime).TotalMilliseconds * 10000.0);
                    tVals[1].dwInterp = Dexterf.Interpolate;
                }
            }
            else
            {
                // Both percentages are clamped to 0..100 before scaling. The clamped values are
                // written back into the caller's transition item, so the item keeps them after
                // this call.
                if (transition.FadeFrom < 0)
                {
                    transition.FadeFrom = 0;
                }

                if (transition.FadeFrom > 100)
                {
                    transition.FadeFrom = 100;
                }

                if (transition.FadeTo < 0)
                {
                    transition.FadeTo = 0;
                }

                if (transition.FadeTo > 100)
                {
                    transition.FadeTo = 100;
                }

                // Scales a percentage to the 0..255 alpha range, so 0 maps to 0 and 100 maps to
                // 255.
                tVals[0].v = transition.FadeFrom * 255 / 100;
                tVals[0].rt = 0;
                tVals[0].dwInterp = Dexterf.Jump;

                tVals[1].v = transition.FadeTo * 255 / 100;
                tVals[1].rt = (long)((transition.StopTime - transition.StartTime).TotalMilliseconds * 10000.0);
                tVals[1].dwInterp = Dexterf.Interpolate;
            }

            var tparam = new Parameter(tp, tVals);
            effect.Parameters.Add(tparam);

            // The effect goes on the caller's track, not on the new colour track, and covers
            // exactly the same start and duration as the colour clip.
            track.AddEffect("Blend", -1, transition.StartTime.TotalSeconds, (transition.StopTime - transition.StartTime).TotalSeconds, effect, false);

            // A key transition follows, with a single KeyType keyframe of 3 set by Jump at time 0,
            // so the value stays constant for the whole span.
            VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition fadeT = new VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition(VisioForge.Controls.VideoEdit.Timeline.Timeline.StandardTransitions.KeyTransition);

            DexterParam dp = default(DexterParam);
            DexterValue[] dVals = new DexterValue[1];
            dp.Name = "KeyType";
            dp.dispID = 0;
            dp.nValues = 1;

            dVals[0].v = 3;
            dVals[0].rt = 0;
            dVals[0].dwInterp = Dexterf.Jump;

            var param = new Parameter(dp, dVals);

            fadeT.Parameters.Add(param);

            // It uses the same start and duration as the effect above, so the effect, the
            // transition and the colour clip all line up in time.
            track.AddTransition("Blend", transition.StartTime.TotalSeconds, (transition.StopTime - transition.StartTime).TotalSeconds, fadeT, false);
        }

        /// <summary>
        /// Add the picture-in-picture transition.
        /// </summary>
        /// <param name="transition">Transition instance.</param>
        /// <param name="trackTop">Track which are placed on top later.</param>
        /// <param name="trackBottom">Bottom track.</param>
        /// <param name="group">Group</param>
        /// <param name="offset">Offset.</param>
        /// <param name="duration">Duration.</param>
        private static void AddPIPTransition(VideoEditTransitions.TransitionItem transition, ITrack trackTop, ITrack trackBottom, IGroup group, double offset, double duration)
        {
            // Each layout mode builds two compositor transitions, one on the top track and one on
            // the bottom track, both with the caller's offset and duration and with SwapInputs
            // taken from the transition item.
            switch (transition.PIPMode)
            {
                // Custom mode works on copies, so the caller's item is not modified. The top copy
                // keeps the caller's destination rectangle and takes the whole group frame as its
                // source.
                case VFVEPIPMode.Custom:
                    {
                        var trans1 = new VideoEditTransitions.TransitionItem();
                        transition.CopyTo(trans1);
                        trans1.SrcOffsetX = 0;
                        trans1.SrcOffsetY = 0;
                        trans1.SrcHeight = group.Height;
                        trans1.SrcWidth = group.Width;

                        VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition t1 = MadePIPTransition(trans1);

                        trackTop.AddTransition(offset, duration, t1, trans1.SwapInputs);

                        var trans2 = new VideoEditTransitions.TransitionItem();
                        transition.CopyTo(trans2);
                        // The bottom copy keeps the caller's offsets, but its width and height
                        // come from the caller's SrcWidth and SrcHeight. Its source is then reset
                        // to the whole group frame.
                        trans2.OffsetX = transition.OffsetX;
                        trans2.OffsetY = transition.OffsetY;
                        trans2.Height = transition.SrcHeight;
                        trans2.Width = transition.SrcWidth;
                        trans2.SrcOffsetX = 0;
                        trans2.SrcOffsetY = 0;
                        trans2.SrcHeight = group.Height;
                        trans2.SrcWidth = group.Width;

                        var t2 = MadePIPTransition(trans2);
                        trackBottom.AddTransition(offset, duration, t2, trans2.SwapInputs);
                        break;
                    }

                // Horizontal mode places the two tracks side by side, each in half of the group
                // width. It reads the size of the first clip on each track, so each track needs at
                // least one clip before this runs.
                case VFVEPIPMode.Horizontal:
                    {
                        int topWidth = trackTop.Clips[0].Width;
                        int topHeight = trackTop.Clips[0].Height;

                        if (transition.KeepAspectRatio)
                        {
                            // With KeepAspectRatio set, the clip is fitted into the left half cell
                            // (group.Width / 2 by group.Height) using the rectangle from
                            // CalculateLetterboxRect. Otherwise it is stretched to fill the whole
                            // half.
                            DsRect topRect = DSVideoRendererBase.CalculateLetterboxRect(group.Width / 2, group.Height, topWidth, topHeight);
                            // Unlike Custom mode, these branches overwrite the caller's transition
                            // item. The top transition must therefore be built and added before
                            // the fields are reused for the bottom one, and the item keeps the
                            // bottom half's values afterwards.
                            transition.OffsetX = topRect.Left;
                            transition.OffsetY = topRect.Top;
                            transition.Height = topRect.Bottom - topRect.Top;
                            transition.Width = topRect.Right - topRect.Left;
                        }
                        else
                        {
                            transition.OffsetX = 0;
                            transition.OffsetY = 0;
                            transition.Height = group.Height;
                            transition.Width = group.Width / 2;
                        }

                        transition.SrcOffsetX = 0;
                        transition.SrcOffsetY = 0;
                        transition.SrcHeight = group.Height;
                        transition.SrcWidth = group.Width;

                        var topTransition = MadePIPTransition(transition);
                        trackTop.AddTransition(offset, duration, topTransition, transition.SwapInputs);

                        int bottomWidth = trackBottom.Clips[0].Width;
                        int bottomHeight = trackBottom.Clips[0].Height;

                        if (transition.KeepAspectRatio)
                        {
                            DsRect bottomRect = DSVideoRendererBase.CalculateLetterboxRect(group.Width / 2, group.Height, bottomWidth, bottomHeight);
                            // Moves the bottom track's rectangle into the right half. For example,
                            // with a group 1920 pixels wide it starts at x = 960 plus the
                            // letterbox left margin.
                            transition.OffsetX = group.Width / 2 + bottomRect.Left;
                            transition.OffsetY = bottomRect.Top;
                            transition.Height = bottomRect.Bottom - bottomRect.Top;
                            transition.Width = bottomRect.Right - bottomRect.Left;
                        }
                        else
                        {
                            transition.OffsetX = group.Width / 2;
                            transition.OffsetY = 0;
                            transition.Height = group.Height;
                            transition.Width = group.Width / 2;
                        }

                        transition.SrcOffsetX = 0;
                        transition.SrcOffsetY = 0;
                        transition.SrcHeight = group.Height;
                        transition.SrcWidth = group.Width;

                        var bottomTransition = MadePIPTransition(transition);
                        trackBottom.AddTransition(offset, duration, bottomTransition, transition.SwapInputs);
                        break;
                    }

                // Vertical mode stacks the tracks instead, each taking the full group width and
                // half of the group height. As in Horizontal mode, it reads the first clip of each
                // track.
                case VFVEPIPMode.Vertical:
                    {
                        int topWidth = trackTop.Clips[0].Width;
                        int topHeight = trackTop.Clips[0].Height;

                        if (transition.KeepAspectRatio)
                        {
                            DsRect topRect = DSVideoRendererBase.CalculateLetterboxRect(group.Width, group.Height / 2, topWidth, topHeight);
                            transition.OffsetX = topRect.Left;
                            transition.OffsetY = topRect.Top;
                            transition.Height = topRect.Bottom - topRect.Top;
                            transition.Width = topRect.Right - topRect.Left;
                        }
                        else
                        {
                            transition.OffsetX = 0;
                            transition.OffsetY = 0;
                            transition.Height = group.Height / 2;
                            transition.Width = group.Width;
                        }

                        transition.SrcOffsetX = 0;
                        transition.SrcOffsetY = 0;
                        transition.SrcHeight = group.Height;
                        transition.SrcWidth = group.Width;

                        var topTransition = MadePIPTransition(transition);
                        trackTop.AddTransition(offset, duration, topTransition, transition.SwapInputs);

                        int bottomWidth = trackBottom.Clips[0].Width;
                        int bottomHeight = trackBottom.Clips[0].Height;

                        if (transition.KeepAspectRatio)
                        {
                            DsRect bottomRect = DSVideoRendererBase.CalculateLetterboxRect(group.Width, group.Height / 2, bottomWidth, bottomHeight);
                            transition.OffsetX = bottomRect.Left;
                            // Moves the bottom track's rectangle into the lower half. For example,
                            // with a group 1080 pixels high it starts at y = 540 plus the
                            // letterbox top margin.
                            transition.OffsetY = group.Height / 2 + bottomRect.Top;
                            transition.Height = bottomRect.Bottom - bottomRect.Top;
                            transition.Width = bottomRect.Right - bottomRect.Left;
                        }
                        else
                        {
                            transition.OffsetX = 0;
                            transition.OffsetY = group.Height / 2;
                            transition.Height = group.Height / 2;
                            transition.Width = group.Width;
                        }

                        transition.SrcOffsetX = 0;
                        transition.SrcOffsetY = 0;
                        transition.SrcHeight = group.Height;
                        transition.SrcWidth = group.Width;

                        var bottomTransition = MadePIPTransition(transition);
                        trackBottom.AddTransition(offset, duration, bottomTransition, transition.SwapInputs);
                        break;
                    }

                // ChromaKey mode adds no transition here. Any mode not listed throws
                // ArgumentOutOfRangeException.
                case VFVEPIPMode.ChromaKey:
                    break;
                default:
                    throw new ArgumentOutOfRangeException("PIPMode", transition.PIPMode, null);
            }
        }

        /// <summary>
        /// Maded the PIP transition.
        /// </summary>
        /// <param name="transition">Transition.</param>
        /// <returns>Made transition definition.</returns>
        private static VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition MadePIPTransition(VideoEditTransitions.TransitionItem transition)
        {
            // Each geometry field becomes a named parameter only when it is greater than zero, so
            // zero or negative fields are never emitted. Because of this, a left or top placement
            // with offset 0 produces no OffsetX or OffsetY parameter at all.
            var param = new VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition(VisioForge.Controls.VideoEdit.Timeline.Timeline.StandardTransitions.CompositorTransition);

            if (transition.Width > 0)
            {
                param.Parameters.Add(new Parameter("Width", transition.Width));
            }

            if (transition.Height > 0)
            {
                param.Parameters.Add(new Parameter("Height", transition.Height));
            }

            if (transition.OffsetX > 0)
            {
                param.Parameters.Add(new Parameter("OffsetX", transition.OffsetX));
            }

            if (transition.OffsetY > 0)
            {
                param.Parameters.Add(new Parameter("OffsetY", transition.OffsetY));
            }

            if (transition.SrcWidth > 0)
            {
                param.Parameters.Add(new Parameter("SrcWidth", transition.SrcWidth));
            }

            if (transition.SrcHeight > 0)
            {
                param.Parameters.Add(new Parameter("SrcHeight", transition.SrcHeight));
            }

            if (transition.SrcOffsetX > 0)
            {
                param.Parameters.Add(new Parameter("SrcOffsetX", transition.SrcOffsetX));
            }

            if (transition.SrcOffsetY > 0)
            {
                param.Parameters.Add(new Parameter("SrcOffsetY", transition.SrcOffsetY));
            }

            return param;
        }

        /// <summary>
        /// Maded the chroma key transition.
        /// </summary>
        /// <param name="transition">Transition instance.</param>
        /// <param name="track">Track</param>
        /// <param name="group">Group</param>
        /// <param name="fadeOut">Fade out effect.</param>
        /// <returns>Trasition definition.</returns>
        private static VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition MadeChromaKeyTransition(VideoEditTransitions.TransitionItem transition, ITrack track, IGroup group, bool fadeOut)
        {
            #region Make chroma keys transition

            // Builds a key transition with KeyType 0, RGB 0xFF00 and Similarity 95. None of the
            // transition item's fields are read, so every chroma key built here has the same
            // settings.
            VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition transChroma = new VisioForge.Controls.VideoEdit.Timeline.Timeline.TransitionDefinition(VisioForge.Controls.VideoEdit.Timeline.Timeline.StandardTransitions.KeyTransition);

            transChroma.Parameters.Add(new Parameter("KeyType", 0x00));
            transChroma.Parameters.Add(new Parameter("RGB", 0xFF00));
            transChroma.Parameters.Add(new Parameter("Similarity", (int)95));
            #endregion

            // The caller receives the definition and is responsible for placing it on a track.
            return transChroma;
        }
    }
}
