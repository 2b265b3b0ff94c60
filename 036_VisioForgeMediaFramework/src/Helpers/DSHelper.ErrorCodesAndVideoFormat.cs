/*
 * Maps DirectShow HRESULT values to their symbolic names, applies a chosen capture format and
 * frame rate to a pin through IAMStreamConfig, and works out letterbox geometry for fitting video
 * into a display area. The three parts share no state; only ApplyVideoFormat touches anything
 * outside its arguments, and that is the class's logger, used when an exception is caught.
 * ApplyVideoFormat builds an AMMediaType from a VFVideoCaptureFormat, writes the frame duration
 * into the matching format header, copies that header into unmanaged memory, hands it to
 * SetFormat, and frees the memory in a finally block on every exit path. GetLetterboxCoordinates
 * returns a rectangle centered in the screen, while GetLetterboxVideoSize keeps one side of a
 * frame and enlarges the other to match a target aspect ratio.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using DirectShowLib;
using NLog;

namespace VisioForge.MediaFramework.Helpers
{
    /// <summary>
    /// Common DirectShow helper routines
    /// </summary>
    public static partial class DSHelper
    {
        /// <summary>Returns the equivalent string for the given hResult</summary>
        /// <returns>If found, the string that contains the error code description
        /// else, returns "Unknown"</returns>
        public static string GetErrorCodeAsString(int hr)
        {
            // A plain constant switch, so the lookup needs no table or reflection. The compiler
            // rejects duplicate case labels, so every case value is a distinct integer and each
            // input matches at most one name. Success codes such as S_OK and S_FALSE are covered
            // too, so callers can log any HRESULT through this method, not only failures.
            switch (hr)
            {
                case (int)ErrorCode.VFW_E_INVALID_MEDIA_TYPE:
                    return ("VFW_E_INVALID_MEDIA_TYPE");
                case (int)ErrorCode.VFW_E_INVALIDSUBTYPE:
                    return ("VFW_E_INVALIDSUBTYPE");
                case (int)ErrorCode.VFW_E_NEED_OWNER:
                    return ("VFW_E_NEED_OWNER");
                case (int)ErrorCode.VFW_E_ENUM_OUT_OF_SYNC:
                    return ("VFW_E_ENUM_OUT_OF_SYNC");
                case (int)ErrorCode.VFW_E_ALREADY_CONNECTED:
                    return ("VFW_E_ALREADY_CONNECTED");
                case (int)ErrorCode.VFW_E_FILTER_ACTIVE:
                    return ("VFW_E_FILTER_ACTIVE");
                case (int)ErrorCode.VFW_E_NO_TYPES:
                    return ("VFW_E_NO_TYPES");
                case (int)ErrorCode.VFW_E_NO_ACCEPTABLE_TYPES:
                    return ("VFW_E_NO_ACCEPTABLE_TYPES");
                case (int)ErrorCode.VFW_E_INVALID_DIRECTION:
                    return ("VFW_E_INVALID_DIRECTION");
                case (int)ErrorCode.VFW_E_NOT_CONNECTED:
                    return ("VFW_E_NOT_CONNECTED");
                case (int)ErrorCode.VFW_E_NO_ALLOCATOR:
                    return ("VFW_E_NO_ALLOCATOR");
                case (int)ErrorCode.VFW_E_RUNTIME_ERROR:
                    return ("VFW_E_RUNTIME_ERROR");
                case (int)ErrorCode.VFW_E_BUFFER_NOTSET:
                    return ("VFW_E_BUFFER_NOTSET");
                case (int)ErrorCode.VFW_E_BUFFER_OVERFLOW:
                    return ("VFW_E_BUFFER_OVERFLOW");
                case (int)ErrorCode.VFW_E_BADALIGN:
                    return ("VFW_E_BADALIGN");
                case (int)ErrorCode.VFW_E_ALREADY_COMMITTED:
                    return ("VFW_E_ALREADY_COMMITTED");
                case (int)ErrorCode.VFW_E_BUFFERS_OUTSTANDING:
                    return ("VFW_E_BUFFERS_OUTSTANDING");
                case (int)ErrorCode.VFW_E_NOT_COMMITTED:
                    return ("VFW_E_NOT_COMMITTED");
                case (int)ErrorCode.VFW_E_SIZENOTSET:
                    return ("VFW_E_SIZENOTSET");
                case (int)ErrorCode.VFW_E_NO_CLOCK:
                    return ("VFW_E_NO_CLOCK");
                case (int)ErrorCode.VFW_E_NO_SINK:
                    return ("VFW_E_NO_SINK");
                case (int)ErrorCode.VFW_E_NO_INTERFACE:
                    return ("VFW_E_NO_INTERFACE");
                case (int)ErrorCode.VFW_E_NOT_FOUND:
                    return ("VFW_E_NOT_FOUND");
                case (int)ErrorCode.VFW_E_CANNOT_CONNECT:
                    return ("VFW_E_CANNOT_CONNECT");
                case (int)ErrorCode.VFW_E_CANNOT_RENDER:
                    return ("VFW_E_CANNOT_RENDER");
                case (int)ErrorCode.VFW_E_CHANGING_FORMAT:
                    return ("VFW_E_CHANGING_FORMAT");
                case (int)ErrorCode.VFW_E_NO_COLOR_KEY_SET:
                    return ("VFW_E_NO_COLOR_KEY_SET");
                case (int)ErrorCode.VFW_E_NOT_OVERLAY_CONNECTION:
                    return ("VFW_E_NOT_OVERLAY_CONNECTION");
                case (int)ErrorCode.VFW_E_NOT_SAMPLE_CONNECTION:
                    return ("VFW_E_NOT_SAMPLE_CONNECTION");
                case (int)ErrorCode.VFW_E_PALETTE_SET:
                    return ("VFW_E_PALETTE_SET");
                case (int)ErrorCode.VFW_E_COLOR_KEY_SET:
                    return ("VFW_E_COLOR_KEY_SET");
                case (int)ErrorCode.VFW_E_NO_COLOR_KEY_FOUND:
                    return ("VFW_E_NO_COLOR_KEY_FOUND");
                case (int)ErrorCode.VFW_E_NO_PALETTE_AVAILABLE:
                    return ("VFW_E_NO_PALETTE_AVAILABLE");
                case (int)ErrorCode.VFW_E_NO_DISPLAY_PALETTE:
                    return ("VFW_E_NO_DISPLAY_PALETTE");
                case (int)ErrorCode.VFW_E_TOO_MANY_COLORS:
                    return ("VFW_E_TOO_MANY_COLORS");
                case (int)ErrorCode.VFW_E_STATE_CHANGED:
                    return ("VFW_E_STATE_CHANGED");
                case (int)ErrorCode.VFW_E_NOT_STOPPED:
                    return ("VFW_E_NOT_STOPPED");
                case (int)ErrorCode.VFW_E_NOT_PAUSED:
                    return ("VFW_E_NOT_PAUSED");
                case (int)ErrorCode.VFW_E_NOT_RUNNING:
                    return ("VFW_E_NOT_RUNNING");
                case (int)ErrorCode.VFW_E_WRONG_STATE:
                    return ("VFW_E_WRONG_STATE");
                case (int)ErrorCode.VFW_E_START_TIME_AFTER_END:
                    return ("VFW_E_START_TIME_AFTER_END");
                case (int)ErrorCode.VFW_E_INVALID_RECT:
                    return ("VFW_E_INVALID_RECT");
                case (int)ErrorCode.VFW_E_TYPE_NOT_ACCEPTED:
                    return ("VFW_E_TYPE_NOT_ACCEPTED");
                case (int)ErrorCode.VFW_E_SAMPLE_REJECTED:
                    return ("VFW_E_SAMPLE_REJECTED");
                case (int)ErrorCode.VFW_E_SAMPLE_REJECTED_EOS:
                    return ("VFW_E_SAMPLE_REJECTED_EOS");
                case (int)ErrorCode.VFW_E_DUPLICATE_NAME:
                    return ("VFW_E_DUPLICATE_NAME");
                case (int)ErrorCode.VFW_E_TIMEOUT:
                    return ("VFW_E_TIMEOUT");
                case (int)ErrorCode.VFW_E_INVALID_FILE_FORMAT:
                    return ("VFW_E_INVALID_FILE_FORMAT");
                case (int)ErrorCode.VFW_E_ENUM_OUT_OF_RANGE:
                    return ("VFW_E_ENUM_OUT_OF_RANGE");
                case (int)ErrorCode.VFW_E_CIRCULAR_GRAPH:
                    return ("VFW_E_CIRCULAR_GRAPH");
                case (int)ErrorCode.VFW_E_NOT_ALLOWED_TO_SAVE:
                    return ("VFW_E_NOT_ALLOWED_TO_SAVE");
                case (int)ErrorCode.VFW_E_TIME_ALREADY_PASSED:
                    return ("VFW_E_TIME_ALREADY_PASSED");
                case (int)ErrorCode.VFW_E_ALREADY_CANCELLED:
                    return ("VFW_E_ALREADY_CANCELLED");
                case (int)ErrorCode.VFW_E_CORRUPT_GRAPH_FILE:
                    return ("VFW_E_CORRUPT_GRAPH_FILE");
                case (int)ErrorCode.VFW_E_ADVISE_ALREADY_SET:
                    return ("VFW_E_ADVISE_ALREADY_SET");
                case (int)ErrorCode.VFW_E_NO_MODEX_AVAILABLE:
                    return ("VFW_E_NO_MODEX_AVAILABLE");
                case (int)ErrorCode.VFW_E_NO_ADVISE_SET:
                    return ("VFW_E_NO_ADVISE_SET");
                case (int)ErrorCode.VFW_E_NO_FULLSCREEN:
                    return ("VFW_E_NO_FULLSCREEN");
                case (int)ErrorCode.VFW_E_UNKNOWN_FILE_TYPE:
                    return ("VFW_E_UNKNOWN_FILE_TYPE");
                case (int)ErrorCode.VFW_E_CANNOT_LOAD_SOURCE_FILTER:
                    return ("VFW_E_CANNOT_LOAD_SOURCE_FILTER");
                case (int)ErrorCode.VFW_E_FILE_TOO_SHORT:
                    return ("VFW_E_FILE_TOO_SHORT");
                case (int)ErrorCode.VFW_E_INVALID_FILE_VERSION:
                    return ("VFW_E_INVALID_FILE_VERSION");
                case (int)ErrorCode.VFW_E_INVALID_CLSID:
                    return ("VFW_E_INVALID_CLSID");
                // This case returns the same text as the first case, so a caller that only sees
                // the string cannot tell these two codes apart.
                case (int)ErrorCode.VFW_E_INVALID_MEDIA_TYPE2:
                    return ("VFW_E_INVALID_MEDIA_TYPE");
                case (int)ErrorCode.VFW_E_SAMPLE_TIME_NOT_SET:
                    return ("VFW_E_SAMPLE_TIME_NOT_SET");
                case (int)ErrorCode.VFW_E_MEDIA_TIME_NOT_SET:
                    return ("VFW_E_MEDIA_TIME_NOT_SET");
                case (int)ErrorCode.VFW_E_NO_TIME_FORMAT_SET:
                    return ("VFW_E_NO_TIME_FORMAT_SET");
                case (int)ErrorCode.VFW_E_MONO_AUDIO_HW:
                    return ("VFW_E_MONO_AUDIO_HW");
                case (int)ErrorCode.VFW_E_NO_AUDIO_HARDWARE:
                    return ("VFW_E_NO_AUDIO_HARDWARE");
                case (int)ErrorCode.VFW_E_RPZA:
                    return ("VFW_E_RPZA");
                case (int)ErrorCode.VFW_E_PROCESSOR_NOT_SUITABLE:
                    return ("VFW_E_PROCESSOR_NOT_SUITABLE");
                case (int)ErrorCode.VFW_E_UNSUPPORTED_AUDIO:
                    return ("VFW_E_UNSUPPORTED_AUDIO");
                case (int)ErrorCode.VFW_E_UNSUPPORTED_VIDEO:
                    return ("VFW_E_UNSUPPORTED_VIDEO");
                case (int)ErrorCode.VFW_E_MPEG_NOT_CONSTRAINED:
                    return ("VFW_E_MPEG_NOT_CONSTRAINED");
                case (int)ErrorCode.VFW_E_NOT_IN_GRAPH:
                    return ("VFW_E_NOT_IN_GRAPH");
                case (int)ErrorCode.VFW_E_NO_TIME_FORMAT:
                    return ("VFW_E_NO_TIME_FORMAT");
                case (int)ErrorCode.VFW_E_READ_ONLY:
                    return ("VFW_E_READ_ONLY");
                case (int)ErrorCode.VFW_E_BUFFER_UNDERFLOW:
                    return ("VFW_E_BUFFER_UNDERFLOW");
                case (int)ErrorCode.VFW_E_UNSUPPORTED_STREAM:
                    return ("VFW_E_UNSUPPORTED_STREAM");
                case (int)ErrorCode.VFW_E_NO_TRANSPORT:
                    return ("VFW_E_NO_TRANSPORT");
                case (int)ErrorCode.VFW_E_BAD_VIDEOCD:
                    return ("VFW_E_BAD_VIDEOCD");
                case (int)ErrorCode.VFW_E_OUT_OF_VIDEO_MEMORY:
                    return ("VFW_E_OUT_OF_VIDEO_MEMORY");
                case (int)ErrorCode.VFW_E_VP_NEGOTIATION_FAILED:
                    return ("VFW_E_VP_NEGOTIATION_FAILED");
                case (int)ErrorCode.VFW_E_DDRAW_CAPS_NOT_SUITABLE:
                    return ("VFW_E_DDRAW_CAPS_NOT_SUITABLE");
                case (int)ErrorCode.VFW_E_NO_VP_HARDWARE:
                    return ("VFW_E_NO_VP_HARDWARE");
                case (int)ErrorCode.VFW_E_NO_CAPTURE_HARDWARE:
                    return ("VFW_E_NO_CAPTURE_HARDWARE");
                case (int)ErrorCode.VFW_E_DVD_OPERATION_INHIBITED:
                    return ("VFW_E_DVD_OPERATION_INHIBITED");
                case (int)ErrorCode.VFW_E_DVD_INVALIDDOMAIN:
                    return ("VFW_E_DVD_INVALIDDOMAIN");
                case (int)ErrorCode.VFW_E_DVD_NO_BUTTON:
                    return ("VFW_E_DVD_NO_BUTTON");
                case (int)ErrorCode.VFW_E_DVD_GRAPHNOTREADY:
                    return ("VFW_E_DVD_GRAPHNOTREADY");
                case (int)ErrorCode.VFW_E_DVD_RENDERFAIL:
                    return ("VFW_E_DVD_RENDERFAIL");
                case (int)ErrorCode.VFW_E_DVD_DECNOTENOUGH:
                    return ("VFW_E_DVD_DECNOTENOUGH");
                case (int)ErrorCode.VFW_E_DDRAW_VERSION_NOT_SUITABLE:
                    return ("VFW_E_DDRAW_VERSION_NOT_SUITABLE");
                case (int)ErrorCode.VFW_E_COPYPROT_FAILED:
                    return ("VFW_E_COPYPROT_FAILED");
                case (int)ErrorCode.VFW_E_TIME_EXPIRED:
                    return ("VFW_E_TIME_EXPIRED");
                case (int)ErrorCode.VFW_E_DVD_WRONG_SPEED:
                    return ("VFW_E_DVD_WRONG_SPEED");
                case (int)ErrorCode.VFW_E_DVD_MENU_DOES_NOT_EXIST:
                    return ("VFW_E_DVD_MENU_DOES_NOT_EXIST");
                case (int)ErrorCode.VFW_E_DVD_CMD_CANCELLED:
                    return ("VFW_E_DVD_CMD_CANCELLED");
                case (int)ErrorCode.VFW_E_DVD_STATE_WRONG_VERSION:
                    return ("VFW_E_DVD_STATE_WRONG_VERSION");
                case (int)ErrorCode.VFW_E_DVD_STATE_CORRUPT:
                    return ("VFW_E_DVD_STATE_CORRUPT");
                case (int)ErrorCode.VFW_E_DVD_STATE_WRONG_DISC:
                    return ("VFW_E_DVD_STATE_WRONG_DISC");
                case (int)ErrorCode.VFW_E_DVD_INCOMPATIBLE_REGION:
                    return ("VFW_E_DVD_INCOMPATIBLE_REGION");
                case (int)ErrorCode.VFW_E_DVD_NO_ATTRIBUTES:
                    return ("VFW_E_DVD_NO_ATTRIBUTES");
                case (int)ErrorCode.VFW_E_DVD_NO_GOUP_PGC:
                    return ("VFW_E_DVD_NO_GOUP_PGC");
                case (int)ErrorCode.VFW_E_DVD_LOW_PARENTAL_LEVEL:
                    return ("VFW_E_DVD_LOW_PARENTAL_LEVEL");
                case (int)ErrorCode.VFW_E_DVD_NOT_IN_KARAOKE_MODE:
                    return ("VFW_E_DVD_NOT_IN_KARAOKE_MODE");
                case (int)ErrorCode.VFW_E_FRAME_STEP_UNSUPPORTED:
                    return ("VFW_E_FRAME_STEP_UNSUPPORTED");
                case (int)ErrorCode.VFW_E_DVD_STREAM_DISABLED:
                    return ("VFW_E_DVD_STREAM_DISABLED");
                case (int)ErrorCode.VFW_E_DVD_TITLE_UNKNOWN:
                    return ("VFW_E_DVD_TITLE_UNKNOWN");
                case (int)ErrorCode.VFW_E_DVD_INVALID_DISC:
                    return ("VFW_E_DVD_INVALID_DISC");
                case (int)ErrorCode.VFW_E_DVD_NO_RESUME_INFORMATION:
                    return ("VFW_E_DVD_NO_RESUME_INFORMATION");
                case (int)ErrorCode.VFW_E_PIN_ALREADY_BLOCKED_ON_THIS_THREAD:
                    return ("VFW_E_PIN_ALREADY_BLOCKED_ON_THIS_THREAD");
                case (int)ErrorCode.VFW_E_PIN_ALREADY_BLOCKED:
                    return ("VFW_E_PIN_ALREADY_BLOCKED");
                case (int)ErrorCode.VFW_E_CERTIFICATION_FAILURE:
                    return ("VFW_E_CERTIFICATION_FAILURE");
                case (int)ErrorCode.VFW_E_VMR_NOT_IN_MIXER_MODE:
                    return ("VFW_E_VMR_NOT_IN_MIXER_MODE");
                case (int)ErrorCode.VFW_E_VMR_NO_AP_SUPPLIED:
                    return ("VFW_E_VMR_NO_AP_SUPPLIED");
                case (int)ErrorCode.VFW_E_VMR_NO_DEINTERLACE_HW:
                    return ("VFW_E_VMR_NO_DEINTERLACE_HW");
                case (int)ErrorCode.VFW_E_VMR_NO_PROCAMP_HW:
                    return ("VFW_E_VMR_NO_PROCAMP_HW");
                case (int)ErrorCode.VFW_E_DVD_VMR9_INCOMPATIBLEDEC:
                    return ("VFW_E_DVD_VMR9_INCOMPATIBLEDEC");
                case (int)ErrorCode.S_WARN_OUTPUTRESET:
                    return ("S_WARN_OUTPUTRESET");
                case (int)ErrorCode.E_RENDER_ENGINE_IS_BROKEN:
                    return ("E_RENDER_ENGINE_IS_BROKEN");
                case (int)ErrorCode.E_MUST_INIT_RENDERER:
                    return ("E_MUST_INIT_RENDERER");
                case (int)ErrorCode.E_NOTINTREE:
                    return ("E_NOTINTREE");
                case (int)ErrorCode.E_NOTDETERMINED:
                    return ("E_NOTDETERMINED");
                case (int)ErrorCode.E_NO_TIMELINE:
                    return ("E_NO_TIMELINE");
                // Success codes follow from here on. S_OK is zero, so passing the result of a call
                // that succeeded yields "S_OK", not "Unknown".
                case (int)ErrorCode.S_FALSE:
                    return ("S_FALSE");
                case (int)ErrorCode.S_OK:
                    return ("S_OK");
                case (int)ErrorCode.VFW_S_RESERVED:
                    return ("VFW_S_RESERVED");
                case (int)ErrorCode.VFW_S_RPZA:
                    return ("VFW_S_RPZA");
                case (int)ErrorCode.VFW_S_PARTIAL_RENDER:
                    return ("VFW_S_PARTIAL_RENDER");
                case (int)ErrorCode.VFW_S_VIDEO_NOT_RENDERED:
                    return ("VFW_S_VIDEO_NOT_RENDERED");
                case (int)ErrorCode.VFW_S_AUDIO_NOT_RENDERED:
                    return ("VFW_S_AUDIO_NOT_RENDERED");
                case (int)ErrorCode.VFW_S_MEDIA_TYPE_IGNORED:
                    return ("VFW_S_MEDIA_TYPE_IGNORED");
                case (int)ErrorCode.VFW_S_STATE_INTERMEDIATE:
                    return ("VFW_S_STATE_INTERMEDIATE");
                case (int)ErrorCode.VFW_S_CONNECTIONS_DEFERRED:
                    return ("VFW_S_CONNECTIONS_DEFERRED");
                case (int)ErrorCode.VFW_S_DUPLICATE_NAME:
                    return ("VFW_S_DUPLICATE_NAME");
                case (int)ErrorCode.VFW_S_RESOURCE_NOT_NEEDED:
                    return ("VFW_S_RESOURCE_NOT_NEEDED");
                case (int)ErrorCode.VFW_S_NO_MORE_ITEMS:
                    return ("VFW_S_NO_MORE_ITEMS");
                case (int)ErrorCode.VFW_S_ESTIMATED:
                    return ("VFW_S_ESTIMATED");
                case (int)ErrorCode.VFW_S_SOME_DATA_IGNORED:
                    return ("VFW_S_SOME_DATA_IGNORED");
                case (int)ErrorCode.VFW_S_STREAM_OFF:
                    return ("VFW_S_STREAM_OFF");
                case (int)ErrorCode.VFW_S_CANT_CUE:
                    return ("VFW_S_CANT_CUE");
                case (int)ErrorCode.VFW_S_NOPREVIEWPIN:
                    return ("VFW_S_NOPREVIEWPIN");
                case (int)ErrorCode.VFW_S_DVD_NON_ONE_SEQUENTIAL:
                    return ("VFW_S_DVD_NON_ONE_SEQUENTIAL");
                case (int)ErrorCode.VFW_S_DVD_NOT_ACCURATE:
                    return ("VFW_S_DVD_NOT_ACCURATE");
                case (int)ErrorCode.VFW_S_DVD_CHANNEL_CONTENTS_NOT_AVAILABLE:
                    return ("VFW_S_DVD_CHANNEL_CONTENTS_NOT_AVAILABLE");
                case (int)ErrorCode.VFW_S_NO_STOP_TIME:
                    return ("VFW_S_NO_STOP_TIME");
                // The returned text differs from the enum member name E_BADKEY, so searching logs
                // for the member name will not find this code.
                case (int)ErrorCode.E_BADKEY:
                    return ("VFW_E_BAD_KEY");
            }

            // Any value that matches no case falls through to this, including codes from other
            // facilities and plain Win32 errors, so "Unknown" does not mean the value is invalid.
            return "Unknown";
        }

        /// <summary>
        /// Apply video format to video capture graph
        /// </summary>
        /// <param name="streamConfig">Stream config</param>
        /// <param name="videoCaptureFormat">Video capture device format</param>
        /// <param name="frameRate">Frame rate</param>
        /// <returns>True if format was applied to video capture device</returns>
        public static bool ApplyVideoFormat(IAMStreamConfig streamConfig, VFVideoCaptureFormat videoCaptureFormat, double frameRate)
        {
            // Starts as null so the finally block can tell whether anything was allocated. The
            // early returns for null arguments happen before it is assigned, and the finally block
            // skips the free in that case.
            AMMediaType mediaType = null;
            // Stays false on every path except a SetFormat call that returns exactly zero, so
            // exceptions, unsupported format types and nonzero HRESULTs all report false.
            bool result = false;

            // All work sits inside try so that any exception from marshaling or from the COM call
            // is logged and turned into a false result, not passed on to the caller.
            try
            {
                if (streamConfig == null)
                {
                    return false;
                }

                if (videoCaptureFormat == null)
                {
                    return false;
                }

                // Copies the media type descriptors from the capture format. formatPtr and
                // formatSize are filled in below, once the header has been chosen by format type
                // and the frame duration has been written into it.
                mediaType = new AMMediaType
                {
                    majorType = videoCaptureFormat.MajorType,
                    subType = videoCaptureFormat.SubType,
                    formatType = videoCaptureFormat.FormatType,
                    fixedSizeSamples = videoCaptureFormat.FixedSizeSamples,
                    sampleSize = videoCaptureFormat.SampleSize,
                    temporalCompression = videoCaptureFormat.TemporalCompression
                };

                // Guards the division below. A frame rate of zero (or anything smaller in
                // magnitude than double.Epsilon) is replaced by 1, which gives a frame duration of
                // 10000000, one second in 100-nanosecond units. Negative rates are not caught here
                // and pass through unchanged.
                if (Math.Abs(frameRate) < double.Epsilon)
                {
                    frameRate = 1;
                }

                // AvgTimePerFrame is measured in 100-nanosecond units, so the duration is 10000000
                // divided by frames per second and then rounded. For example, 30 fps gives
                // 333333.33, stored as 333333, and 29.97 fps gives 333666.99, stored as 333667.
                // The value is written into the header held by videoCaptureFormat before that
                // header is marshaled below, so the block passed to SetFormat carries the new
                // rate.
                if (videoCaptureFormat.FormatType == FormatType.VideoInfo)
                {
                    ((VideoInfoHeader)videoCaptureFormat.VIH).AvgTimePerFrame = (long)Math.Round(10000000.0 / frameRate);
                }
                else if (videoCaptureFormat.FormatType == FormatType.VideoInfo2)
                {
                    ((VideoInfoHeader2)videoCaptureFormat.VIH2).AvgTimePerFrame = (long)Math.Round(10000000.0 / frameRate);
                }
                else if (videoCaptureFormat.FormatType == FormatType.Mpeg2Video)
                {
                    // The MPEG-2 and MPEG-1 headers keep the frame duration in an embedded hdr
                    // member rather than at the top level, so the same value is written one level
                    // deeper.
                    videoCaptureFormat.MPEG2.hdr.AvgTimePerFrame = (long)Math.Round(10000000.0 / frameRate);
                }
                else if (videoCaptureFormat.FormatType == FormatType.MpegVideo)
                {
                    videoCaptureFormat.MPEG1.hdr.AvgTimePerFrame = (long)Math.Round(10000000.0 / frameRate);
                }

                // Selects which header to copy into unmanaged memory. Some branches test
                // videoCaptureFormat.FormatType and others test mediaType.formatType, but
                // mediaType.formatType was copied from videoCaptureFormat.FormatType above, so
                // both tests compare the same value. DvInfo is marshaled here even though no frame
                // duration was set for it above, so a DV format is applied with whatever timing
                // its own header already holds.
                if (videoCaptureFormat.FormatType == FormatType.VideoInfo)
                {
                    // Allocates with CoTaskMem because the media type is handed to COM.
                    // DsUtils.FreeAMMediaType in the finally block releases this block, so every
                    // allocation here is paired with that free, including when SetFormat fails or
                    // throws.
                    mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(videoCaptureFormat.VIH));
                    Marshal.StructureToPtr(videoCaptureFormat.VIH, mediaType.formatPtr, true);
                    // formatSize tells the receiving filter how many bytes formatPtr points to. It
                    // must match the marshaled size of the header, or the pin reads past the block
                    // or sees it cut short.
                    mediaType.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader));
                }
                else if (mediaType.formatType == FormatType.VideoInfo2)
                {
                    mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(videoCaptureFormat.VIH2));
                    Marshal.StructureToPtr(videoCaptureFormat.VIH2, mediaType.formatPtr, true);
                    mediaType.formatSize = Marshal.SizeOf(typeof(VideoInfoHeader2));
                }
                else if (mediaType.formatType == FormatType.DvInfo)
                {
                    // The DV branch follows the same allocate, copy and size pattern as the
                    // others, using the DVInfo layout.
                    mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(videoCaptureFormat.DV));
                    Marshal.StructureToPtr(videoCaptureFormat.DV, mediaType.formatPtr, true);
                    mediaType.formatSize = Marshal.SizeOf(typeof(DVInfo));
                }
                else if (videoCaptureFormat.FormatType == FormatType.Mpeg2Video)
                {
                    mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(videoCaptureFormat.MPEG2));
                    Marshal.StructureToPtr(videoCaptureFormat.MPEG2, mediaType.formatPtr, true);
                    mediaType.formatSize = Marshal.SizeOf(typeof(MPEG2VideoInfo));
                }
                else if (videoCaptureFormat.FormatType == FormatType.MpegVideo)
                {
                    // The MPEG-1 branch takes its size from the instance rather than the type. For
                    // a marshaled layout the two give the same byte count.
                    mediaType.formatPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(videoCaptureFormat.MPEG1));
                    Marshal.StructureToPtr(videoCaptureFormat.MPEG1, mediaType.formatPtr, true);
                    mediaType.formatSize = Marshal.SizeOf(videoCaptureFormat.MPEG1);
                }
                else
                {
                    // Any other format type, for example one with no format block at all, is
                    // rejected before SetFormat is called. The finally block still runs and frees
                    // mediaType, whose formatPtr was never set.
                    return false;
                }

                // Set the new formattype for the output pin
                if (streamConfig.SetFormat(mediaType) == 0)
                {
                    // SetFormat returns an HRESULT. Only exactly zero (S_OK) counts as success;
                    // S_FALSE (1) and every failure code leave result false, and
                    // GetErrorCodeAsString can turn such a code into a name if the caller keeps
                    // it.
                    result = true;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged only when a logger exists and is never rethrown, so the
                // caller sees nothing but the false return value.
                if (logger != null)
                {
                    logger.Error(ex.Message, ex);
                }
            }
            finally
            {
                // The finally block runs on every exit from the try, including the early return
                // for an unsupported format. This keeps the CoTaskMem block from leaking no matter
                // which branch was taken.
                if (mediaType != null)
                {
                    DsUtils.FreeAMMediaType(mediaType);
                }
            }

            // Reached after success, after a nonzero SetFormat result, or after a caught
            // exception. Only the first case returns true.
            return result;
        }

        /// <summary>
        /// Letterbox filtergraph (add bars to frame, if required)
        /// </summary>
        /// <param name="screenWidth">Screen width</param>
        /// <param name="screenHeight">Screen height</param>
        /// <param name="srcWidth">Width of source picture</param>
        /// <param name="srcHeight">Height of source picture</param>
        /// <returns>Returns letterboxed area</returns>
        public static Rectangle GetLetterboxCoordinates(int screenWidth, int screenHeight, int srcWidth, int srcHeight)
        {
            // These default to zero. If either screen dimension is negative, the sizing block
            // below is skipped and a zero-size rectangle is placed at the screen center.
            int aw = 0;
            int ah = 0;

            // The zero checks return an empty rectangle at the origin instead of dividing by zero
            // in the ratio calculations below. Source height, source width and both screen
            // dimensions are all checked, in separate steps.
            if (srcHeight == 0)
            {
                return new Rectangle(0, 0, 0, 0);
            }

            if (srcWidth == 0 || screenHeight == 0)
            {
                return new Rectangle(0, 0, 0, 0);
            }

            if (screenWidth == 0)
            {
                return new Rectangle(0, 0, 0, 0);
            }

            // Fits the source inside the screen while keeping its aspect ratio: the side that
            // reaches the screen edge first is set to the full screen size, and the other side is
            // scaled from it.
            if (screenWidth > 0 && screenHeight > 0)
            {
                // A source wider than the screen, in aspect terms, fills the full width and gets
                // bars above and below. For example, a 1920x1080 source on an 800x600 screen gives
                // 1.777 > 1.333, so aw = 800 and ah = round(1080 / 1920 * 800) = 450.
                if (srcWidth / (double)srcHeight > screenWidth / (double)screenHeight)
                {
                    aw = screenWidth;
                    ah = (int)Math.Round(srcHeight / (double)srcWidth * screenWidth);
                }
                else
                {
                    // A source narrower than the screen, or of equal aspect, fills the full height
                    // and gets bars at the sides. For example, a 640x480 source on a 1920x1080
                    // screen gives 1.333 < 1.777, so aw = round(640 / 480 * 1080) = 1440 and ah =
                    // 1080.
                    aw = (int)System.Math.Round(srcWidth / (double)srcHeight * screenHeight);
                    ah = screenHeight;
                }
            }

            // Centers the fitted area by splitting the leftover space evenly. For the 1440x1080
            // area on a 1920x1080 screen, lx = 960 - 720 = 240 and ly = 0. Math.Round rounds
            // halves to even, so a 0.5 offset, such as an 800-wide area on an 801-wide screen,
            // becomes 0.
            int lx = (int)Math.Round((screenWidth / 2.0) - (aw / 2.0));
            int ly = (int)Math.Round((screenHeight / 2.0) - (ah / 2.0));

            return new Rectangle(lx, ly, aw, ah);
        }

        /// <summary>
        /// Get video size
        /// </summary>
        /// <param name="width">Source picture width</param>
        /// <param name="height">Source picture height</param>
        /// <param name="aspectX">Aspect X</param>
        /// <param name="aspectY">Aspect Y</param>
        /// <returns>Returns video size with saved aspect ratio</returns>
        public static Size GetLetterboxVideoSize(int width, int height, float aspectX, float aspectY)
        {
            // The divisions below are floating point, so a zero height or aspectY gives infinity
            // or NaN rather than an exception. A NaN fails both comparisons and sends control to
            // the final else branch.
            var result = new Size();

            // Ratios within 0.1 of each other count as equal, and the source size is returned
            // unchanged. For example, 720x576 (1.25) with a 4:3 aspect (1.333) differs by about
            // 0.083 and is kept as 720x576.
            if (Math.Abs(aspectX / (double)aspectY - width / (double)height) < 0.1)
            {
                return new Size(width, height);
            }
            else
            {
                result = new Size();
                // For positive inputs, one dimension is kept and the other is enlarged, so the
                // result is never smaller than the input, apart from rounding. Here the target
                // aspect is narrower than the frame, so the width is kept and the height grows.
                // For example, 1920x1080 with 4:3 gives height = round(3 / 4 * 1920) = 1440.
                if ((aspectX / (double)aspectY < width / (double)height))
                {
                    result.Width = width;
                    result.Height = (int)Math.Round((double)aspectY / aspectX * width);
                }
                else
                {
                    // The target aspect is at least as wide as the frame, so the height is kept
                    // and the width grows. For example, 720x576 with 16:9 gives width = round(16 /
                    // 9 * 576) = 1024.
                    result.Width = (int)Math.Round((double)aspectX / aspectY * height);
                    result.Height = height;
                }
            }

            return result;
        }
    }
}
