using System;
using System.Runtime.InteropServices;
using System.Threading;
using DirectShowLib;
using VisioForge.Shared.Helpers;
using VisioForge.Shared.WIN32;
using VisioForge.Types;

// ReSharper disable once CheckNamespace
namespace VisioForge.Shared
{
    /// <summary>
    ///     Camera Control
    /// </summary>
    public static class CameraControl
    {
        /// <summary>
        ///     Get camera filter by name
        /// </summary>
        /// <param name="deviceName">Device name</param>
        /// <returns>Video input device</returns>
        /// <exception cref="Exception">Wrong device name</exception>
        public static IBaseFilter GetFilter(string deviceName)
        {
            // Devices are enumerated fresh on every call, so each name-based overload pays the
            // full enumeration and bind cost.
            var devices = DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true);
            IBaseFilter cameraFilter = null;

            foreach (var device in devices)
            {
                // Names are compared exactly and case-sensitively. The first device with a
                // matching name wins, so of two identical cameras only the first listed can be
                // reached by name.
                if (device.Name != deviceName)
                {
                    continue;
                }

                var iid_iBaseFilter = typeof(IBaseFilter).GUID;
                // Binding the moniker creates the filter object. The caller owns the returned
                // reference and must release it, as the name-based overloads do after use.
                device.Mon.BindToObject(null, null, ref iid_iBaseFilter, out var source);

                if (source == null)
                {
                    // A failed bind ends the search instead of trying later devices with the same
                    // name, so the method then throws as if the name were wrong.
                    break;
                }

                cameraFilter = source as IBaseFilter;

                break;
            }

            // The enumerated device list is released here on both the found and the not-found
            // paths, before any throw.
            FilterHelper.Clear(devices);

            if (cameraFilter == null)
            {
                // A missing device and a failed bind both end here, so callers cannot tell them
                // apart.
                throw new Exception("Wrong device name");
            }

            return cameraFilter;
        }

        #region PowerLineFrequency

        /// <summary>
        /// Gets the power line frequency settings of the camera.
        /// </summary>
        /// <param name="deviceName">The name of the video input device.</param>
        /// <param name="value">The power line frequency value (50 Hz or 60 Hz).</param>
        /// <param name="auto">Indicates if the frequency is set to automatic.</param>
        /// <returns>True if successful; otherwise, false.</returns>
        public static bool PowerLineFrequency_Get(string deviceName, out int value, out bool auto)
        {
            var cameraFilter = GetFilter(deviceName);

            var result = PowerLineFrequency_Get(cameraFilter, out value, out auto);

            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        /// <summary>
        /// Gets the power line frequency settings of a camera filter.
        /// </summary>
        /// <param name="cameraFilter">The camera filter.</param>
        /// <param name="value">The power line frequency value (50 Hz or 60 Hz).</param>
        /// <param name="auto">Indicates if the frequency is set to automatic.</param>
        /// <returns>True if successful; otherwise, false.</returns>
        public static bool PowerLineFrequency_Get(IBaseFilter cameraFilter, out int value, out bool auto)
        {
            // The outputs are set before the null check, so they hold 0 and false even when the
            // method throws.
            value = 0;
            auto = false;

            if (cameraFilter == null)
            {
                throw new NullReferenceException("Camera filter is null");
            }

            bool result;

            if (cameraFilter is IKsPropertySet pSet)
            {
                // This is property id 13 within the IAMVideoProcAmp property set. It is sent
                // through IKsPropertySet because this setting is not reached through
                // IAMVideoProcAmp here.
                var useProperty = 13;
                int hr = 0;

                IntPtr p1 = IntPtr.Zero;

                try
                {
                    // Create the KSPropertySet
                    var ksProperty = new KSProperties.KSPROPERTY_VIDEOPROCAMP_S();

                    ksProperty.Property.Set = typeof(IAMVideoProcAmp).GUID;
                    ksProperty.Property.Id = useProperty;

                    // The buffer is twice the struct size. The same pointer is passed as both the
                    // instance data and the property data, so the driver reads the set and id from
                    // it and writes the result back into it.
                    int instanceSize = Marshal.SizeOf(typeof(KSProperties.KSPROPERTY_VIDEOPROCAMP_S)) * 2;

                    // Alloc empty memory
                    p1 = Win32API.AllocAndZeroMemory(instanceSize);
                    // The request header must be written into the buffer before the call, because
                    // the driver reads the property set and id from it.
                    Marshal.StructureToPtr(ksProperty, p1, false);

                    hr = pSet.Get(typeof(IAMVideoProcAmp).GUID, useProperty, p1, instanceSize, p1, instanceSize, out _);

                    // The buffer is read back before the finally block frees it. The outputs are
                    // filled from the buffer whatever hr holds, so they are meaningful only when
                    // the method returns true.
                    ksProperty = Marshal.PtrToStructure<KSProperties.KSPROPERTY_VIDEOPROCAMP_S>(p1);

                    // A raw value of 1 maps to 50 Hz, and any other raw value, including 0, maps
                    // to 60 Hz.
                    value = ksProperty.Value == 1 ? 50 : 60;
                    // Only a flags value of exactly 1 counts as auto. Any other value reads as
                    // manual.
                    auto = ksProperty.Flags == 1;  // 2 is manual
                }
                finally
                {
                    if (p1 != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(p1);
                    }
                }

                // Only S_OK (0) counts as success. Any other HRESULT, including other success
                // codes, gives false.
                if (hr == 0)
                {
                    result = true;
                }
                else
                {
                    // Success but not supported
                    result = false;
                }
            }
            else
            {
                // Filters that do not expose IKsPropertySet give false rather than an exception.
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Sets the power line frequency settings of the camera.
        /// </summary>
        /// <param name="deviceName">The name of the video input device.</param>
        /// <param name="value">The power line frequency value (50 Hz or 60 Hz).</param>
        /// <param name="auto">Indicates whether to set the frequency to automatic.</param>
        /// <returns>True if successful; otherwise, false.</returns>
        public static bool PowerLineFrequency_Set(string deviceName, int value, bool auto)
        {
            var cameraFilter = GetFilter(deviceName);

            var result = PowerLineFrequency_Set(cameraFilter, value, auto);

            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        /// <summary>
        /// Sets the power line frequency settings of a camera filter.
        /// </summary>
        /// <param name="cameraFilter">The camera filter.</param>
        /// <param name="value">The power line frequency value (50 Hz or 60 Hz).</param>
        /// <param name="auto">Indicates whether to set the frequency to automatic.</param>
        /// <returns>True if successful; otherwise, false.</returns>
        public static bool PowerLineFrequency_Set(IBaseFilter cameraFilter, int value, bool auto)
        {
            if (cameraFilter == null)
            {
                throw new NullReferenceException("Camera filter is null");
            }

            bool result;

            if (cameraFilter is IKsPropertySet pSet)
            {
                var useProperty = 13;
                int hr = 0;
                // The auto and manual choice travels in the Flags field of the same struct as the
                // value.
                var flags = auto ? VideoProcAmpFlags.Auto : VideoProcAmpFlags.Manual;

                IntPtr p1 = IntPtr.Zero;

                try
                {
                    // Create the KSPropertySet
                    var ksProperty = new KSProperties.KSPROPERTY_VIDEOPROCAMP_S();

                    ksProperty.Property.Set = typeof(IAMVideoProcAmp).GUID;
                    ksProperty.Property.Id = useProperty;
                    // Exactly 50 is sent as raw 1. Every other input, such as 60 or 0, is sent as
                    // raw 2, so out-of-range values are not rejected.
                    ksProperty.Value = value == 50 ? 1 : 2;
                    ksProperty.Flags = (int)flags;

                    int instanceSize = Marshal.SizeOf(typeof(KSProperties.KSPROPERTY_VIDEOPROCAMP_S)) * 2;

                    // Alloc empty memory
                    p1 = Win32API.AllocAndZeroMemory(instanceSize);
                    // The buffer is zeroed first, so the bytes past the struct in the doubled
                    // allocation reach the driver as zeros.
                    Marshal.StructureToPtr(ksProperty, p1, false);

                    // The same buffer serves as instance and data, matching the layout used by the
                    // getter.
                    hr = pSet.Set(typeof(IAMVideoProcAmp).GUID, useProperty, p1, instanceSize, p1, instanceSize);
                }
                finally
                {
                    if (p1 != IntPtr.Zero)
                    {
                        Marshal.FreeCoTaskMem(p1);
                    }
                }

                if (hr == 0)
                {
                    result = true;
                }
                else
                {
                    // Success but not supported
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        #endregion        

        #region VideoAdjust

        /// <summary>
        /// Adjust video setting (brightness, saturation, etc.)
        /// </summary>
        /// <param name="cameraName">Camera name</param>
        /// <param name="adjustType">Adjustment type</param>
        /// <param name="value">Value</param>
        /// <param name="auto">Auto</param>
        /// <returns>True if if successful</returns>
        public static bool VideoAdjust_Set(string cameraName, VFVideoHardwareAdjustment adjustType, int value, bool auto)
        {
            var cameraFilter = GetFilter(cameraName);

            var result = VideoAdjust_Set(cameraFilter, adjustType, value, auto);

            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        /// <summary>
        /// Adjust video setting (brightness, saturation, etc.)
        /// </summary>
        /// <param name="cameraFilter">Camera filter</param>
        /// <param name="adjustType">Adjustment type</param>
        /// <param name="value">Value</param>
        /// <param name="auto">Auto</param>
        /// <returns>True if if successful</returns>
        /// <exception cref="NullReferenceException">Camera filter is null</exception>
        public static bool VideoAdjust_Set(IBaseFilter cameraFilter, VFVideoHardwareAdjustment adjustType, int value, bool auto)
        {
            // Power line frequency is routed to the property-set path before the null check. A
            // null filter still throws, but from that path.
            if (adjustType == VFVideoHardwareAdjustment.PowerLineFrequency)
            {
                return PowerLineFrequency_Set(cameraFilter, value, auto);
            }

            if (cameraFilter == null)
            {
                throw new NullReferenceException("Camera filter is null");
            }

            bool result;

            if (cameraFilter is IAMVideoProcAmp procAmp)
            {
                // This cast relies on the VFVideoHardwareAdjustment values matching the
                // VideoProcAmpProperty numbers one for one, except PowerLineFrequency, which is
                // handled above.
                VideoProcAmpProperty prop = (VideoProcAmpProperty)adjustType;
                var flags = auto ? VideoProcAmpFlags.Auto : VideoProcAmpFlags.Manual;
                // The value is passed to the driver as is. Range checking is left to the driver,
                // which reports a failure through hr.
                int hr = procAmp.Set(prop, value, flags);

                if (hr == 0)
                {
                    result = true;
                }
                else
                {
                    // Any nonzero HRESULT gives false without an exception.
                    result = false; // success but not supported!
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Get Video Hardware Adjustments
        /// </summary>
        /// <param name="cameraName">Camera name</param>
        /// <param name="adjustType">Adjustment type</param>
        /// <param name="value">Value</param>
        /// <param name="auto">Auto</param>
        /// <returns>True if the operation is successful</returns>
        public static bool VideoAdjust_Get(string cameraName, VFVideoHardwareAdjustment adjustType, out int value, out bool auto)
        {
            var cameraFilter = GetFilter(cameraName);

            var result = VideoAdjust_Get(cameraFilter, adjustType, out value, out auto);

            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        /// <summary>
        /// Get Video Hardware Adjustments
        /// </summary>
        /// <param name="cameraFilter">Camera filter</param>
        /// <param name="adjustType">Adjustment type</param>
        /// <param name="value">Value</param>
        /// <param name="auto">Auto</param>
        /// <returns>True if the operation is successful</returns>
        public static bool VideoAdjust_Get(IBaseFilter cameraFilter, VFVideoHardwareAdjustment adjustType, out int value, out bool auto)
        {
            value = 0;
            auto = false;

            // Power line frequency is read through the property set and not through
            // IAMVideoProcAmp.
            if (adjustType == VFVideoHardwareAdjustment.PowerLineFrequency)
            {
                return PowerLineFrequency_Get(cameraFilter, out value, out auto);
            }

            if (cameraFilter == null)
            {
                throw new NullReferenceException("Camera filter is null");
            }

            bool result;

            if (cameraFilter is IAMVideoProcAmp procAmp)
            {
                VideoProcAmpProperty prop = (VideoProcAmpProperty)adjustType;

                // The value and flags are written even when hr is nonzero, so they are meaningful
                // only when the method returns true.
                int hr = procAmp.Get(prop, out value, out var flags);

                // auto becomes true only when the driver reports the auto bit.
                if ((flags & VideoProcAmpFlags.Auto) != 0)
                {
                    auto = true;
                }

                if (hr == 0)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
            }
            else
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Get Video Hardware Adjustments ranges
        /// </summary>
        /// <param name="cameraFilter">Camera filter</param>
        /// <param name="adjustType">Adjustment type</param>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        /// <param name="steppingDelta">Step value</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="auto">Auto</param>
        /// <returns>True if the operation is successful</returns>
        /// <exception cref="NullReferenceException">Camera filter is null</exception>
        public static bool VideoAdjust_GetRanges(IBaseFilter cameraFilter, VFVideoHardwareAdjustment adjustType, out int min, out int max, out int steppingDelta, out int defaultValue, out bool auto)
        {
            bool result = false;
            min = 0;
            max = 0;
            steppingDelta = 0;
            defaultValue = 0;
            auto = false;

            if (cameraFilter == null)
            {
                throw new NullReferenceException("Camera filter is null");
            }

            // Unlike the getters above, any exception from the driver is swallowed here and
            // surfaces only as false, with the outputs possibly partly filled.
            try
            {
                if (cameraFilter is IAMVideoProcAmp procAmp)
                {
                    // There is no power line frequency branch here, so its ranges are requested
                    // through IAMVideoProcAmp with the same enum cast.
                    VideoProcAmpProperty prop = (VideoProcAmpProperty)adjustType;
                    int hr = procAmp.GetRange(prop, out min, out max, out steppingDelta, out defaultValue, out var flags);

                    // As in VideoAdjust_Get, only the auto capability flag sets auto.
                    if ((flags & VideoProcAmpFlags.Auto) != 0)
                    {
                        auto = true;
                    }

                    if (hr == 0)
                    {
                        result = true;
                    }
                }
            }
            catch (Exception)
            {
            }

            return result;
        }

        /// <summary>
        /// Get Video Hardware Adjustments ranges
        /// </summary>
        /// <param name="cameraName">Camera name</param>
        /// <param name="adjustType">Adjustment type</param>
        /// <param name="min">Min value</param>
        /// <param name="max">Max value</param>
        /// <param name="steppingDelta">Step value</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="auto">Auto</param>
        /// <returns>True if the operation is successful</returns>
        /// <exception cref="NullReferenceException">Camera filter is null</exception>
        public static bool VideoAdjust_GetRanges(string cameraName, VFVideoHardwareAdjustment adjustType, out int min, out int max, out int steppingDelta, out int defaultValue, out bool auto)
        {
            var cameraFilter = GetFilter(cameraName);

            var result = VideoAdjust_GetRanges(cameraFilter, adjustType, out min, out max, out steppingDelta, out defaultValue, out auto);

            // The filter is released only after the call returns. Because the inner overload
            // swallows exceptions, this release is reached unless GetFilter itself throws.
            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        #endregion

        #region CameraControl

        /// <summary>
        /// Get camera control settings
        /// </summary>
        /// <param name="cameraName">Camera name</param>
        /// <param name="property">Camera property</param>
        /// <returns>Camera control settings</returns>
        /// <exception cref="Exception">Unable to get camera control range</exception>
        public static VideoCaptureDeviceCameraControlValue CameraControl_Get(string cameraName, VFCameraControlProperty property)
        {
            var cameraFilter = GetFilter(cameraName);

            var result = CameraControl_Get(cameraFilter, property);

            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        /// <summary>
        /// Get camera control settings
        /// </summary>
        /// <param name="cameraFilter">Camera filter</param>
        /// <param name="property">Camera property</param>
        /// <returns>Camera control settings</returns>
        /// <exception cref="Exception">Unable to get camera control range</exception>
        public static VideoCaptureDeviceCameraControlValue CameraControl_Get(IBaseFilter cameraFilter, VFCameraControlProperty property)
        {
            // There is no null check here. A null filter, like one without IAMCameraControl, gives
            // null rather than an exception, so callers must handle a null result.
            if (!(cameraFilter is IAMCameraControl iCameraControl))
            {
                return null;
            }

            int r = iCameraControl.Get((CameraControlProperty)property, out var value, out CameraControlFlags flags);
            // The cast relies on CameraControlFlags and VFCameraControlFlags sharing the same
            // numeric values.
            var vFlags = (VFCameraControlFlags)flags;

            // Unlike the video adjustment methods, a nonzero HRESULT throws here instead of
            // returning false.
            if (r != 0)
            {
                throw new Exception("Unable to get camera control property. Error code" + r);
            }

            var iCam = new VideoCaptureDeviceCameraControlValue();

            iCam.Value = value;
            iCam.Flags = vFlags;

            // iCameraControl comes from a type check on cameraFilter, not from a separate query.
            iCameraControl = null;

            return iCam;
        }

        /// <summary>
        /// Get camera control values ranges for the specified property
        /// </summary>
        /// <param name="cameraName">Camera name</param>
        /// <param name="property">Camera property</param>
        /// <returns>Ranges object</returns>
        /// <exception cref="Exception">Unable to get camera control range</exception>
        public static VideoCaptureDeviceCameraControlRanges CameraControl_GetRange(string cameraName, VFCameraControlProperty property)
        {
            var cameraFilter = GetFilter(cameraName);

            var result = CameraControl_GetRange(cameraFilter, property);

            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        /// <summary>
        /// Get camera control values ranges for the specified property
        /// </summary>
        /// <param name="cameraFilter">Camera filter</param>
        /// <param name="property">Camera property</param>
        /// <returns>Ranges object</returns>
        /// <exception cref="Exception">Unable to get camera control range</exception>
        public static VideoCaptureDeviceCameraControlRanges CameraControl_GetRange(IBaseFilter cameraFilter, VFCameraControlProperty property)
        {
            // As with CameraControl_Get, an unsupported or null filter gives null and not an
            // exception.
            if (!(cameraFilter is IAMCameraControl iCameraControl))
            {
                return null;
            }

            int r = iCameraControl.GetRange((CameraControlProperty)property, out var minValue, out var maxValue, out var steppingDelta, out var defaultValue, out CameraControlFlags flags);
            var vFlags = (VFCameraControlFlags)flags;

            // Any failure throws, and the message carries the raw HRESULT as a decimal number.
            if (r != 0)
            {
                throw new Exception("Unable to get camera control range. Error code" + r);
            }

            var cvr = new VideoCaptureDeviceCameraControlRanges();

            cvr.Min = minValue;
            cvr.Max = maxValue;
            cvr.Step = steppingDelta;
            cvr.Default = defaultValue;
            cvr.Flags = vFlags;

            iCameraControl = null;

            return cvr;
        }

        /// <summary>
        /// Set the camera control property to the specified value
        /// </summary>
        /// <param name="cameraName">Camera name</param>
        /// <param name="property">Camera property</param>
        /// <param name="value">Camera property value</param>
        public static bool CameraControl_Set(string cameraName, VFCameraControlProperty property, VideoCaptureDeviceCameraControlValue value)
        {
            var cameraFilter = GetFilter(cameraName);

            var result = CameraControl_Set(cameraFilter, property, value);

            Marshal.ReleaseComObject(cameraFilter);

            return result;
        }

        /// <summary>
        /// Set the camera control property to the specified value
        /// </summary>
        /// <param name="cameraFilter">Camera filter</param>
        /// <param name="property">Camera property</param>
        /// <param name="value">Camera property value</param>
        public static bool CameraControl_Set(IBaseFilter cameraFilter, VFCameraControlProperty property, VideoCaptureDeviceCameraControlValue value)
        {
            // Both an unsupported filter and a null value give false without touching the device.
            if (!(cameraFilter is IAMCameraControl iCameraControl) || value == null)
            {
                return false;
            }

            // The flags are passed straight through, so the caller chooses auto or manual through
            // value.Flags.
            int r = iCameraControl.Set((CameraControlProperty)property, value.Value, (CameraControlFlags)value.Flags);

            if (r != 0)
            {
                // A driver failure throws rather than returning false, so callers need both a
                // result check and exception handling.
                throw new Exception("Unable to set camera control property. Error code" + r);
            }

            // Every successful set blocks the calling thread for 500 ms before returning.
            Thread.Sleep(500);

            iCameraControl = null;

            return true;
        }

        #endregion
    }
}
