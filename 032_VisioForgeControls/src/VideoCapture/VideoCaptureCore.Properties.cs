/*
 * Reads and changes vendor-specific camera properties through the DirectShow IKsPropertySet
 * interface of the running video capture filter, and stops capture under a lock. Each vendor
 * method first checks that videoCaptureSource, its dsVideoIn and that input's Filter exist, which
 * only holds while preview or capture runs, and then casts the filter to IKsPropertySet. Each
 * VFVideoCaptureVendorAPIKey maps to a fixed property id within the KSLogitech.IID property set,
 * and that mapping is repeated in the support query and in the setter. Values are passed to the
 * device by marshalling a struct into CoTaskMem memory, handing the pointer and byte size to
 * IKsPropertySet, and freeing it afterwards. Every Async method only wraps its synchronous
 * counterpart in Task.Run.
 */
using System;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using DirectShowLib;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.Controls.VideoCapture
{
    public partial class VideoCaptureCore
    {
        /// <summary>
        /// Asynchronously stops the video capture.
        /// </summary>
        public Task StopAsync() => Task.Run(this.Stop);

        /// <summary>
        /// Stops the video capture.
        /// </summary>
        public void Stop()
        {
            // The isStopping flag is read outside the lock, so a call made while a stop is flagged
            // in progress logs an error and returns at once instead of waiting for that stop to
            // finish.
            if (!this.isStopping)
            {
                // Stop calls that pass the flag check are serialized on stopLock, so StopIntl
                // never runs twice at the same time from this method.
                lock (this.stopLock)
                {
                    this.StopIntl();
                }

                return;
            }

            // The logger is optional; with no logger the rejected call returns silently and the
            // caller gets no sign that nothing was stopped.
            this.logger?.Error("Unable to perform Stop because stopping is in progress.");
            return;
        }

        /// <summary>
        /// Checks for device vendor specific properties asynchronously.
        /// </summary>
        /// <param name="key">Property key.</param>
        /// <returns>Returns get and set support flags for the specified vendor-specific property.</returns>
        /// <remarks>
        /// This method does not throw exception in case of failure, but return <c>null</c> on error.
        /// </remarks>
        public Task<Tuple<bool, bool>> Video_CaptureDevice_VendorProperties_SupportedAsync(VFVideoCaptureVendorAPIKey key)
        {
            // Runs the synchronous check on a thread-pool thread; its null result or an
            // ArgumentOutOfRangeException for an unknown key reaches the caller through the
            // returned task.
            return Task.Run(() => Video_CaptureDevice_VendorProperties_Supported(key));
        }

        /// <summary>
        /// Checks for device vendor specific properties.
        /// </summary>
        /// <param name="key">Property key.</param>
        /// <returns>Returns get support in <see cref="Tuple{T1,T2}.Item1"/> and set support in <see cref="Tuple{T1,T2}.Item2"/>.</returns>
        /// <remarks>
        /// This method does not throw exception in case of failure, but return <c>null</c> on error.
        /// </remarks>
        public Tuple<bool, bool> Video_CaptureDevice_VendorProperties_Supported(VFVideoCaptureVendorAPIKey key)
        {
            // ret collects get support and set support goes into set; they become Item1 and Item2
            // of the result.
            var ret = false;
            var set = false;
            // The capture filter only exists after preview or capture has started, so before that
            // the method returns null rather than a tuple of false values.
            if (this.videoCaptureSource == null || this.videoCaptureSource.dsVideoIn == null
                || this.videoCaptureSource.dsVideoIn.Filter == null)
            {
                this.logger?.Error("You must start preview / capture to set values.");

                return null;
            }

            // Get the property interface
            var propertyFilter = this.videoCaptureSource.dsVideoIn.Filter as IKsPropertySet;
            // The cast on a COM object asks the filter for the interface, and a filter without it
            // yields null here, which is reported as null to the caller.
            if (propertyFilter == null)
            {
                this.logger?.Error("IKsPropertySet not available for device");

                return null;
            }

            int hr;
            KSPropertySupport state;
            // Each key maps to its property id in the KSLogitech.IID set, and these ids must match
            // the ones used in Video_CaptureDevice_VendorProperties_Set for the same keys: version
            // 0, pan 1, tilt 2, zoom 3, face tracking 6, LED 7, find face 8.
            switch (key)
            {
                case VFVideoCaptureVendorAPIKey.LogitechVersion:
                    hr = propertyFilter.QuerySupported(
                        KSLogitech.IID,
                        0,
                        out state);
                    break;

                case VFVideoCaptureVendorAPIKey.LogitechFaceTracking:
                    hr = propertyFilter.QuerySupported(
                        KSLogitech.IID,
                        6,
                        out state);
                    break;

                case VFVideoCaptureVendorAPIKey.LogitechLED:
                    hr = propertyFilter.QuerySupported(
                        KSLogitech.IID,
                        7,
                        out state);
                    break;

                case VFVideoCaptureVendorAPIKey.LogitechFindFace:
                    hr = propertyFilter.QuerySupported(
                        KSLogitech.IID,
                        8,
                        out state);
                    break;

                case VFVideoCaptureVendorAPIKey.LogitechDigitalZoom:
                    hr = propertyFilter.QuerySupported(
                        KSLogitech.IID,
                        3,
                        out state);
                    break;

                case VFVideoCaptureVendorAPIKey.LogitechDigitalPan:
                    hr = propertyFilter.QuerySupported(
                        KSLogitech.IID,
                        1,
                        out state);
                    break;

                case VFVideoCaptureVendorAPIKey.LogitechDigitalTilt:
                    hr = propertyFilter.QuerySupported(
                        KSLogitech.IID,
                        2,
                        out state);
                    break;

                // A key outside the listed ones throws ArgumentOutOfRangeException instead of
                // returning null.
                default:
                    throw new ArgumentOutOfRangeException("key", key, null);
            }

            // QuerySupported returns an HRESULT, and any value other than zero, including positive
            // success codes, is treated as failure and gives null.
            if (hr != 0)
            {
                if (this.logger != null)
                {
                    // The HRESULT is written as eight lowercase hex digits in two's complement
                    // form, so for example hr = -1 is logged as "ffffffff".
                    this.logger?.Error("IKsPropertySet.Set returns 0x" + hr.ToString("x8", CultureInfo.InvariantCulture));
                }

                return null;
            }

            // state is a bitmask and the Get and Set bits are tested independently, so a property
            // can report get without set or the other way round.
            if ((state & KSPropertySupport.Get) == KSPropertySupport.Get)
            {
                ret = true;
            }

            if ((state & KSPropertySupport.Set) == KSPropertySupport.Set)
            {
                set = true;
            }

            // For example a state of Get | Set gives (true, true), while a state of only Get gives
            // (true, false).
            return new Tuple<bool, bool>(ret, set);
        }

        /// <summary>
        /// Gets access to device IKsPropertySet interface asynchronously.
        /// </summary>
        /// <returns>IKsPropertySet object.</returns>
        public Task<object> Video_CaptureDevice_VendorProperties_GetKSPropertySetAsync()
        {
            // Runs the synchronous lookup on a thread-pool thread; the result is null under the
            // same conditions as the synchronous method.
            return Task.Run(() => Video_CaptureDevice_VendorProperties_GetKSPropertySet());
        }

        /// <summary>
        /// Gets access to device IKsPropertySet interface.
        /// </summary>
        /// <returns>IKsPropertySet object.</returns>
        /// <value>
        /// Returns <c>null</c> if failure.
        /// </value>
        /// <remarks>
        /// <para>You must create DMO or COM wrapper around IKsPropertySet interface to use it in .NET.</para>
        /// </remarks>
        public object Video_CaptureDevice_VendorProperties_GetKSPropertySet()
        {
            // Same precondition as the other vendor methods: the filter only exists while preview
            // or capture is running.
            if (this.videoCaptureSource == null || this.videoCaptureSource.dsVideoIn == null
                || this.videoCaptureSource.dsVideoIn.Filter == null)
            {
                this.logger?.Error("You must start preview / capture to set values.");

                return null;
            }

            // Get the property interface
            var propertyFilter = this.videoCaptureSource.dsVideoIn.Filter as IKsPropertySet;
            // A filter that does not expose IKsPropertySet yields null here rather than an
            // exception.
            if (propertyFilter == null)
            {
                this.logger?.Error("IKsPropertySet not available for device");

                return null;
            }

            // The interface is returned as a plain object, so callers must cast it back to
            // IKsPropertySet or their own COM wrapper to call it.
            return propertyFilter;
        }

        /// <summary>
        /// Sets the vendor-specific properties asynchronously.
        /// </summary>
        /// <param name="key">Property key.</param>
        /// <param name="valueType">Property value type.</param>
        /// <param name="value1">Property value 1.</param>
        /// <param name="value2">Property value 2.</param>
        /// <returns><c>true</c> if succeeded.</returns>
        public Task<bool> Video_CaptureDevice_VendorProperties_SetAsync(VFVideoCaptureVendorAPIKey key,
            VFVideoCaptureVendorAPIValueType valueType, object value1, object value2)
        {
            // Runs the synchronous setter on a thread-pool thread; a conversion failure or an
            // unknown key or value type surfaces as an exception from the task.
            return Task.Run(() => Video_CaptureDevice_VendorProperties_Set(key, valueType, value1, value2));
        }

        /// <summary>
        /// Sets the vendor-specific properties.
        /// </summary>
        /// <param name="key">Property key.</param>
        /// <param name="valueType">Property value type.</param>
        /// <param name="value1">Property value 1.</param>
        /// <param name="value2">Property value 2.</param>
        /// <returns><c>true</c> if succeeded.</returns>
        /// <remarks>
        /// <para>Following combination of parameters are supported, <paramref name="value2"/> is always ignored:</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechVersion"/> can't be set, <c>false</c> is returned;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechFaceTracking"/>, <paramref name="valueType"/> = <see cref="VFVideoCaptureVendorAPIValueType.Disabled"/>, <see cref="VFVideoCaptureVendorAPIValueType.Enabled"/> or <see cref="VFVideoCaptureVendorAPIValueType.EnabledResetDefaults"/>, <paramref name="value1"/> ignored;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechLED"/>, <paramref name="valueType"/> = <see cref="VFVideoCaptureVendorAPIValueType.On"/>, <see cref="VFVideoCaptureVendorAPIValueType.Off"/> or <see cref="VFVideoCaptureVendorAPIValueType.Auto"/>, <paramref name="value1"/> ignored;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechLED"/>, <paramref name="valueType"/> = <see cref="VFVideoCaptureVendorAPIValueType.BlinkOn"/>, <paramref name="value1"/> = <see cref="uint"/> frequency of flashing;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechFindFace"/>, <paramref name="valueType"/> = <see cref="VFVideoCaptureVendorAPIValueType.FindFaceOn"/>, <paramref name="value1"/> = <see cref="uint"/> reset value;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechFindFace"/>, <paramref name="valueType"/> = <see cref="VFVideoCaptureVendorAPIValueType.FindFaceOnResetDefaults"/>, <see cref="VFVideoCaptureVendorAPIValueType.FindFaceOff"/>, <see cref="VFVideoCaptureVendorAPIValueType.PanTiltResetNone"/>, <see cref="VFVideoCaptureVendorAPIValueType.PanTiltReset"/> or <see cref="VFVideoCaptureVendorAPIValueType.PanTiltResetDefaults"/>, <paramref name="value1"/> ignored;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechDigitalZoom"/>, <paramref name="valueType"/> ignored, <paramref name="value1"/> = <see cref="uint"/> value to digital zoom;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechDigitalPan"/>, <paramref name="valueType"/> ignored, <paramref name="value1"/> = <see cref="int"/> pan value;</para>
        /// <para>- <paramref name="key"/> = <see cref="VFVideoCaptureVendorAPIKey.LogitechDigitalTilt"/>, <paramref name="valueType"/> ignored, <paramref name="value1"/> = <see cref="int"/> tilt value.</para>
        /// </remarks>
        public bool Video_CaptureDevice_VendorProperties_Set(VFVideoCaptureVendorAPIKey key,
            VFVideoCaptureVendorAPIValueType valueType, object value1, object value2)
        {
            // Setting needs the live capture filter, so before preview or capture this logs and
            // returns false without touching the device.
            if (this.videoCaptureSource == null || this.videoCaptureSource.dsVideoIn == null
                || this.videoCaptureSource.dsVideoIn.Filter == null)
            {
                this.logger?.Error("You must start preview / capture to set values.");

                return false;
            }

            // Get the property interface
            var propertyFilter = this.videoCaptureSource.dsVideoIn.Filter as IKsPropertySet;
            // The cast asks the COM filter for IKsPropertySet; a device without it makes the
            // method return false.
            if (propertyFilter == null)
            {
                this.logger?.Error("IKsPropertySet not available for device");

                return false;
            }

            int hr;
            switch (key)
            {
                // The version property is read-only here, so this key returns false before any
                // memory is allocated or any call is made to the device.
                case VFVideoCaptureVendorAPIKey.LogitechVersion:
                {
                    return false;
                }
                case VFVideoCaptureVendorAPIKey.LogitechFaceTracking:
                {
                    // The face-tracking struct is built from scratch, so every field except ulMode
                    // keeps its default value of zero when it is sent.
                    var faceTrack = new KSLogitech.KSPROPERTY_LP1_FACE_TRACKING_S();

                    // Only the three listed value types are accepted for face tracking; any other
                    // throws before memory is allocated, so nothing needs freeing.
                    switch (valueType)
                    {
                        case VFVideoCaptureVendorAPIValueType.Disabled:
                        {
                            faceTrack.ulMode = 0;
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.Enabled:
                        {
                            faceTrack.ulMode = 1;
                            break;
                        }
                        // This sets the same mode as Enabled, so the device receives identical
                        // data for both value types.
                        case VFVideoCaptureVendorAPIValueType.EnabledResetDefaults:
                        {
                            faceTrack.ulMode = 1;
                            break;
                        }
                        default:
                        {
                            throw new ArgumentOutOfRangeException("valueType", valueType, null);
                        }
                    }

                    // Allocate memory
                    var dataPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(faceTrack));
                    // The struct is copied into unmanaged CoTaskMem memory of exactly
                    // Marshal.SizeOf bytes; Set then gets no instance data (IntPtr.Zero and length
                    // 0) and the data pointer with that same size.
                    Marshal.StructureToPtr(faceTrack, dataPtr, true);

                    // Call the set to change
                    hr = propertyFilter.Set(
                        KSLogitech.IID,
                        6,
                        IntPtr.Zero,
                        0,
                        dataPtr,
                        Marshal.SizeOf(faceTrack));

                    // Clean it up
                    Marshal.FreeCoTaskMem(dataPtr);
                    // The buffer is freed right after Set returns, and hr is checked once after
                    // the switch for every key.
                    break;
                }
                case VFVideoCaptureVendorAPIKey.LogitechLED:
                {
                    // The LED struct also starts zeroed, so ulFrequency is sent as zero for every
                    // value type except BlinkOn.
                    var led = new KSLogitech.KSPROPERTY_LP1_LED_S();

                    switch (valueType)
                    {
                        case VFVideoCaptureVendorAPIValueType.On:
                        {
                            led.ulMode = 1;
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.Off:
                        {
                            led.ulMode = 0;
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.BlinkOn:
                        {
                            led.ulMode = 2;
                            // value1 is converted with the invariant culture, so an int, a uint or
                            // a numeric string such as "5" all work; null converts to 0, while a
                            // negative number or text that is not a number throws.
                            led.ulFrequency = Convert.ToUInt32(value1, CultureInfo.InvariantCulture);
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.Auto:
                        {
                            led.ulMode = 3;
                            break;
                        }
                        default:
                        {
                            throw new ArgumentOutOfRangeException("valueType", valueType, null);
                        }
                    }

                    // Same marshalling pattern as face tracking, with the LED struct size used
                    // both for the allocation and as the data length passed to Set.
                    var dataPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(led));
                    Marshal.StructureToPtr(led, dataPtr, true);

                    hr = propertyFilter.Set(
                        KSLogitech.IID,
                        7,
                        IntPtr.Zero,
                        0,
                        dataPtr,
                        Marshal.SizeOf(led));

                    // The buffer is freed only after Set has returned, because the device reads
                    // the struct from this memory during the call.
                    Marshal.FreeCoTaskMem(dataPtr);
                    break;
                }
                case VFVideoCaptureVendorAPIKey.LogitechFindFace:
                {
                    // Read the current find face settings first
                    var findFace = new KSLogitech.KSPROPERTY_LP1_FINDFACE_S();
                    // Find face is a read-modify-write: the current device values are read first,
                    // so fields that the chosen value type does not touch keep what the device
                    // already had.
                    var dataFindFacePtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(findFace));
                    Marshal.StructureToPtr(findFace, dataFindFacePtr, true);
                    // The struct is copied into the buffer before Get so that the buffer starts
                    // with defined contents; the returned byte count is discarded.
                    var result = propertyFilter.Get(
                        KSLogitech.IID,
                        8,
                        IntPtr.Zero,
                        0,
                        dataFindFacePtr,
                        Marshal.SizeOf(findFace),
                        out _);
                    // On success the buffer now holds the device's values and is copied back into
                    // the managed struct.
                    if (result == 0)
                    {
                        findFace = (KSLogitech.KSPROPERTY_LP1_FINDFACE_S)Marshal.PtrToStructure(
                            dataFindFacePtr,
                            typeof(KSLogitech.KSPROPERTY_LP1_FINDFACE_S));
                    }
                    else
                    {
                        // On failure the buffer is freed before returning, and nothing is written
                        // to the device.
                        Marshal.FreeCoTaskMem(dataFindFacePtr);

                        this.logger?.Error("Unable to set Logitech Find Face properties.");

                        return false;
                    }

                    // The read buffer is no longer needed after the copy back; a second buffer is
                    // allocated for the Set call.
                    Marshal.FreeCoTaskMem(dataFindFacePtr);

                    // Mode cases change only ulMode (FindFaceOn also sets ulReset), and reset
                    // cases change only ulReset. For example, PanTiltReset sets ulReset to 1 while
                    // keeping the ulMode value read from the device.
                    switch (valueType)
                    {
                        case VFVideoCaptureVendorAPIValueType.FindFaceOn:
                        {
                            findFace.ulMode = 1;
                            // value1 is converted with the invariant culture; null gives 0, and a
                            // negative or non-numeric value throws after the read has already
                            // happened.
                            findFace.ulReset = Convert.ToUInt32(value1, CultureInfo.InvariantCulture);
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.FindFaceOnResetDefaults:
                        {
                            findFace.ulMode = 2;
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.FindFaceOff:
                        {
                            findFace.ulMode = 0;
                            break;
                        }
                        // These three cases leave ulMode as read from the device and only pick a
                        // reset value of 0, 1 or 2.
                        case VFVideoCaptureVendorAPIValueType.PanTiltResetNone:
                        {
                            findFace.ulReset = 0;
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.PanTiltReset:
                        {
                            findFace.ulReset = 1;
                            break;
                        }
                        case VFVideoCaptureVendorAPIValueType.PanTiltResetDefaults:
                        {
                            findFace.ulReset = 2;
                            break;
                        }
                        default:
                        {
                            throw new ArgumentOutOfRangeException("valueType", valueType, null);
                        }
                    }

                    // The changed struct is marshalled into a fresh buffer of the same size that
                    // was used for the read.
                    var dataPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(findFace));
                    Marshal.StructureToPtr(findFace, dataPtr, true);
                    // The find-face write uses property id 8, the same id as the read above and
                    // the id used by the support query.
                    hr = propertyFilter.Set(
                        KSLogitech.IID,
                        8,
                        IntPtr.Zero,
                        0,
                        dataPtr,
                        Marshal.SizeOf(findFace));

                    // Freed right after Set returns; the result goes through the shared hr check
                    // below.
                    Marshal.FreeCoTaskMem(dataPtr);
                    break;
                }
                case VFVideoCaptureVendorAPIKey.LogitechDigitalZoom:
                {
                    // Get the digital zoom instance
                    var zoom = new KSLogitech.KSPROPERTY_LP1_DIGITAL_ZOOM_S();
                    // For zoom, pan and tilt the valueType argument plays no part; only value1 is
                    // used.
                    zoom.Header = new KSLogitech.KSPROPERTY_LP1_HEADER();
                    // value1 must convert to an unsigned 32-bit value, so a negative zoom such as
                    // -1 throws OverflowException before anything is allocated.
                    zoom.ulZoom = Convert.ToUInt32(value1, CultureInfo.InvariantCulture);

                    // The header flags are set to zero explicitly before the struct is marshalled.
                    zoom.Header.ulFlags = 0;
                    // Buffer sized from the whole zoom struct, including its header, and passed
                    // with that size to Set on property id 3.
                    var dataZoomPtr = Marshal.AllocCoTaskMem(Marshal.SizeOf(zoom));
                    Marshal.StructureToPtr(zoom, dataZoomPtr, true);

                    hr = propertyFilter.Set(
                        KSLogitech.IID,
                        3,
                        IntPtr.Zero,
                        0,
                        dataZoomPtr,
                        Marshal.SizeOf(zoom));

                    Marshal.FreeCoTaskMem(dataZoomPtr);
                    break;
                }
                case VFVideoCaptureVendorAPIKey.LogitechDigitalPan:
                {
                    var pantilt = new KSLogitech.KSPROPERTY_LP1_DIGITAL_PAN_S();
                    pantilt.Header = new KSLogitech.KSPROPERTY_LP1_HEADER();
                    // Pan is signed, so negative values such as -10 convert without error, unlike
                    // zoom.
                    pantilt.lPan = Convert.ToInt32(value1, CultureInfo.InvariantCulture);

                    pantilt.Header.ulFlags = 0;
                    // Same marshal, Set and free sequence as zoom, using property id 1.
                    var pantiltPtr1 = Marshal.AllocCoTaskMem(Marshal.SizeOf(pantilt));
                    Marshal.StructureToPtr(pantilt, pantiltPtr1, true);
                    hr = propertyFilter.Set(
                        KSLogitech.IID,
                        1,
                        IntPtr.Zero,
                        0,
                        pantiltPtr1,
                        Marshal.SizeOf(pantilt));

                    Marshal.FreeCoTaskMem(pantiltPtr1);
                    break;
                }
                case VFVideoCaptureVendorAPIKey.LogitechDigitalTilt:
                {
                    var pantilt2 = new KSLogitech.KSPROPERTY_LP1_DIGITAL_TILT_S();
                    pantilt2.Header = new KSLogitech.KSPROPERTY_LP1_HEADER();
                    // Tilt is signed like pan; value1 is converted with the invariant culture and
                    // null gives 0.
                    pantilt2.lTilt = Convert.ToInt32(value1, CultureInfo.InvariantCulture);

                    pantilt2.Header.ulFlags = 0;
                    // Same marshal, Set and free sequence, using property id 2 for tilt.
                    var pantiltPtr2 = Marshal.AllocCoTaskMem(Marshal.SizeOf(pantilt2));
                    Marshal.StructureToPtr(pantilt2, pantiltPtr2, true);
                    hr = propertyFilter.Set(
                        KSLogitech.IID,
                        2,
                        IntPtr.Zero,
                        0,
                        pantiltPtr2,
                        Marshal.SizeOf(pantilt2));

                    Marshal.FreeCoTaskMem(pantiltPtr2);
                    break;
                }
                default:
                {
                    throw new ArgumentOutOfRangeException("key", key, null);
                }
            }

            // Any nonzero HRESULT from Set, including positive success codes, is logged in hex and
            // reported as false.
            if (!(hr == 0))
            {
                if (this.logger != null)
                {
                    this.logger?.Error("IKsPropertySet.Set returns 0x" + hr.ToString("x8", CultureInfo.InvariantCulture));
                }

                return false;
            }

            // Only reached when hr is zero, so this always returns true.
            return hr == 0;
        }

        /// <summary>
        /// Gets the vendor-specific property asynchronously.
        /// </summary>
        /// <param name="key">Property key.</param>
        /// <returns><see cref="Tuple{T1,T2}"/> with property values accordingly to documentation.</returns>
        public Task<Tuple<object, object>> Video_CaptureDevice_VendorProperties_GetAsync(VFVideoCaptureVendorAPIKey key)
        {
            // Runs Video_CaptureDevice_VendorProperties_Get on a thread-pool thread and returns
            // its tuple through the task.
            return Task.Run(() => Video_CaptureDevice_VendorProperties_Get(key));
        }
    }
}
