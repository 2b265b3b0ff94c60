/*
 * Reports capture progress, drives a DV tape device's transport and checks which DirectShow
 * filters can be created on this machine. The two duration methods read the current position from
 * captureMediaSeeking when it is set, and convert its 100-nanosecond value into frames or
 * milliseconds. The DV transport methods need both videoCaptureSource and dvTransport. DV_GetMode
 * and DV_SendCommand translate between VFDVCommand and ExtTransportModes in mirrored switches, and
 * each has an Async wrapper that runs it on a thread-pool task. Most static Filter_Supported
 * methods build a throwaway filter graph, try to add one filter by CLSID, release the COM objects
 * and report whether that worked.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.Shared;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;
using Serilog;
using Serilog.Events;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;
using VisioForge.Controls.UI.Dialogs;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore, IDisposable
    {
        /// <summary>
        /// Returns the number of frames captured so far, derived from the seeking position and
        /// inputVideoFrameRate. It returns 0 when captureMediaSeeking is null, and also when
        /// reading the position throws, because the outer catch only logs the error.
        /// </summary>
        public long Duration_Frames()
        {
            long res = 0;

            try
            {
                // Without a seeking interface the method skips both the conversion and the
                // NXlHvIh0Gk fallback, so it returns 0.
                if (captureMediaSeeking != null)
                {
                    captureMediaSeeking.GetCurrentPosition(out res);

                    try
                    {
                        // Converts the position into a frame count. The division by 10,000,000
                        // assumes the position is in 100-nanosecond units, and timebase is the
                        // length of one frame in seconds. For example, if inputVideoFrameRate is 25,
                        // timebase is 0.04, and a position of 20,000,000 gives 20,000,000 /
                        // 400,000 = 50 frames.
                        double timebase = 1.0 / inputVideoFrameRate;
                        // The result is rounded to the nearest frame. A position of 20,200,000 at
                        // 25 fps gives 50.5, and Math.Round, which rounds halves to even by
                        // default, turns that into 50.
                        res = (long)Math.Round(res / (timebase * 10000000));
                    }
                    catch (Exception ex)
                    {
                        // A conversion failure is only logged and does not end the method;
                        // execution goes on to the zero check below.
                        logger?.Error(ex, ex.ToString());
                    }

                    // A zero result, whether from a zero position or a failed conversion, is
                    // replaced by NXlHvIh0Gk. Callers never get 0 while captureMediaSeeking is set unless
                    // NXlHvIh0Gk is also 0.
                    if (res == 0)
                    {
                        res = NXlHvIh0Gk;
                    }
                }
            }
            catch (Exception exc)
            {
                logger?.Error(exc, exc.Message);
            }

            return res;
        }

        /// <summary>
        /// Returns the elapsed capture time. When captureMediaSeeking is set, the position is read
        /// from the graph; otherwise the value stored in captureDuration is used.
        /// </summary>
        public TimeSpan Duration_Time()
        {
            long cfsn = 0;

            try
            {
                if (captureMediaSeeking != null)
                {
                    captureMediaSeeking.GetCurrentPosition(out cfsn);
                    // Dividing 100-nanosecond units by 10,000 gives milliseconds. For example,
                    // 20,000,000 becomes 2,000, which TimeSpan.FromMilliseconds below turns into
                    // two seconds. The value passes through an int cast before it is stored back
                    // into the long.
                    cfsn = (int)Math.Round(cfsn / 10000.0);
                }
                else
                {
                    // With no position source, the duration comes from captureDuration instead of the
                    // graph.
                    cfsn = (long)captureDuration.TotalMilliseconds;
                }
            }
            catch (Exception exc)
            {
                // Errors are only logged. The method still returns a TimeSpan built from whatever
                // cfsn holds at that point.
                logger?.Error(exc, "Method Duration_Time: " + exc.Message);
            }

            return TimeSpan.FromMilliseconds(cfsn);
        }

        /// <summary>
        /// Runs DV_GetMode on the thread pool through Task.Run; the result is the same as the
        /// synchronous call.
        /// </summary>
        public Task<VFDVCommand> DV_GetModeAsync()
        {
            return Task.Run(DV_GetMode);
        }

        /// <summary>
        /// Get the transport mode as reported by the remote device
        /// </summary>
        public VFDVCommand DV_GetMode()
        {
            ExtTransportModes localMode;

            // Every path that cannot produce a mode returns Stop: no capture source, no transport,
            // a failed read, or a mode missing from the switch. A Stop result therefore does not
            // prove that the device is stopped.
            if (videoCaptureSource != null)
            {
                if (dvTransport != null)
                {
                    // A result of 0 from get_Mode means the mode was read. Any other value skips
                    // the switch and falls through to Stop.
                    if (dvTransport.get_Mode(out localMode) == 0)
                    {
                        // Maps device modes back to commands as the inverse of DV_SendCommand. For
                        // example, Freeze becomes Pause and RevPlay becomes RWPlay, so for every
                        // mapped pair a command sent and then read back comes out as the same
                        // value.
                        switch (localMode)
                        {
                            case ExtTransportModes.Play:
                                return VFDVCommand.Play;
                            case ExtTransportModes.Stop:
                                return VFDVCommand.Stop;
                            case ExtTransportModes.Freeze:
                                return VFDVCommand.Pause;
                            case ExtTransportModes.Rew:
                                return VFDVCommand.FastRW;
                            case ExtTransportModes.FF:
                                return VFDVCommand.FastForward;
                            case ExtTransportModes.Step:
                                return VFDVCommand.StepForward;
                            case ExtTransportModes.StepRev:
                                return VFDVCommand.StepReverse;
                            case ExtTransportModes.PlayFastestFwd:
                                return VFDVCommand.PlayFastestFwd;
                            case ExtTransportModes.PlaySlowestFwd:
                                return VFDVCommand.PlaySlowestFwd;
                            case ExtTransportModes.PlayFastestRev:
                                return VFDVCommand.PlayFastestRev;
                            case ExtTransportModes.PlaySlowestRev:
                                return VFDVCommand.PlaySlowestRev;
                            case ExtTransportModes.Record:
                                return VFDVCommand.Record;
                            case ExtTransportModes.RecordFreeze:
                                return VFDVCommand.RecPause;
                            case ExtTransportModes.PlaySlowFwd6:
                                return VFDVCommand.PlaySlowFwd6;
                            case ExtTransportModes.PlaySlowFwd5:
                                return VFDVCommand.PlaySlowFwd5;
                            case ExtTransportModes.PlaySlowFwd4:
                                return VFDVCommand.PlaySlowFwd4;
                            case ExtTransportModes.PlaySlowFwd3:
                                return VFDVCommand.PlaySlowFwd3;
                            case ExtTransportModes.PlaySlowFwd2:
                                return VFDVCommand.PlaySlowFwd2;
                            case ExtTransportModes.PlaySlowFwd1:
                                return VFDVCommand.PlaySlowFwd1;
                            case ExtTransportModes.PlayFastFwd1:
                                return VFDVCommand.PlayFastFwd1;
                            case ExtTransportModes.PlayFastFwd2:
                                return VFDVCommand.PlayFastFwd2;
                            case ExtTransportModes.PlayFastFwd3:
                                return VFDVCommand.PlayFastFwd3;
                            case ExtTransportModes.PlayFastFwd4:
                                return VFDVCommand.PlayFastFwd4;
                            case ExtTransportModes.PlayFastFwd5:
                                return VFDVCommand.PlayFastFwd5;
                            case ExtTransportModes.PlayFastFwd6:
                                return VFDVCommand.PlayFastFwd6;
                            case ExtTransportModes.PlaySlowRev6:
                                return VFDVCommand.PlaySlowRev6;
                            case ExtTransportModes.PlaySlowRev5:
                                return VFDVCommand.PlaySlowRev5;
                            case ExtTransportModes.PlaySlowRev4:
                                return VFDVCommand.PlaySlowRev4;
                            case ExtTransportModes.PlaySlowRev3:
                                return VFDVCommand.PlaySlowRev3;
                            case ExtTransportModes.PlaySlowRev2:
                                return VFDVCommand.PlaySlowRev2;
                            case ExtTransportModes.PlaySlowRev1:
                                return VFDVCommand.PlaySlowRev1;
                            case ExtTransportModes.PlayFastRev1:
                                return VFDVCommand.PlayFastRev1;
                            case ExtTransportModes.PlayFastRev2:
                                return VFDVCommand.PlayFastRev2;
                            case ExtTransportModes.PlayFastRev3:
                                return VFDVCommand.PlayFastRev3;
                            case ExtTransportModes.PlayFastRev4:
                                return VFDVCommand.PlayFastRev4;
                            case ExtTransportModes.PlayFastRev5:
                                return VFDVCommand.PlayFastRev5;
                            case ExtTransportModes.PlayFastRev6:
                                return VFDVCommand.PlayFastRev6;
                            case ExtTransportModes.RevPlay:
                                return VFDVCommand.RWPlay;
                            case ExtTransportModes.ReverseFreeze:
                                return VFDVCommand.ReversePause;
                            default:
                                return VFDVCommand.Stop;
                        }
                    }

                    return VFDVCommand.Stop;
                }

                return VFDVCommand.Stop;
            }
            else
            {
                return VFDVCommand.Stop;
            }
        }

        /// <summary>
        /// Thread-pool wrapper around DV_GetTimecode; the task completes with null when there is no
        /// capture source.
        /// </summary>
        public Task<Tuple<TimeSpan, uint>> DV_GetTimecodeAsync()
        {
            return Task.Run(DV_GetTimecode);
        }

        /// <summary>
        /// Get the current timecode from the remote device
        /// </summary>
        /// <returns>Tuple of time &amp; frame</returns>
        public Tuple<TimeSpan, uint> DV_GetTimecode()
        {
            // With no capture source, null is returned instead of a tuple, so callers must check
            // for null before reading the time or the frame.
            if (videoCaptureSource == null)
            {
                return null;
            }

            // The timecode read is handed to the capture source. dvTransport is not checked here,
            // unlike in DV_GetMode and DV_SendCommand.
            Tuple<TimeSpan, uint> res = videoCaptureSource.DVGetTimecode();

            return res;
        }

        /// <summary>
        /// Captures the command in a lambda and runs DV_SendCommand on the thread pool.
        /// </summary>
        public Task<bool> DV_SendCommandAsync(VFDVCommand command)
        {
            return Task.Run(() => DV_SendCommand(command));
        }

        /// <summary>
        /// Sends a transport command to the DV device and returns true only when put_Mode reports
        /// success. It returns false when there is no capture source or no transport, or when the
        /// device rejects the mode.
        /// </summary>
        public bool DV_SendCommand(VFDVCommand command)
        {
            ExtTransportModes mode;

            // The command is translated before the null checks, so the mapping runs even when the
            // method then returns false. Any VFDVCommand value without its own case is sent as
            // Play.
            switch (command)
            {
                case VFDVCommand.Play:
                    mode = ExtTransportModes.Play;
                    break;
                case VFDVCommand.Stop:
                    mode = ExtTransportModes.Stop;
                    break;
                case VFDVCommand.Pause:
                    mode = ExtTransportModes.Freeze;
                    break;
                case VFDVCommand.FastRW:
                    mode = ExtTransportModes.Rew;
                    break;
                case VFDVCommand.FastForward:
                    mode = ExtTransportModes.FF;
                    break;
                case VFDVCommand.StepForward:
                    mode = ExtTransportModes.Step;
                    break;
                case VFDVCommand.StepReverse:
                    mode = ExtTransportModes.StepRev;
                    break;
                case VFDVCommand.PlayFastestFwd:
                    mode = ExtTransportModes.PlayFastestFwd;
                    break;
                case VFDVCommand.PlaySlowestFwd:
                    mode = ExtTransportModes.PlaySlowestFwd;
                    break;
                case VFDVCommand.PlayFastestRev:
                    mode = ExtTransportModes.PlayFastestRev;
                    break;
                case VFDVCommand.PlaySlowestRev:
                    mode = ExtTransportModes.PlaySlowestRev;
                    break;
                case VFDVCommand.Record:
                    mode = ExtTransportModes.Record;
                    break;
                case VFDVCommand.RecPause:
                    mode = ExtTransportModes.RecordFreeze;
                    break;
                case VFDVCommand.PlaySlowFwd6:
                    mode = ExtTransportModes.PlaySlowFwd6;
                    break;
                case VFDVCommand.PlaySlowFwd5:
                    mode = ExtTransportModes.PlaySlowFwd5;
                    break;
                case VFDVCommand.PlaySlowFwd4:
                    mode = ExtTransportModes.PlaySlowFwd4;
                    break;
                case VFDVCommand.PlaySlowFwd3:
                    mode = ExtTransportModes.PlaySlowFwd3;
                    break;
                case VFDVCommand.PlaySlowFwd2:
                    mode = ExtTransportModes.PlaySlowFwd2;
                    break;
                case VFDVCommand.PlaySlowFwd1:
                    mode = ExtTransportModes.PlaySlowFwd1;
                    break;
                case VFDVCommand.PlayFastFwd1:
                    mode = ExtTransportModes.PlayFastFwd1;
                    break;
                case VFDVCommand.PlayFastFwd2:
                    mode = ExtTransportModes.PlayFastFwd2;
                    break;
                case VFDVCommand.PlayFastFwd3:
                    mode = ExtTransportModes.PlayFastFwd3;
                    break;
                case VFDVCommand.PlayFastFwd4:
                    mode = ExtTransportModes.PlayFastFwd4;
                    break;
                case VFDVCommand.PlayFastFwd5:
                    mode = ExtTransportModes.PlayFastFwd5;
                    break;
                case VFDVCommand.PlayFastFwd6:
                    mode = ExtTransportModes.PlayFastFwd6;
                    break;
                case VFDVCommand.PlaySlowRev6:
                    mode = ExtTransportModes.PlaySlowRev6;
                    break;
                case VFDVCommand.PlaySlowRev5:
                    mode = ExtTransportModes.PlaySlowRev5;
                    break;
                case VFDVCommand.PlaySlowRev4:
                    mode = ExtTransportModes.PlaySlowRev4;
                    break;
                case VFDVCommand.PlaySlowRev3:
                    mode = ExtTransportModes.PlaySlowRev3;
                    break;
                case VFDVCommand.PlaySlowRev2:
                    mode = ExtTransportModes.PlaySlowRev2;
                    break;
                case VFDVCommand.PlaySlowRev1:
                    mode = ExtTransportModes.PlaySlowRev1;
                    break;
                case VFDVCommand.PlayFastRev1:
                    mode = ExtTransportModes.PlayFastRev1;
                    break;
                case VFDVCommand.PlayFastRev2:
                    mode = ExtTransportModes.PlayFastRev2;
                    break;
                case VFDVCommand.PlayFastRev3:
                    mode = ExtTransportModes.PlayFastRev3;
                    break;
                case VFDVCommand.PlayFastRev4:
                    mode = ExtTransportModes.PlayFastRev4;
                    break;
                case VFDVCommand.PlayFastRev5:
                    mode = ExtTransportModes.PlayFastRev5;
                    break;
                case VFDVCommand.PlayFastRev6:
                    mode = ExtTransportModes.PlayFastRev6;
                    break;
                case VFDVCommand.RWPlay:
                    mode = ExtTransportModes.RevPlay;
                    break;
                case VFDVCommand.ReversePause:
                    mode = ExtTransportModes.ReverseFreeze;
                    break;
                default:
                    mode = ExtTransportModes.Play;
                    break;
            }

            if (videoCaptureSource == null)
            {
                return false;
            }

            if (dvTransport == null)
            {
                return false;
            }

            // Only a result of exactly 0 counts as success; any other value, including other
            // positive codes, leads to false.
            int hr = dvTransport.put_Mode(mode);

            if (hr == 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Reports whether the filter described by DSFilterInitInfoConsts.VFMatroskaMuxer can be
        /// created, by adding it to a temporary graph. Because the method is static, it can be
        /// called without a capture instance.
        /// </summary>
        public static bool Filter_Supported_Matroska_Muxer()
        {
            bool val = false;

            try
            {
                // The graph exists only for this check. The added filter is released first and the
                // graph after it, both inside the try.
                var fg = (IFilterGraph2)new FilterGraph();
                var res = FilterGraphTools.AddFilterFromClsid(fg, DSFilterInitInfoConsts.VFMatroskaMuxer);
                if (res != null)
                {
                    val = true;
                    Marshal.ReleaseComObject(res);
                }

                Marshal.ReleaseComObject(fg);
            }
            catch
            {
                // Any exception during creation or release, such as a filter that cannot be
                // instantiated, makes the method report false.
                val = false;
            }

            return val;
        }

        /// <summary>
        /// Works like the Matroska check, but builds the filter description from the local CLSID
        /// below with the label EVR.
        /// </summary>
        public static bool Filter_Supported_EVR()
        {
            Guid clsid_evr = new Guid("FA10746C-9B63-4b6c-BC49-FC300EA5F256");

            bool res = false;

            try
            {
                IFilterGraph2 graph = (IFilterGraph2)new FilterGraph();
                var evr = FilterGraphTools.AddFilterFromClsid(graph, new DSFilterInitInfo(clsid_evr, "EVR"));

                if (evr != null)
                {
                    res = true;
                    Marshal.ReleaseComObject(evr);
                }

                Marshal.ReleaseComObject(graph);
            }
            catch
            {
                res = false;
            }

            return res;
        }

        /// <summary>
        /// Same pattern as the EVR check with the VMR9 label. Here the catch returns false directly
        /// instead of setting the flag, which gives the same outcome.
        /// </summary>
        public static bool Filter_Supported_VMR9()
        {
            Guid clsid_vmr9 = new Guid("51b4abf3-748f-4e3b-a276-c828330e926a");

            bool res = false;

            try
            {
                IFilterGraph2 graph = (IFilterGraph2)new FilterGraph();
                var vmr = FilterGraphTools.AddFilterFromClsid(graph, new DSFilterInitInfo(clsid_vmr9, "VMR9"));

                if (vmr != null)
                {
                    res = true;
                    Marshal.ReleaseComObject(vmr);
                }

                Marshal.ReleaseComObject(graph);
            }
            catch
            {
                return false;
            }

            return res;
        }

        /// <summary>
        /// Creating the NVENC encoder filter is not enough to return true. The filter is also asked
        /// through INVEncConfig2, and that call sets both the returned flag and errorCode.
        /// </summary>
        public static bool Filter_Supported_NVENC(out NVENCErrorCode errorCode)
        {
            // errorCode starts as ErrorUnknown and keeps that value when the filter cannot be
            // added or does not implement INVEncConfig2. In both of those cases the method returns
            // false.
            errorCode = NVENCErrorCode.ErrorUnknown;

            bool val = false;
            IBaseFilter nvenc;
            try
            {
                var fg = (IFilterGraph2)new FilterGraph();
                nvenc = FilterGraphTools.AddFilterFromClsid(fg, DSFilterInitInfoConsts.VFH264EncoderNVENC);
                // Because of the null-conditional call, a filter that lacks INVEncConfig2 is
                // released without any check, and val stays false.
                if (nvenc != null)
                {
                    (nvenc as INVEncConfig2)?.CheckNVENCAvailable(out val, out errorCode);
                    Marshal.ReleaseComObject(nvenc);
                }

                Marshal.ReleaseComObject(fg);
            }
            catch
            {
                // An exception returns false, and errorCode holds whatever value was set before
                // the failure.
                return false;
            }

            return val;
        }

        /// <summary>
        /// Unlike the other checks, this one builds no graph and just returns
        /// WindowsMediaSupport.IsCUDAAvailable.
        /// </summary>
        public static bool Filter_Supported_CUDA_H264_Encoder()
        {
            return WindowsMediaSupport.IsCUDAAvailable;
        }
    }
}
