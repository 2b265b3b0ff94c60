/*
 * Builds the audio side of a DirectShow Editing Services timeline from the file inputs in
 * inputStreamList, then wires the resulting audio output pins into the encoder. BuildAudioGroups
 * creates one 48 kHz stereo 16-bit PCM group for each target slot 0 to 7 that has at least one
 * file clip. Within a group, each clip gets its own track and source, placed one after another or
 * at an explicit insert time, plus volume-fade effects drawn from audioFadeList. The
 * audioGroupNode, audioTrackNode, audioSourceNode and related fields are overwritten on every
 * pass, so afterwards they refer only to the last nodes built. ConnectAudioInputs connects each
 * non-null audioOutPin0 to audioOutPin7 to the encoder input with the same index, then optimizes
 * the graph.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools.Encryption;
using VisioForge.Types;
using FilterCategory = DirectShowLib.FilterCategory;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// VideoEdit control class (slave).
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Failures are caught and logged, not rethrown, so a bad file can leave the timeline with
        /// only some of its groups, tracks or fades.
        /// </summary>
        private void BuildAudioGroups()
        {
            // Returns at once, with nothing added to the timeline, when runtime flag 1220 reads
            // false.
            if (!RuntimeFlags.Default.Get(1220))
            {
                return;
            }

            // Clip length in 100-nanosecond units. It is declared outside the loops, so a clip
            // whose file reports no audio stream reuses the previous clip's value.
            long duration = 0L;
            IMediaDet mediaDet = (IMediaDet)new MediaDet();

            try
            {
                WaveFormatEx waveFormatEx = new WaveFormatEx();
                waveFormatEx.wFormatTag = 1;
                waveFormatEx.nChannels = 2;
                waveFormatEx.nSamplesPerSec = 48000;
                waveFormatEx.wBitsPerSample = 16;
                // Block align is channels × bytes per sample, 2 × 16 / 8 = 4, and the byte rate is
                // then 48000 × 4 = 192000.
                waveFormatEx.nBlockAlign = (short)(waveFormatEx.nChannels * waveFormatEx.wBitsPerSample / 8);
                waveFormatEx.nAvgBytesPerSec = waveFormatEx.nSamplesPerSec * waveFormatEx.nBlockAlign;
                waveFormatEx.cbSize = 0;
                // The format block goes into COM task memory because the media type hands DES a
                // raw pointer to it; StructureToPtr then copies the struct there.
                this.audioGroupMediaType = new AMMediaType
                {
                    majorType = MediaType.Audio,
                    subType = MediaSubType.PCM,
                    formatType = FormatType.WaveEx,
                    formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(waveFormatEx))
                };
                Marshal.StructureToPtr(waveFormatEx, this.audioGroupMediaType.formatPtr, true);
                this.audioGroupMediaType.formatSize = Marshal.SizeOf(typeof(WaveFormatEx));

                // Each target slot from 0 to 7 that holds at least one file clip gets a group; slots
                // without one are skipped, so there are at most 8 groups.
                for (int track = 0; track < 8; track++)
                {
                    bool slotUsed = false;
                    for (int i = 0; i < this.inputStreamList.Count; i++)
                    {
                        if (this.inputStreamList[i].StreamType == VFVideoEditStreamType.ltFile && this.inputStreamList[i].TargetAudioStream == track)
                        {
                            slotUsed = true;
                            break;
                        }
                    }

                    if (!slotUsed)
                    {
                        continue;
                    }

                    // One group per used slot, each given the same 48 kHz stereo PCM media
                    // type.
                    this.desTimeline.CreateEmptyNode(out this.audioGroupNode, TimelineMajorType.Group);
                    // The group node is queried as IAMTimelineGroup. If that cast yields null, the
                    // group is still added but gets no media type.
                    this.audioTimelineGroup = this.audioGroupNode as IAMTimelineGroup;
                    if (this.audioTimelineGroup != null)
                    {
                        this.audioTimelineGroup.SetMediaType(this.audioGroupMediaType);
                    }

                    this.desTimeline.AddGroup(this.audioGroupNode);

                    long position = 0L;
                    // This single AMMediaType is reused to receive each audio stream's type. It is
                    // filled but not otherwise read here.
                    AMMediaType amMediaType = new AMMediaType();

                    for (int i = 0; i < this.inputStreamList.Count; i++)
                    {
                        VFStream stream = this.inputStreamList[i];
                        if (stream.StreamType != VFVideoEditStreamType.ltFile || stream.TargetAudioStream != track)
                        {
                            continue;
                        }

                        string fileName = stream.FileName;
                        // When ConnectedVideoFile is set, duration comes from that file, while the
                        // source added below still plays FileName.
                        if (string.IsNullOrEmpty(stream.ConnectedVideoFile))
                        {
                            mediaDet.put_Filename(fileName);
                        }
                        else
                        {
                            mediaDet.put_Filename(stream.ConnectedVideoFile);
                        }

                        int outputStreams;
                        mediaDet.get_OutputStreams(out outputStreams);
                        // Only the first audio stream found supplies the length. Video and other
                        // streams are skipped.
                        for (int k = 0; k < outputStreams; k++)
                        {
                            Guid mediaType;
                            mediaDet.put_CurrentStream(k);
                            mediaDet.get_StreamType(out mediaType);
                            if (mediaType != MediaType.Audio)
                            {
                                continue;
                            }

                            double length;
                            mediaDet.get_StreamMediaType(amMediaType);
                            mediaDet.get_StreamLength(out length);
                            // StreamLength is in seconds, and multiplying by 10^7 gives 100 ns
                            // units. For example, 2.5 s becomes 25,000,000.
                            length *= 10000000.0;
                            duration = (long)length;
                            break;
                        }

                        this.desTimeline.CreateEmptyNode(out this.audioTrackNode, TimelineMajorType.Track);
                        this.audioGroupComp = this.audioTimelineGroup as IAMTimelineComp;
                        if (this.audioGroupComp != null)
                        {
                            // Each new track is inserted at position 0, ahead of tracks already in
                            // the group, so a group holds one track per clip.
                            this.audioGroupComp.VTrackInsBefore(this.audioTrackNode, 0);
                        }

                        this.audioTimelineTrack = this.audioTrackNode as IAMTimelineTrack;
                        this.desTimeline.CreateEmptyNode(out this.audioSourceNode, TimelineMajorType.Source);
                        this.audioTimelineSource = this.audioSourceNode as IAMTimelineSrc;
                        if (this.audioTimelineSource != null)
                        {
                            this.audioTimelineSource.SetMediaName(fileName);
                            // A negative AudioStreamNumber keeps the source's default stream.
                            if (stream.AudioStreamNumber >= 0)
                            {
                                this.audioTimelineSource.SetStreamNumber(stream.AudioStreamNumber);
                            }

                            // -1 for both bounds means the whole file; any other pair is treated
                            // as a trim range.
                            if (stream.FileBeginTime == -1L && stream.FileEndTime == -1L)
                            {
                                this.audioTimelineSource.SetMediaTimes(0L, duration);
                            }
                            else
                            {
                                // Begin and end are in milliseconds, and ×10000 gives 100 ns
                                // units. For begin 1000 and end 4000, media times run from
                                // 10,000,000 to 40,000,000 and duration is 30,000,000.
                                duration = stream.FileEndTime * 10000L - stream.FileBeginTime * 10000L;
                                this.audioTimelineSource.SetMediaTimes(stream.FileBeginTime * 10000L, stream.FileEndTime * 10000L);
                            }
                        }

                        long start;
                        long stop;
                        // A TimelineInsertTime of -1 appends the clip at the running position.
                        // Otherwise the clip starts at that time in milliseconds, and position
                        // jumps to its end, so later appended clips follow it.
                        if (stream.TimelineInsertTime == -1L)
                        {
                            // Dividing by Rate turns source length into timeline length. With Rate
                            // 2, a span of 30,000,000 takes 15,000,000 on the timeline.
                            duration = (long)Convert.ToDouble(duration / stream.Rate);
                            start = position;
                            stop = duration + position;
                            this.audioSourceNode.SetStartStop(start, stop);
                            position += duration;
                        }
                        else
                        {
                            duration = (long)Convert.ToDouble(duration / stream.Rate);
                            start = stream.TimelineInsertTime * 10000L;
                            stop = duration + stream.TimelineInsertTime * 10000L;
                            this.audioSourceNode.SetStartStop(start, stop);
                            position = stop;
                        }

                        // When the track cast fails, the source is not added and this clip's fades
                        // are skipped.
                        if (this.audioTimelineTrack == null)
                        {
                            continue;
                        }

                        this.audioTimelineTrack.SrcAdd(this.audioSourceNode);

                        for (int j = 0; j < this.audioFadeList.Count; j++)
                        {
                            VFAudioFade fade = this.audioFadeList[j];
                            // A fade is applied only if it targets this slot and lies wholly
                            // within this clip's [start, stop] span. A fade that crosses a clip
                            // boundary is dropped.
                            if (fade.TrackNum != track || fade.StartTime * 10000L < start || fade.StopTime * 10000L > stop)
                            {
                                continue;
                            }

                            IAMTimelineObj effectObj;
                            this.desTimeline.CreateEmptyNode(out effectObj, TimelineMajorType.Effect);
                            // Fade times are in milliseconds, converted to 100 ns units and placed
                            // on the track at the same timeline times.
                            effectObj.SetStartStop(fade.StartTime * 10000L, fade.StopTime * 10000L);
                            effectObj.SetSubObjectGUID(typeof(EffectVolume).GUID);

                            // Clears the field from the previous pass before it takes the current
                            // track again; the wrapper is shared with the track, so it is not released.
                            if (this.audioTrackEffectable != null)
                            {
                                this.audioTrackEffectable = null;
                            }

                            this.audioTrackEffectable = this.audioTimelineTrack as IAMTimelineEffectable;
                            if (this.audioTrackEffectable != null)
                            {
                                // Index -1 adds the effect after any effects already on the track.
                                this.audioTrackEffectable.EffectInsBefore(effectObj, -1);
                            }

                            IPropertySetter setter = (IPropertySetter)new PropertySetter();
                            DexterParam prm = default(DexterParam);
                            DexterValue[] values = new DexterValue[2];
                            // The property setter gives the volume effect's "Vol" parameter two
                            // keyframes.
                            prm.Name = "Vol";
                            prm.dispID = 0;
                            prm.nValues = 2;
                            // Volumes are given on a 0 to 100 scale and divided by 100 for the
                            // effect. The first key jumps to the start level at the effect's own
                            // time 0.
                            values[0].v = fade.StartVolume / 100;
                            values[0].rt = 0L;
                            values[0].dwInterp = Dexterf.Jump;
                            values[1].v = fade.StopVolume / 100;
                            // The second key's time is relative to the effect start. It is the
                            // fade length: a fade from 1000 to 3000 ms ends at 20,000,000, with
                            // the level interpolated linearly up to it.
                            values[1].rt = (fade.StopTime - fade.StartTime) * 10000L;
                            values[1].dwInterp = Dexterf.Interpolate;
                            setter.AddProp(prm, values);
                            effectObj.SetPropertySetter(setter);

                            // The effect holds its own reference to the setter, and the track
                            // holds one to the effect, so the local references are released here.
                            Marshal.ReleaseComObject(setter);
                            setter = null;

                            Marshal.ReleaseComObject(effectObj);
                            effectObj = null;
                        }
                    }
                }

                // Reached only when every group was built without an exception.
                Marshal.ReleaseComObject(mediaDet);
            }
            catch (Exception ex)
            {
                logger.Error("Unable to build the audio groups: " + ex.Message);
            }
        }

        private void ConnectAudioInputs()
        {
            // This check runs in the opposite sense to BuildAudioGroups: a true result for flag
            // 1224 skips all connections, including OptimizeGraph.
            if (RuntimeFlags.Default.Get(1224))
            {
                return;
            }

            if (this.audioOutPin0 != null)
            {
                // Pin n goes to encoder audio input n, so an unused slot leaves a gap in the
                // encoder inputs rather than shifting later pins down.
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 0, this.audioOutPin0);
            }

            if (this.audioOutPin1 != null)
            {
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 1, this.audioOutPin1);
            }

            if (this.audioOutPin2 != null)
            {
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 2, this.audioOutPin2);
            }

            if (this.audioOutPin3 != null)
            {
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 3, this.audioOutPin3);
            }

            if (this.audioOutPin4 != null)
            {
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 4, this.audioOutPin4);
            }

            if (this.audioOutPin5 != null)
            {
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 5, this.audioOutPin5);
            }

            if (this.audioOutPin6 != null)
            {
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 6, this.audioOutPin6);
            }

            if (this.audioOutPin7 != null)
            {
                this.avi_encoder.ConnectAudioInX(this.engineFilterGraph, 7, this.audioOutPin7);
            }

            // Runs after whichever pins were connected, even if none were.
            this.avi_encoder.OptimizeGraph(this.engineFilterGraph);
        }
    }
}
