/*
 * Declares the property IDs, mode values and payload layouts of one property set, which is
 * identified by the Guid IID. Every payload struct starts with the same 12-byte header of three
 * uints and then holds that property's values. The types have no behaviour. A caller picks a
 * KSPROPERTY_LP1_PROPERTY member as the ID, then fills or reads the matching struct.
 */
using System;
using System.Runtime.InteropServices;

namespace VisioForge.MediaFramework.Classes
{
    public static class KSLogitech
    {
        public enum LVUVC_LP1_FACE_TRACKING_MODE
        {
            LVUVC_LP1_FACE_TRACKING_MODE_OFF = 0,
            LVUVC_LP1_FACE_TRACKING_MODE_SINGLE = 1,
            LVUVC_LP1_FACE_TRACKING_MODE_MULTIPLE = 2
        }

        /// <summary>
        /// These enum values go into uint fields such as ulMode and ulReset in the payload structs,
        /// so they must be cast before they are assigned.
        /// </summary>
        public enum LVUVC_LP1_FINDFACE_MODE
        {
            LVUVC_LP1_FINDFACE_MODE_NO_CHANGE = 0,
            LVUVC_LP1_FINDFACE_MODE_OFF = 1,
            LVUVC_LP1_FINDFACE_MODE_ON = 2
        }

        public enum LVUVC_LP1_FINDFACE_RESET
        {
            LVUVC_LP1_FINDFACE_RESET_NONE = 0,
            LVUVC_LP1_FINDFACE_RESET_DEFAULT = 1,
            LVUVC_LP1_FINDFACE_RESET_FACE = 2
        }

        public enum LVUVC_LP1_LED_MODE
        {
            LVUVC_LP1_LED_MODE_OFF = 0,
            LVUVC_LP1_LED_MODE_ON = 1,
            LVUVC_LP1_LED_MODE_BLINKING = 2,
            LVUVC_LP1_LED_MODE_AUTO = 3
        }

        public enum KSPROPERTY_LP1_PROPERTY
        {
            KSPROPERTY_LP1_VERSION = 0,
            KSPROPERTY_LP1_DIGITAL_PAN = 1,
            KSPROPERTY_LP1_DIGITAL_TILT = 2,
            KSPROPERTY_LP1_DIGITAL_ZOOM = 3,
            KSPROPERTY_LP1_DIGITAL_PANTILTZOOM = 4,
            KSPROPERTY_LP1_EXPOSURE_TIME = 5,
            KSPROPERTY_LP1_FACE_TRACKING = 6,
            KSPROPERTY_LP1_LED = 7,
            KSPROPERTY_LP1_FINDFACE = 8,
            /// <summary>
            /// LAST repeats FINDFACE's value 8, so it marks the highest ID rather than adding a
            /// property, and one switch can't use both names as cases.
            /// </summary>
            KSPROPERTY_LP1_LAST = 8
        }

        public struct KSPROPERTY_LP1_DIGITAL_PAN_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public int lPan;
        }

        /// <summary>
        /// With no layout attribute, a C# struct is laid out sequentially: 12 header bytes plus 4 +
        /// 4 + 4, 24 bytes in all.
        /// </summary>
        public struct KSPROPERTY_LP1_DIGITAL_PANTILTZOOM_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public int lPan;
            public int lTilt;
            public uint ulZoom;

        }

        public struct KSPROPERTY_LP1_DIGITAL_TILT_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public int lTilt;
        }

        public struct KSPROPERTY_LP1_DIGITAL_ZOOM_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public uint ulZoom;
        }

        public struct KSPROPERTY_LP1_EXPOSURE_TIME_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public uint ulExposureTime;
        }

        public struct KSPROPERTY_LP1_FACE_TRACKING_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public uint ulMode;
        }

        public struct KSPROPERTY_LP1_FINDFACE_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public uint ulMode;
            public uint ulReset;
        }

        public struct KSPROPERTY_LP1_HEADER
        {
            public uint ulFlags;
            public uint ulReserved1;
            public uint ulReserved2;
        }

        public struct KSPROPERTY_LP1_LED_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public uint ulMode;
            public uint ulFrequency;
        }

        /// <summary>
        /// Two 16-bit fields after the 12-byte header give 16 bytes.
        /// </summary>
        public struct KSPROPERTY_LP1_VERSION_S
        {
            public KSPROPERTY_LP1_HEADER Header;
            public UInt16 usMajor;
            public UInt16 usMinor;
        }

        /// <summary>
        /// Identifies the property set that the KSPROPERTY_LP1_PROPERTY IDs belong to.
        /// </summary>
        public static Guid IID = new Guid("CAAE4966-272C-44a9-B792-71953F89DB2B");
    }
}
