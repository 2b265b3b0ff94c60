/*
 * Builds DirectShow Editing Services timeline objects for the configured transitions and attaches
 * each one to the video track whose time span contains it. AddTransitions walks the transitions
 * list, stores the item being processed in the currentTransition field, and then calls one builder
 * chosen by the transition ID. Every builder reads its timing and parameters from
 * currentTransition, so that field must be set before any builder runs. The builders fill DES
 * property setters through AddDexterProperty, which writes one constant value per property. Fades
 * add extra timeline nodes, while picture-in-picture and wipes each add a single transition.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using DirectShowLib.DES;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// For each transition, picks the first track whose range fully contains it, then hands off
        /// to a builder chosen by ID. A transition that fits no track is only logged and left out.
        /// </summary>
        private void AddTransitions()
        {
            for (int i = 0; i < transitions.Count; i++)
            {
                IAMTimelineObj trackObj = null;
                // Builders read this shared field rather than taking the transition as a
                // parameter, so it must be assigned before any of them is called.
                currentTransition = transitions[i];

                for (int z = 0; z < tracks.Count; z++)
                {
                    // Transition times are multiplied by 10000 before they are compared with track
                    // times, which suggests milliseconds being turned into 100-ns timeline units:
                    // 2500 becomes 25,000,000, or 2.5 s. Both ends must fall inside the track, and
                    // the first track that matches wins.
                    if (currentTransition.StartTime * 10000L >= tracks[z].StartTime &&
                        currentTransition.StopTime * 10000L <= tracks[z].StopTime)
                    {
                        trackObj = tracks[z].Track;
                        break;
                    }
                }

                if (trackObj == null)
                {
                    logger.Debug(string.Concat(new object[]
                    {
                        "Slave ",
                        " ",
                        ".",
                        transitions[i].ID,
                        ".Transition times: ",
                        currentTransition.StartTime,
                        " - ",
                        currentTransition.StopTime
                    }));
                    continue;
                }

                // ID 900 builds a fade, 1000 builds picture-in-picture, and 901 adds nothing.
                // Every other ID becomes a wipe that uses the ID as its mask number.
                int id = currentTransition.ID;
                if (id == 900)
                {
                    AddFadeTransition(trackObj);
                }
                else if (id == 1000)
                {
                    AddPictureInPictureTransition(trackObj);
                }
                else if (id != 901)
                {
                    AddWipeTransition(trackObj);
                }
            }
        }

        /// <summary>
        /// Builds a fade from four parts: a new colour track inserted at position 0 of the video
        /// group, a colour source spanning the transition, an alpha effect ramped on the target
        /// track, and a key transition on that track.
        /// </summary>
        private void AddFadeTransition(IAMTimelineObj trackObj)
        {
            long start = currentTransition.StartTime * 10000L;
            long stop = currentTransition.StopTime * 10000L;

            IAMTimelineTrack track = trackObj as IAMTimelineTrack;

            IAMTimelineObj colorTrackObj;
            timeline.CreateEmptyNode(out colorTrackObj, TimelineMajorType.Track);

            IAMTimelineComp comp = videoGroup as IAMTimelineComp;
            if (comp != null)
            {
                comp.VTrackInsBefore(colorTrackObj, 0);
            }

            IAMTimelineTrack colorTrack = colorTrackObj as IAMTimelineTrack;

            IAMTimelineObj colorSource;
            timeline.CreateEmptyNode(out colorSource, TimelineMajorType.Source);
            colorSource.SetStartStop(start, stop);
            // The colour source covers the same [start, stop] span as the effect and the key, so
            // all three line up in time.
            colorSource.SetSubObjectGUID(typeof(ColorSource).GUID);

            IPropertySetter setter = (IPropertySetter)new PropertySetter();
            object color;
            // FadeColor is used only when FadeInPerc is not -1. Otherwise the fixed constant is
            // used, and it is boxed as uint instead of long.
            if (currentTransition.FadeInPerc != -1)
            {
                color = 4278190080L + currentTransition.FadeColor.ToArgb();
            }
            else
            {
                color = 4278190080u;
            }

            AddDexterProperty(setter, "Color", color);
            colorSource.SetPropertySetter(setter);

            if (colorTrack != null)
            {
                colorTrack.SrcAdd(colorSource);
            }

            // The setter can be released here because it has already been attached to the source.
            Marshal.ReleaseComObject(setter);

            IAMTimelineObj alphaEffect;
            timeline.CreateEmptyNode(out alphaEffect, TimelineMajorType.Effect);
            alphaEffect.SetStartStop(start, stop);
            alphaEffect.SetSubObjectGUID(typeof(DxtAlphaSetter).GUID);

            setter = (IPropertySetter)new PropertySetter();

            DexterParam param = default(DexterParam);
            param.Name = "Alpha";
            param.dispID = 0;
            // Two keyframes give the effect a start value at offset 0 and an end value that is
            // interpolated towards at the end of the span.
            param.nValues = 2;

            DexterValue[] values = new DexterValue[2];
            // Explicit percentages are used only when both are set. If either one is -1, the fade
            // falls back to a full 0-to-255 ramp.
            if (currentTransition.FadeInPerc != -1 && currentTransition.FadeOutPerc != -1)
            {
                // The clamped values are written back into currentTransition, so later reads see
                // percentages that are already in 0..100.
                if (currentTransition.FadeInPerc < 0)
                {
                    currentTransition.FadeInPerc = 0;
                }

                if (currentTransition.FadeInPerc > 100)
                {
                    currentTransition.FadeInPerc = 100;
                }

                if (currentTransition.FadeOutPerc < 0)
                {
                    currentTransition.FadeOutPerc = 0;
                }

                if (currentTransition.FadeOutPerc > 100)
                {
                    currentTransition.FadeOutPerc = 100;
                }

                // Integer scaling to the 0..255 alpha range truncates: 50% gives 50*255/100 =
                // 12750/100 = 127, and 100% gives 255.
                values[0].v = currentTransition.FadeInPerc * 255 / 100;
                values[0].rt = 0L;
                values[0].dwInterp = Dexterf.Jump;
                values[1].v = currentTransition.FadeOutPerc * 255 / 100;
            }
            else
            {
                values[0].v = 0;
                values[0].rt = 0L;
                values[0].dwInterp = Dexterf.Jump;
                values[1].v = 255;
            }

            // Keyframe times are relative to the effect's own start, so the end key sits at the
            // length of the span. For example, 1000 to 3000 ms gives 20,000,000.
            values[1].rt = stop - start;
            values[1].dwInterp = Dexterf.Interpolate;

            setter.AddProp(param, values);
            alphaEffect.SetPropertySetter(setter);

            // This assignment also stores the cast track in a field, so the field keeps the last
            // faded track even after the method returns.
            timelineEffectable = track as IAMTimelineEffectable;
            if (timelineEffectable != null)
            {
                timelineEffectable.EffectInsBefore(alphaEffect, -1);
            }

            Marshal.ReleaseComObject(setter);

            IAMTimelineObj keyTransition;
            timeline.CreateEmptyNode(out keyTransition, TimelineMajorType.Transition);
            keyTransition.SetSubObjectGUID(typeof(DxtKey).GUID);
            keyTransition.SetStartStop(start, stop);

            setter = (IPropertySetter)new PropertySetter();
            // A key-type value of 3 is passed to the DxtKey transition without any further setup.
            AddDexterProperty(setter, "KeyType", 3);
            keyTransition.SetPropertySetter(setter);

            IAMTimelineTransable transable = track as IAMTimelineTransable;
            if (transable != null)
            {
                transable.TransAdd(keyTransition);
            }

            if (colorTrackObj != null)
            {
                Marshal.ReleaseComObject(colorTrackObj);
            }

            Marshal.ReleaseComObject(setter);
        }

        /// <summary>
        /// Adds a compositor transition to the track. The track is left unchanged if it does not
        /// support transitions.
        /// </summary>
        private void AddPictureInPictureTransition(IAMTimelineObj trackObj)
        {
            IAMTimelineTransable transable = trackObj as IAMTimelineTransable;
            if (transable == null)
            {
                return;
            }

            IAMTimelineObj transObj;
            timeline.CreateEmptyNode(out transObj, TimelineMajorType.Transition);
            transObj.SetSubObjectGUID(typeof(DxtCompositor).GUID);
            transObj.SetStartStop(currentTransition.StartTime * 10000L, currentTransition.StopTime * 10000L);
            transable.TransAdd(transObj);

            IAMTimelineTrans trans = transObj as IAMTimelineTrans;
            if (trans != null)
            {
                // Inputs are swapped unless Reverse is set, so Reverse keeps the track's default
                // input order.
                trans.SetSwapInputs(!currentTransition.Reverse);
            }

            IPropertySetter setter = (IPropertySetter)new PropertySetter();
            // The setter is attached before it is filled. Properties added to it afterwards still
            // take effect, because the transition holds the same setter object.
            transObj.SetPropertySetter(setter);

            AddDexterProperty(setter, "Width", currentTransition.PIPWidth);
            AddDexterProperty(setter, "Height", currentTransition.PIPHeight);
            AddDexterProperty(setter, "OffsetX", currentTransition.PIPOffsetX);
            AddDexterProperty(setter, "OffsetY", currentTransition.PIPOffsetY);

            // Destination size and offset are always written. Each source-rectangle value is
            // written only when it is not -1, which the code uses to mean "not given".
            if (currentTransition.PIPSrcWidth != -1)
            {
                AddDexterProperty(setter, "SrcWidth", currentTransition.PIPSrcWidth);
            }

            if (currentTransition.PIPSrcHeight != -1)
            {
                AddDexterProperty(setter, "SrcHeight", currentTransition.PIPSrcHeight);
            }

            if (currentTransition.PIPSrcOffsetX != -1)
            {
                AddDexterProperty(setter, "SrcOffsetX", currentTransition.PIPSrcOffsetX);
            }

            if (currentTransition.PIPSrcOffsetY != -1)
            {
                AddDexterProperty(setter, "SrcOffsetY", currentTransition.PIPSrcOffsetY);
            }

            if (trans != null)
            {
                Marshal.ReleaseComObject(trans);
            }

            Marshal.ReleaseComObject(setter);
        }

        /// <summary>
        /// Adds a JPEG-mask wipe to the track. All properties, including the mask number, are
        /// written only if the node can be cast to IAMTimelineTrans.
        /// </summary>
        private void AddWipeTransition(IAMTimelineObj trackObj)
        {
            IAMTimelineTransable transable = trackObj as IAMTimelineTransable;
            if (transable == null)
            {
                return;
            }

            IAMTimelineObj transObj;
            timeline.CreateEmptyNode(out transObj, TimelineMajorType.Transition);
            transObj.SetSubObjectGUID(typeof(DxtJpeg).GUID);
            transObj.SetStartStop(currentTransition.StartTime * 10000L, currentTransition.StopTime * 10000L);
            transable.TransAdd(transObj);

            IAMTimelineTrans trans = transObj as IAMTimelineTrans;
            if (trans != null)
            {
                trans.SetSwapInputs(!currentTransition.Reverse);

                IPropertySetter setter = (IPropertySetter)new PropertySetter();
                transObj.SetPropertySetter(setter);

                // The transition ID itself selects the wipe pattern.
                AddDexterProperty(setter, "MaskNum", currentTransition.ID);

                // Color equality also compares how the colour was created, so a black built from
                // ARGB values is not equal to Color.Black and is still written.
                if (currentTransition.BorderColor != Color.Black)
                {
                    // Masking with 0x00FFFFFF drops the alpha byte and keeps only the RGB value.
                    AddDexterProperty(setter, "BorderColor", currentTransition.BorderColor.ToArgb() & 0x00FFFFFF);
                }

                // Zero values are treated as "leave the transition's default", so these properties
                // are added only when they are non-zero.
                if (currentTransition.BorderSoftness != 0)
                {
                    AddDexterProperty(setter, "BorderSoftness", currentTransition.BorderSoftness);
                }

                if (currentTransition.BorderWidth != 0)
                {
                    AddDexterProperty(setter, "BorderWidth", currentTransition.BorderWidth);
                }

                if (currentTransition.OffsetX != 0)
                {
                    AddDexterProperty(setter, "OffsetX", currentTransition.OffsetX);
                }

                if (currentTransition.OffsetY != 0)
                {
                    AddDexterProperty(setter, "OffsetY", currentTransition.OffsetY);
                }

                if (currentTransition.ReplicateX != 0)
                {
                    AddDexterProperty(setter, "ReplicateX", currentTransition.ReplicateX);
                }

                if (currentTransition.ReplicateY != 0)
                {
                    AddDexterProperty(setter, "ReplicateY", currentTransition.ReplicateY);
                }

                // ScaleX is written only when, rounded to three decimals, it differs from 1. A
                // value of 1.0004 gives 1000.4, which rounds to 1000, so it is skipped, while
                // 1.002 gives 1002 and is written.
                if (Math.Abs(Math.Round(currentTransition.ScaleX * 1000d) - 1000d) > double.Epsilon)
                {
                    AddDexterProperty(setter, "ScaleX", currentTransition.ScaleX);
                }

                if (Math.Abs(Math.Round(currentTransition.ScaleY * 1000d) - 1000d) > double.Epsilon)
                {
                    AddDexterProperty(setter, "ScaleY", currentTransition.ScaleY);
                }

                Marshal.ReleaseComObject(trans);
                Marshal.ReleaseComObject(setter);
            }

            Marshal.ReleaseComObject(transObj);
        }

        /// <summary>
        /// Adds one property made of a single keyframe at offset 0 with Jump interpolation, so the
        /// value stays constant over the whole object's span.
        /// </summary>
        private static void AddDexterProperty(IPropertySetter setter, string name, object value)
        {
            DexterParam param = default(DexterParam);
            param.Name = name;
            param.dispID = 0;
            param.nValues = 1;

            DexterValue[] values = new DexterValue[1];
            values[0].v = value;
            values[0].rt = 0L;
            values[0].dwInterp = Dexterf.Jump;

            setter.AddProp(param, values);
        }
    }
}
