/*
 * Turns the clip list into DirectShow Editing Services timeline tracks. BuildTimelineTracks walks
 * inputClips in order; for each video, image or color clip it creates a track node, inserts it
 * into the video composition held in timelineGroup, attaches one source covering the clip's
 * interval, and appends a VFDESTrack with that interval to desTracks. A local cursor, Now, carries
 * each clip's end time forward, so clips without an insert time are laid back to back. Clip times
 * are milliseconds, multiplied by 10000 into the 100-nanosecond units DES uses. The fields
 * firstTrack, currentTrack, sourceObj, timelineSource and timelineModified are shared with the
 * rest of the class and are overwritten as the loop runs.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using DirectShowLib.DES;
using VisioForge.Tools;
using VisioForge.Types;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Builds one DES track per clip of a supported stream type; clips of any other type are
        /// skipped without creating a track. Most failures are passed to owner.Error and the loop
        /// keeps going; only a failed cast to IAMTimelineSrc returns early, leaving tracks built so
        /// far in place.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void BuildTimelineTracks()
        {
            // When this check returns true the method exits before clearing or building anything.
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1308))
                return;

            // Running timeline position in 100-ns units; each clip ends by setting it to that
            // clip's stop time.
            long Now = 0;
            int hr;
            IAMTimelineComp composition;

            // Runs before any new VFDESTrack is added, so the rebuild starts from the cleared
            // pending list.
            ClearDesTrackList(pendingItems);

            for (int i = 0; i < inputClips.Count; i++)
            {
                var clip = inputClips[i];

                // Video clips get a real file source whose length comes from the media file
                // itself.
                if (clip.StreamType == VFVideoEditStreamType.Video)
                {
                    string filename = clip.Filename;

                    currentDesTrack = new VFDESTrack(VFVideoEditStreamType.Video);
                    desTracks.Add(currentDesTrack);

                    // Each DES call returns an HRESULT; any nonzero value is reported, but
                    // execution continues with whatever the out parameter holds.
                    hr = timeline.CreateEmptyNode(out currentDesTrack.Track, TimelineMajorType.Track);
                    if (hr != 0)
                        owner.Error((string)OYR4brW8TuwQAZot2eO());

                    IAMTimelineObj trackObj = currentDesTrack.Track;

                    composition = timelineGroup as IAMTimelineComp;
                    if (composition == null)
                    {
                        owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.OfYrM1ydpZ());
                    }
                    else
                    {
                        // Priority 0 inserts the new track ahead of the tracks already in the
                        // composition, so later clips end up in front of earlier ones.
                        hr = composition.VTrackInsBefore(trackObj, 0);
                        if (hr != 0)
                            owner.Error((string)gB3wk0Wbfu0WZeke8Sp());
                    }

                    IAMTimelineTrack tr_video = trackObj as IAMTimelineTrack;
                    if (tr_video == null)
                        owner.Error((string)uFKx7yWT0fcPUIkr6OI());

                    // firstTrack is assigned here only when the first clip in the list is video;
                    // an image clip can fill it later if it is still null.
                    if (i == 0)
                        firstTrack = trackObj as IAMTimelineTrack;

                    if (firstTrack == null)
                        owner.Error((string)vO0do6WWWaZrAokGtsi());

                    currentTrack = trackObj as IAMTimelineTrack;
                    if (currentTrack == null)
                        owner.Error((string)H14guSWhuR8g5SgGfrI());

                    hr = timeline.CreateEmptyNode(out sourceObj, TimelineMajorType.Source);
                    if (hr != 0)
                        owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aQdkk5norl());

                    timelineSource = sourceObj as IAMTimelineSrc;
                    if (hr != 0)
                        owner.Error((string)ggfFOnWQKeK0NDp48uL());

                    // Without a source interface nothing more can be configured, so the whole
                    // build stops here.
                    if (timelineSource == null)
                    {
                        owner.Error((string)ETvqlIWLy0FOjsx4pYG());
                        return;
                    }

                    hr = timelineSource.SetMediaName(filename);
                    if (hr != 0)
                        owner.Error((string)oSPqjMWipnbVX8fRdgx());

                    if (hr != 0)
                        owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.leBR7y8a4L());

                    // Stretch
                    if (clip.Stretch == VFVideoEditStretchMode.Stretch)
                        hr = timelineSource.SetStretchMode(ResizeFlags.Stretch);
                    else if (clip.Stretch != VFVideoEditStretchMode.Letterbox)
                        hr = timelineSource.SetStretchMode(ResizeFlags.Crop);
                    else
                        hr = timelineSource.SetStretchMode(ResizeFlags.PreserveAspectRatio);

                    // Reports a failed stretch-mode call: Stretch maps to ResizeFlags.Stretch,
                    // Letterbox to PreserveAspectRatio, and every other mode to Crop.
                    if (hr != 0)
                        owner.Error((string)GBMc5LWS0JAB8Ho8Hra());

                    // A MediaDet instance is opened only to read the stream length in seconds,
                    // then released at once.
                    IMediaDet pDet = (IMediaDet)new MediaDet();
                    pDet.put_Filename(filename);
                    pDet.get_StreamLength(out double streamLength);
                    Marshal.ReleaseComObject(pDet);

                    // Seconds to 100-ns units: a 12.5 s file gives 125,000,000.
                    streamLength *= 1e+07;
                    long fileDuration = (long)streamLength;

                    // Set Media Times
                    if ((clip.FileBeginTime == -1) && (clip.FileEndTime == -1)) // full file
                    {
                        // Both times at -1 means play the whole file from its start.
                        timelineSource.SetMediaTimes(0, fileDuration);
                    }
                    else
                    {
                        // Trimmed range: begin 2000 ms and end 5000 ms give media times 20,000,000
                        // to 50,000,000 and a duration of 30,000,000.
                        fileDuration = clip.FileEndTime * 10000 - clip.FileBeginTime * 10000;
                        timelineSource.SetMediaTimes(clip.FileBeginTime * 10000, clip.FileEndTime * 10000);
                    }

                    // Timeline length is media length divided by Rate: the 30,000,000 above with
                    // Rate 2 occupies 15,000,000 on the timeline.
                    fileDuration = (long)Convert.ToDouble(fileDuration / clip.Rate);

                    // -1 means append at the cursor; the source's start/stop and the recorded
                    // track times use the same interval.
                    if (clip.TimelineInsertTime == -1)
                    {
                        sourceObj.SetStartStop(Now, fileDuration + Now);
                        currentDesTrack.StartTime = Now;
                        currentDesTrack.StopTime = fileDuration + Now;
                        Now += fileDuration;
                    }
                    else
                    {
                        // An explicit insert time also moves the cursor: inserting a 15,000,000
                        // clip at 1000 ms leaves Now at 25,000,000, so the next appended clip
                        // starts there.
                        long insertTime = clip.TimelineInsertTime * 10000;
                        sourceObj.SetStartStop(insertTime, fileDuration + insertTime);
                        currentDesTrack.StartTime = insertTime;
                        currentDesTrack.StopTime = fileDuration + insertTime;
                        Now = fileDuration + insertTime;
                    }

                    if (tr_video != null)
                    {
                        hr = tr_video.SrcAdd(sourceObj);
                        if (hr != 0)
                            owner.Error((string)DYKGU5WJ1OPR5sVoOg7());
                    }

                    // Records that the timeline content changed since it was last built.
                    timelineModified = true;
                }
                else if (clip.StreamType == VFVideoEditStreamType.Image)
                {
                    // With this flag set, the image file is not handed to DES; the track gets a
                    // solid color source for the interval and the file is only recorded in the
                    // track's Images list.
                    if (Input_Images_NewEngine)
                    {
                        currentDesTrack = new VFDESTrack(VFVideoEditStreamType.Image);
                        desTracks.Add(currentDesTrack);

                        // Here FileEndTime alone is the display length in ms; FileBeginTime is not
                        // used.
                        long imageDuration = clip.FileEndTime * 10000;
                        if (clip.TimelineInsertTime == -1)
                        {
                            currentDesTrack.StartTime = Now;
                            currentDesTrack.StopTime = imageDuration + Now;
                            Now += imageDuration;
                        }
                        else
                        {
                            currentDesTrack.StartTime = clip.TimelineInsertTime * 10000;
                            currentDesTrack.StopTime = imageDuration + clip.TimelineInsertTime * 10000;
                            Now = imageDuration + clip.TimelineInsertTime * 10000;
                        }

                        long start = currentDesTrack.StartTime;
                        long stop = currentDesTrack.StopTime;

                        // Keeps the file name with its timeline interval so code outside this
                        // method can find which image belongs to which time span.
                        currentDesTrack.Images.Add(new VFImageInTrack(clip.Filename, start, stop));

                        hr = timeline.CreateEmptyNode(out currentDesTrack.Track, TimelineMajorType.Track);
                        if (hr != 0)
                            owner.Error((string)OYR4brW8TuwQAZot2eO());

                        IAMTimelineObj m_timelineObj_image = currentDesTrack.Track;

                        composition = timelineGroup as IAMTimelineComp;
                        // The result of this insertion is not checked, unlike in the video branch.
                        if (composition != null)
                            composition.VTrackInsBefore(m_timelineObj_image, 0);

                        IAMTimelineTrack m_track_image = m_timelineObj_image as IAMTimelineTrack;

                        // A source node whose sub-object is the DES ColorSource, so it generates a
                        // solid color instead of reading a file.
                        timeline.CreateEmptyNode(out IAMTimelineObj timelineObj_Color_Clip, TimelineMajorType.Source);
                        timelineObj_Color_Clip.SetStartStop(start, stop);
                        timelineObj_Color_Clip.SetSubObjectGUID(typeof(ColorSource).GUID);

                        IPropertySetter prop = (IPropertySetter)new PropertySetter();
                        DexterParam param = new DexterParam();
                        DexterValue[] Values = new DexterValue[1];
                        param.Name = "Color";
                        param.dispID = 0;
                        param.nValues = 1;
                        // The color property value is the clip's ARGB value with the 0xFF000000
                        // constant added.
                        Values[0].v = 0xFF000000 + clip.Color.ToArgb();
                        Values[0].rt = 0;
                        // rt 0 with Jump applies this single value from the start of the source
                        // with no interpolation.
                        Values[0].dwInterp = Dexterf.Jump;
                        prop.AddProp(param, Values);

                        timelineObj_Color_Clip.SetPropertySetter(prop);

                        if (m_track_image != null)
                            m_track_image.SrcAdd(timelineObj_Color_Clip);

                        // The track has taken the source by SrcAdd, so the local references are
                        // released here.
                        if (timelineObj_Color_Clip != null)
                            Marshal.ReleaseComObject(timelineObj_Color_Clip);

                        if (m_timelineObj_image != null)
                            Marshal.ReleaseComObject(m_timelineObj_image);

                        timelineModified = true;
                    }
                    else
                    {
                        // This path gives the image file to DES as an ordinary source, timed like
                        // a video clip.
                        string strFileName = clip.Filename;

                        currentDesTrack = new VFDESTrack(VFVideoEditStreamType.Image);
                        desTracks.Add(currentDesTrack);

                        hr = timeline.CreateEmptyNode(out currentDesTrack.Track, TimelineMajorType.Track);
                        if (hr != 0)
                            owner.Error((string)OYR4brW8TuwQAZot2eO());

                        IAMTimelineObj m_timelineObj_image = currentDesTrack.Track;

                        composition = timelineGroup as IAMTimelineComp;
                        if (composition == null)
                        {
                            owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.OfYrM1ydpZ());
                        }
                        else
                        {
                            hr = composition.VTrackInsBefore(m_timelineObj_image, 0);
                            if (hr != 0)
                                owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.RKYM7RB9lK());
                        }

                        IAMTimelineTrack m_track_image = m_timelineObj_image as IAMTimelineTrack;
                        if (m_track_image == null)
                            owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.qllMWJIjNX());

                        // Only fills firstTrack if no earlier clip set it, so an image can become
                        // the first track when no video came before.
                        if (firstTrack == null)
                        {
                            firstTrack = m_timelineObj_image as IAMTimelineTrack;
                            if (firstTrack == null)
                                owner.Error((string)vO0do6WWWaZrAokGtsi());
                        }

                        currentTrack = m_timelineObj_image as IAMTimelineTrack;
                        if (currentTrack == null)
                            owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.MjYrBsCx0M());

                        hr = timeline.CreateEmptyNode(out sourceObj, TimelineMajorType.Source);
                        if (hr != 0)
                            owner.Error((string)fV1WOaW3vhEWHhjdFwY());

                        timelineSource = sourceObj as IAMTimelineSrc;
                        if (timelineSource == null)
                        {
                            owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.HAFMuRSjfi());
                            return;
                        }

                        hr = timelineSource.SetMediaName(strFileName);
                        if (hr != 0)
                            owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.IDXUaWD2ST());

                        // Sets the source's default frame rate to zero before its times are set.
                        hr = timelineSource.SetDefaultFPS(0d);
                        if (hr != 0)
                            owner.Error((string)C09gBaWMbg97RnqkJyB());

                        // Stretch
                        if (clip.Stretch == VFVideoEditStretchMode.Stretch)
                            hr = timelineSource.SetStretchMode(ResizeFlags.Stretch);
                        else if (clip.Stretch != VFVideoEditStretchMode.Letterbox)
                            hr = timelineSource.SetStretchMode(ResizeFlags.Crop);
                        else
                            hr = timelineSource.SetStretchMode(ResizeFlags.PreserveAspectRatio);

                        if (hr != 0)
                            owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.hwCUPJ86Tm());

                        // Length is read from the file the same way as for video, in seconds, then
                        // converted to 100-ns units.
                        IMediaDet imageDet = (IMediaDet)new MediaDet();
                        imageDet.put_Filename(strFileName);
                        imageDet.get_StreamLength(out double imageLength);
                        Marshal.ReleaseComObject(imageDet);
                        imageLength *= 1e+07;
                        long imageDuration = (long)imageLength;

                        // Unlike the video branch, no Rate division is applied to image durations.
                        if ((clip.FileBeginTime == -1) && (clip.FileEndTime == -1))
                        {
                            timelineSource.SetMediaTimes(0, imageDuration);
                        }
                        else
                        {
                            imageDuration = clip.FileEndTime * 10000 - clip.FileBeginTime * 10000;
                            timelineSource.SetMediaTimes(clip.FileBeginTime * 10000, clip.FileEndTime * 10000);
                        }

                        // Placement follows the same cursor rules as video clips.
                        if (clip.TimelineInsertTime == -1)
                        {
                            sourceObj.SetStartStop(Now, imageDuration + Now);
                            currentDesTrack.StartTime = Now;
                            currentDesTrack.StopTime = imageDuration + Now;
                            Now += imageDuration;
                        }
                        else
                        {
                            long insertTime = clip.TimelineInsertTime * 10000;
                            sourceObj.SetStartStop(insertTime, imageDuration + insertTime);
                            currentDesTrack.StartTime = insertTime;
                            currentDesTrack.StopTime = imageDuration + insertTime;
                            Now = imageDuration + insertTime;
                        }

                        if (m_track_image != null)
                        {
                            hr = m_track_image.SrcAdd(sourceObj);
                            if (hr != 0)
                                owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.ul5AFGDA5r());
                        }

                        timelineModified = true;
                    }
                }
                else if (clip.StreamType == VFVideoEditStreamType.Color)
                {
                    // Color clips have no file: a ColorSource fills the interval with clip.Color.
                    currentDesTrack = new VFDESTrack(VFVideoEditStreamType.Color);
                    desTracks.Add(currentDesTrack);

                    // FileEndTime is the color clip's length in ms; 3000 gives 30,000,000 units.
                    long colorDuration = clip.FileEndTime * 10000;
                    if (clip.TimelineInsertTime == -1)
                    {
                        currentDesTrack.StartTime = Now;
                        currentDesTrack.StopTime = colorDuration + Now;
                        Now += colorDuration;
                    }
                    else
                    {
                        currentDesTrack.StartTime = clip.TimelineInsertTime * 10000;
                        currentDesTrack.StopTime = colorDuration + clip.TimelineInsertTime * 10000;
                        Now = colorDuration + clip.TimelineInsertTime * 10000;
                    }

                    long start = currentDesTrack.StartTime;
                    long stop = currentDesTrack.StopTime;

                    hr = timeline.CreateEmptyNode(out currentDesTrack.Track, TimelineMajorType.Track);
                    if (hr != 0)
                        owner.Error(AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.aoNkgGTj3E());

                    IAMTimelineObj colorTrackObj = currentDesTrack.Track;

                    composition = timelineGroup as IAMTimelineComp;
                    if (composition != null)
                        composition.VTrackInsBefore(colorTrackObj, 0);

                    IAMTimelineTrack colorTrack = colorTrackObj as IAMTimelineTrack;

                    timeline.CreateEmptyNode(out IAMTimelineObj timelineObj_Color_Clip, TimelineMajorType.Source);
                    timelineObj_Color_Clip.SetStartStop(start, stop);
                    timelineObj_Color_Clip.SetSubObjectGUID(typeof(ColorSource).GUID);

                    IPropertySetter prop = (IPropertySetter)new PropertySetter();
                    DexterParam param = new DexterParam();
                    DexterValue[] Values = new DexterValue[1];
                    param.Name = "Color";
                    param.dispID = 0;
                    param.nValues = 1;
                    Values[0].v = 0xFF000000 + clip.Color.ToArgb();
                    Values[0].rt = 0;
                    Values[0].dwInterp = Dexterf.Jump;
                    prop.AddProp(param, Values);

                    timelineObj_Color_Clip.SetPropertySetter(prop);

                    // The source is added only when the track cast succeeded; otherwise it is
                    // released without being placed.
                    if (colorTrack != null)
                        colorTrack.SrcAdd(timelineObj_Color_Clip);

                    if (timelineObj_Color_Clip != null)
                        Marshal.ReleaseComObject(timelineObj_Color_Clip);

                    if (colorTrackObj != null)
                        Marshal.ReleaseComObject(colorTrackObj);

                    // Set for every color clip even though the insert and add results above are
                    // not checked.
                    timelineModified = true;
                }
            }
        }
    }
}
