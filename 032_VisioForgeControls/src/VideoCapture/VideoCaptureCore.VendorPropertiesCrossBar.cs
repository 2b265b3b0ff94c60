/*
 * Reads vendor-specific camera settings from the running capture filter, and keeps the crossbar
 * routing table that maps input pins to output pins. The getter asks the filter for its
 * IKsPropertySet, queries one property in the Logitech property set, and turns the raw struct into
 * a pair of objects. It works only after preview or capture has created the source filter. The
 * crossbar methods work on shared lists: crossbarInputPins, crossbarOutputPins, outputPinNames and
 * crossbarConnections. A pin name is turned into an index in those lists, and Connect both records
 * the route on the output pin and appends it to crossbarConnections. Connect is refused while
 * status is Work, and ClearConnections empties the recorded list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;

using VisioForge.Controls.UI;
using VisioForge.Shared;
using DirectShowLib;
using DirectShowLib.BDA;
using VisioForge.MediaFramework.Classes;
using static VisioForge.MediaFramework.Classes.KSLogitech;

using VisioForge.Types;
using VisioForge.Shared.MediaFoundation;
using Accord.Imaging.Filters;
using Newtonsoft.Json.Linq;
using VisioForge.Core;
using Accord.Imaging;
using Serilog;
using MediaFoundation.EVR;

#pragma warning disable IDE1006 // Naming Styles

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore : IVideoCaptureCore
    {
        /// <summary>
        /// New version of the Video_CaptureDevice_VendorProperties_Get() method.
        /// </summary>
        /// <param name="key">Parameter key</param>
        /// <returns>If success, return parameter value (first) and parameter state (second), otherwise null.</returns>
        public Tuple<object, object> Video_CaptureDevice_VendorProperties_Get(VFVideoCaptureVendorAPIKey key)
        {
            // value1 and value2 start as null and stay null for any raw mode the switches below do
            // not map. For example, a face-tracking ulMode of 5 gives (null, null) rather than an
            // error.
            object value1 = null, value2 = null;
            // The property set lives on the DirectShow source filter, which exists only while a
            // graph is built. Calling this before preview or capture gives null, not an exception.
            if (this.videoCaptureSource == null || this.videoCaptureSource.dsVideoIn == null || this.videoCaptureSource.dsVideoIn.Filter == null)
            {
                logger?.Error("You must start preview / capture to set values.");
                return null;
            }

            // The cast is a COM QueryInterface. Drivers that do not expose kernel-streaming
            // properties give null here, and the call returns null.
            IKsPropertySet ksPropertySet = this.videoCaptureSource.dsVideoIn.Filter as IKsPropertySet;
            if (ksPropertySet == null)
            {
                logger?.Error("IKsPropertySet not available for device");
                return null;
            }

            int returned;

            int errorCode;

            // Each case follows the same pattern. It allocates an unmanaged buffer the size of the
            // property struct, copies a default struct into it, calls Get with no instance data,
            // copies the buffer back into a managed struct, and frees the buffer. An unknown key
            // throws ArgumentOutOfRangeException.
            switch (key)
            {
                case VFVideoCaptureVendorAPIKey.LogitechVersion:
                    {
                        KSPROPERTY_LP1_VERSION_S lpVersion = new KSPROPERTY_LP1_VERSION_S();

                        // The buffer is CoTaskMem because IKsPropertySet.Get writes into
                        // caller-owned unmanaged memory. Every exit from this case frees it,
                        // including the early error return.
                        IntPtr pLpVersion = Marshal.AllocCoTaskMem(Marshal.SizeOf(lpVersion));
                        Marshal.StructureToPtr(lpVersion, pLpVersion, true);

                        // A nonzero HRESULT here frees the buffer and returns null at once, so the
                        // error check after the switch never sees this case.
                        errorCode = ksPropertySet.Get(KSLogitech.IID, (int)KSLogitech.KSPROPERTY_LP1_PROPERTY.KSPROPERTY_LP1_VERSION, IntPtr.Zero, 0, pLpVersion, Marshal.SizeOf(lpVersion), out returned);
                        if (errorCode != 0)
                        {
                            Marshal.FreeCoTaskMem(pLpVersion);
                            logger?.Error("Unable to set Logitech Version properties.");
                            return null;
                        }

                        // The driver's data is read back from the unmanaged buffer before it is
                        // freed. Reading it after FreeCoTaskMem would touch released memory.
                        lpVersion = (KSPROPERTY_LP1_VERSION_S)Marshal.PtrToStructure(pLpVersion, typeof(KSPROPERTY_LP1_VERSION_S));

                        // The version comes back as major in the first slot and minor in the
                        // second, for example (2, 1) for a 2.1 firmware property.
                        value1 = lpVersion.usMajor;
                        value2 = lpVersion.usMinor;

                        Marshal.FreeCoTaskMem(pLpVersion);
                    }

                    break;

                case VFVideoCaptureVendorAPIKey.LogitechFaceTracking:
                    {
                        KSPROPERTY_LP1_FACE_TRACKING_S lpFacetracking = new KSPROPERTY_LP1_FACE_TRACKING_S();

                        IntPtr pLpVersion2 = Marshal.AllocCoTaskMem(Marshal.SizeOf(lpFacetracking));
                        Marshal.StructureToPtr(lpFacetracking, pLpVersion2, true);

                        errorCode = ksPropertySet.Get(KSLogitech.IID, (int)KSLogitech.KSPROPERTY_LP1_PROPERTY.KSPROPERTY_LP1_FACE_TRACKING, IntPtr.Zero, 0, pLpVersion2, Marshal.SizeOf(lpFacetracking), out returned);
                        if (errorCode != 0)
                        {
                            Marshal.FreeCoTaskMem(pLpVersion2);
                            logger?.Error("Unable to set Logitech Face Tracking properties.");
                            return null;
                        }

                        lpFacetracking = (KSPROPERTY_LP1_FACE_TRACKING_S)Marshal.PtrToStructure(pLpVersion2, typeof(KSPROPERTY_LP1_FACE_TRACKING_S));

                        // The raw driver mode is mapped to the library enum: 0 gives Disabled, 1
                        // gives Enabled and 2 gives Auto. The second slot stays null for this key.
                        switch (lpFacetracking.ulMode)
                        {
                            case 0:
                                value1 = VFVideoCaptureVendorAPIValueType.Disabled;
                                break;
                            case 1:
                                value1 = VFVideoCaptureVendorAPIValueType.Enabled;
                                break;
                            case 2:
                                value1 = VFVideoCaptureVendorAPIValueType.Auto;
                                break;
                        }

                        Marshal.FreeCoTaskMem(pLpVersion2);
                    }

                    break;

                case VFVideoCaptureVendorAPIKey.LogitechLED:
                    {
                        KSPROPERTY_LP1_LED_S lpLED = new KSPROPERTY_LP1_LED_S();

                        IntPtr pLpVersion2 = Marshal.AllocCoTaskMem(Marshal.SizeOf(lpLED));
                        Marshal.StructureToPtr(lpLED, pLpVersion2, true);

                        errorCode = ksPropertySet.Get(KSLogitech.IID, (int)KSLogitech.KSPROPERTY_LP1_PROPERTY.KSPROPERTY_LP1_LED, IntPtr.Zero, 0, pLpVersion2, Marshal.SizeOf(lpLED), out returned);
                        if (errorCode != 0)
                        {
                            Marshal.FreeCoTaskMem(pLpVersion2);
                            logger?.Error("Unable to set Logitech LED properties.");
                            return null;
                        }

                        lpLED = (KSPROPERTY_LP1_LED_S)Marshal.PtrToStructure(pLpVersion2, typeof(KSPROPERTY_LP1_LED_S));

                        // The LED mode maps 0 to Off, 1 to On, 2 to Auto and 3 to Blink.
                        switch (lpLED.ulMode)
                        {
                            case 0:
                                value1 = VFVideoCaptureVendorAPIValueType.Off;
                                break;
                            case 1:
                                value1 = VFVideoCaptureVendorAPIValueType.On;
                                break;
                            case 2:
                                value1 = VFVideoCaptureVendorAPIValueType.Auto;
                                break;
                            case 3:
                                value1 = VFVideoCaptureVendorAPIValueType.Blink;
                                break;
                        }

                        // The second slot carries the raw blink frequency from the driver,
                        // whatever the mode is.
                        value2 = lpLED.ulFrequency;

                        Marshal.FreeCoTaskMem(pLpVersion2);
                    }

                    break;

                case VFVideoCaptureVendorAPIKey.LogitechFindFace:
                    {
                        KSPROPERTY_LP1_FINDFACE_S findFace = new KSPROPERTY_LP1_FINDFACE_S();

                        IntPtr pLpVersion2 = Marshal.AllocCoTaskMem(Marshal.SizeOf(findFace));
                        Marshal.StructureToPtr(findFace, pLpVersion2, true);

                        errorCode = ksPropertySet.Get(KSLogitech.IID, (int)KSLogitech.KSPROPERTY_LP1_PROPERTY.KSPROPERTY_LP1_FINDFACE, IntPtr.Zero, 0, pLpVersion2, Marshal.SizeOf(findFace), out returned);
                        if (errorCode != 0)
                        {
                            Marshal.FreeCoTaskMem(pLpVersion2);
                            logger?.Error("Unable to set Logitech Find Face properties.");
                            return null;
                        }

                        findFace = (KSPROPERTY_LP1_FINDFACE_S)Marshal.PtrToStructure(pLpVersion2, typeof(KSPROPERTY_LP1_FINDFACE_S));

                        // The first slot gives the find-face mode: 0 is Stop, 1 is Detect and 2 is
                        // Track.
                        switch (findFace.ulMode)
                        {
                            case 0:
                                value1 = VFVideoCaptureVendorAPIValueType.Stop;
                                break;
                            case 1:
                                value1 = VFVideoCaptureVendorAPIValueType.Detect;
                                break;
                            case 2:
                                value1 = VFVideoCaptureVendorAPIValueType.Track;
                                break;
                        }

                        // The second slot maps the reset field as written: 0 gives On, 1 gives Off
                        // and 2 gives ResetNow.
                        switch (findFace.ulReset)
                        {
                            case 0:
                                value2 = VFVideoCaptureVendorAPIValueType.On;
                                break;
                            case 1:
                                value2 = VFVideoCaptureVendorAPIValueType.Off;
                                break;
                            case 2:
                                value2 = VFVideoCaptureVendorAPIValueType.ResetNow;
                                break;
                        }

                        Marshal.FreeCoTaskMem(pLpVersion2);
                    }

                    break;

                case VFVideoCaptureVendorAPIKey.LogitechDigitalZoom:
                    {
                        // get value
                        KSPROPERTY_LP1_DIGITAL_ZOOM_S value = new KSPROPERTY_LP1_DIGITAL_ZOOM_S();

                        // The zoom, pan and tilt cases free their buffer in only one place. They
                        // do not return early on failure, so their errorCode is checked after the
                        // switch.
                        IntPtr ptrTemp = Marshal.AllocCoTaskMem(Marshal.SizeOf(value));
                        Marshal.StructureToPtr(value, ptrTemp, true);
                        errorCode = ksPropertySet.Get(KSLogitech.IID, (int)KSLogitech.KSPROPERTY_LP1_PROPERTY.KSPROPERTY_LP1_DIGITAL_ZOOM, IntPtr.Zero, 0, ptrTemp, Marshal.SizeOf(value), out returned);
                        // The struct is copied back whether or not Get succeeded. When Get fails,
                        // the value taken here is thrown away by the errorCode check after the
                        // switch.
                        value = (KSPROPERTY_LP1_DIGITAL_ZOOM_S)Marshal.PtrToStructure(ptrTemp, typeof(KSPROPERTY_LP1_DIGITAL_ZOOM_S));

                        if (Marshal.SizeOf(ptrTemp) > 0)
                        {
                            Marshal.FreeCoTaskMem(ptrTemp);
                        }

                        // Only the first slot is filled for zoom, pan and tilt, so the second
                        // element of the returned tuple is null.
                        value1 = value.ulZoom;
                    }

                    break;

                case VFVideoCaptureVendorAPIKey.LogitechDigitalPan:
                    {
                        // get value
                        KSPROPERTY_LP1_DIGITAL_PAN_S value = new KSPROPERTY_LP1_DIGITAL_PAN_S();

                        IntPtr ptrTemp = Marshal.AllocCoTaskMem(Marshal.SizeOf(value));
                        Marshal.StructureToPtr(value, ptrTemp, true);
                        errorCode = ksPropertySet.Get(KSLogitech.IID, (int)KSLogitech.KSPROPERTY_LP1_PROPERTY.KSPROPERTY_LP1_DIGITAL_PAN, IntPtr.Zero, 0, ptrTemp, Marshal.SizeOf(value), out returned);
                        value = (KSPROPERTY_LP1_DIGITAL_PAN_S)Marshal.PtrToStructure(ptrTemp, typeof(KSPROPERTY_LP1_DIGITAL_PAN_S));

                        if (Marshal.SizeOf(ptrTemp) > 0)
                        {
                            Marshal.FreeCoTaskMem(ptrTemp);
                        }

                        value1 = value.lPan;
                    }

                    break;

                case VFVideoCaptureVendorAPIKey.LogitechDigitalTilt:
                    {
                        // get value
                        KSPROPERTY_LP1_DIGITAL_TILT_S value = new KSPROPERTY_LP1_DIGITAL_TILT_S();

                        IntPtr ptrTemp = Marshal.AllocCoTaskMem(Marshal.SizeOf(value));
                        Marshal.StructureToPtr(value, ptrTemp, true);
                        errorCode = ksPropertySet.Get(KSLogitech.IID, (int)KSLogitech.KSPROPERTY_LP1_PROPERTY.KSPROPERTY_LP1_DIGITAL_TILT, IntPtr.Zero, 0, ptrTemp, Marshal.SizeOf(value), out returned);
                        value = (KSPROPERTY_LP1_DIGITAL_TILT_S)Marshal.PtrToStructure(ptrTemp, typeof(KSPROPERTY_LP1_DIGITAL_TILT_S));

                        if (Marshal.SizeOf(ptrTemp) > 0)
                        {
                            Marshal.FreeCoTaskMem(ptrTemp);
                        }

                        value1 = value.lTilt;
                    }

                    break;

                default:
                    // The key name is passed as the parameter name, and the rejected key value is
                    // kept in the exception's ActualValue.
                    throw new ArgumentOutOfRangeException("key", key, null);
            }

            // Only the digital zoom, pan and tilt cases can reach this point with a nonzero code.
            // The other cases have already returned null. The code is logged as eight hex digits,
            // for example 0x80070490.
            if (errorCode != 0)
            {
                logger?.Error("IKsPropertySet.Set returns 0x" + errorCode.ToString("x8", CultureInfo.InvariantCulture));
                return null;
            }

            // The tuple always holds both slots, and either may be null as described above.
            return new Tuple<object, object>(value1, value2);
        }

        public void Test()
        {
        }

        /// <summary>
        /// Returns the list of video capture devices.
        /// </summary>
        public List<VideoCaptureDeviceInfo> Video_CaptureDevices()
        {
            // Any exception thrown while reading the device list is swallowed, and an empty list
            // is returned instead.
            try
            {
                return this.mediaDevices.VideoCaptureDevices;
            }
            catch
            {
                return new List<VideoCaptureDeviceInfo>();
            }
        }

        /// <summary>
        /// Clears a list of Pin Connections to be made when starting capture
        /// </summary>
        public void Video_CaptureDevice_CrossBar_ClearConnections()
        {
            // Only the recorded connection list is emptied. The RoutedTo values already written on
            // crossbarOutputPins are left as they are.
            crossbarConnections.Clear();
        }

        /// <summary>
        /// Connects an input to an output pin.
        /// </summary>
        /// <param name="inputPin">Input pin name</param>
        /// <param name="outputPin">Output pin name</param>
        /// <param name="connectRelated">False - connect as is, True - connects in IN-> OUT, OUT related IN</param>
        /// <returns>If success returns true.</returns>
        public bool Video_CaptureDevice_CrossBar_Connect(string inputPin, string outputPin, bool connectRelated)
        {
            bool result;

            VFCrossBarConnections conn;

            // The index found in outputPinNames is used directly to index crossbarOutputPins. The
            // two lists must therefore have the same order and length, or the wrong output pin is
            // changed.
            int outID = this.outputPinNames.IndexOf(outputPin);

            try
            {
                int inID = -1;

                // Routing can only be changed while not in the Work state. The connections are
                // recorded here and not applied to a running graph.
                if (this.Status == VFVideoCaptureStatus.Work)
                {
                    this.logger?.Error(Resources.Resources.You_must_stop_capturing_before_applying_crossbar_parameters);
                    return false;
                }

                if (outID == -1)
                {
                    return false;
                }

                // The input lookup is an exact, case-sensitive name match and stops at the first
                // hit. If two inputs share a name, the lower index wins.
                for (int i = 0; i < this.crossbarInputPins.Count; i++)
                {
                    if (this.crossbarInputPins[i].Name == inputPin)
                    {
                        inID = i;

                        break;
                    }
                }

                if (inID == -1)
                {
                    return false;
                }

                // This stores the routed input as an index, for example 1 when "Video Composite"
                // is the second entry. GetConnectedInputForOutput later reads it back.
                this.crossbarOutputPins[outID].RoutedTo = inID;

                conn = new VFCrossBarConnections
                {
                    InPin = inID,
                    OutPin = outID
                };

                // Entries are appended without a duplicate check. Connecting the same pair twice
                // leaves two identical entries until ClearConnections is called.
                this.crossbarConnections.Add(conn);

                // When connectRelated is true, the first pair is already in crossbarConnections and crossbarOutputPins
                // before the related lookup runs. A later false return or exception leaves that
                // first connection recorded.
                if (!connectRelated)
                {
                    return true;
                }

                string relatedInputPin, relatedOutputPin;
                // The helper works out the paired pins for the given pair, such as the audio route
                // that matches a video route. Its result goes through the same name-to-index
                // lookups as the first pair.
                VideoCaptureDeviceCrossBarGetRelatedMain(inputPin, outputPin, out relatedInputPin, out relatedOutputPin);
                // The related output must also be in outputPinNames. If the helper returns a name
                // that is not in the list, the result is false.
                outID = this.outputPinNames.IndexOf(relatedOutputPin);
                if (outID == -1)
                {
                    return false;
                }

                inID = -1;
                for (int i = 0; i < this.crossbarInputPins.Count; i++)
                {
                    if (this.crossbarInputPins[i].Name != relatedInputPin)
                    {
                        continue;
                    }

                    inID = i;

                    break;
                }

                if (inID == -1)
                {
                    return false;
                }

                // The related route is stored the same way as the first, so a successful related
                // connect adds two entries in total.
                this.crossbarOutputPins[outID].RoutedTo = inID;

                conn = new VFCrossBarConnections
                {
                    InPin = inID,
                    OutPin = outID
                };

                // Any exception in this block is caught below and turned into false, without
                // logging.
                this.crossbarConnections.Add(conn);

                result = true;
            }
            catch
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns connected input pin name for specified output pin.
        /// </summary>
        /// <param name="outputPin">Output pin name</param>
        /// <returns>Input pin name</returns>
        public string Video_CaptureDevice_CrossBar_GetConnectedInputForOutput(string outputPin)
        {
            // An unknown output name gives an empty string instead of an exception.
            int outID = this.outputPinNames.IndexOf(outputPin);
            if (outID == -1)
            {
                return string.Empty;
            }

            try
            {
                // Any indexing failure, such as a RoutedTo value outside crossbarInputPins, is caught
                // and yields an empty string.
                int inputIndex = this.crossbarOutputPins[outID].RoutedTo;
                return this.crossbarInputPins[inputIndex].Name;
            }
            catch
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Returns input pin names for specified output pin.
        /// </summary>
        /// <param name="outputPin">Output pin name</param>
        /// <returns>List of input pin names</returns>
        public List<string> Video_CaptureDevice_CrossBar_GetInputsForOutput(string outputPin)
        {
            // An unknown output name gives a new empty list, so callers can enumerate the result
            // without a null check.
            int outID = this.outputPinNames.IndexOf(outputPin);
            if (outID == -1)
            {
                return new List<string>();
            }

            try
            {
                List<string> result = new List<string>();
                // InputPins lists the inputs this output can be routed from, not only the one
                // currently routed. The names are copied into a new list in that order.
                foreach (VFCrossBarInputPin pin in this.crossbarOutputPins[outID].InputPins)
                {
                    result.Add(pin.Name);
                }

                return result;
            }
            catch
            {
                return new List<string>();
            }
        }

        /// <summary>
        /// Returns related input/output name.
        /// </summary>
        /// <param name="inputPin">Input pin name</param>
        /// <param name="outputPin">Output pin name</param>
        /// <param name="relatedInputPin">Related input pin name</param>
        /// <param name="relatedOutputPin">Related output pin name</param>
        public void Video_CaptureDevice_CrossBar_GetRelated(string inputPin, string outputPin, out string relatedInputPin, out string relatedOutputPin)
        {
            // Both outputs are set to empty before the call, so callers get empty strings rather
            // than unassigned values when the lookup throws.
            relatedInputPin = string.Empty;
            relatedOutputPin = string.Empty;
            try
            {
                string inputPin2, outputPin2;
                // The helper fills temporary locals first. The out parameters change only if it
                // returns normally, so a throw partway through cannot leave one result half
                // updated.
                VideoCaptureDeviceCrossBarGetRelatedMain(inputPin, outputPin, out inputPin2, out outputPin2);
                relatedInputPin = inputPin2;
                relatedOutputPin = outputPin2;
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, so a failed lookup looks the same to
                // the caller as a pair with no related pins.
                if (this.logger != null)
                    this.logger.Error(ex.Message, ex);
            }
        }
    }
}
