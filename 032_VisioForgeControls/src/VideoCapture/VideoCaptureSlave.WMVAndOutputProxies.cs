/*
 * Static helpers on the slave capture class that take their targets typed as object, cast them to
 * a concrete DirectShowLib, Windows Forms or MediaFramework type, and then read one property, set
 * one property or call one method. Results come back as plain bool, int or enum values, or boxed
 * as object for the caller to cast back. The groups cover capture source queries, screen and
 * string helpers, effect and motion settings, WMV encoder setup, tee and pin connection, Decklink
 * and virtual camera output, and display screen settings. None keeps state or checks input, so any
 * call order the wrapped types need is left to callers.
 */
namespace VisioForge.Controls.VideoCapture
{
    #region Namespaces

    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Windows.Forms;

    using DirectShowLib;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;

    #endregion

    /// <summary>
    /// Class for the slave instance of the video capture object.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        /// <summary>
        /// Reads the InPin value of one crossbar connection entry. The argument must be a
        /// VFCrossBarConnections; any other type makes the cast throw InvalidCastException, and
        /// null fails when InPin is read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetCrossBarInPin(object connection)
        {
            return ((MediaFramework.Classes.VFCrossBarConnections)connection).InPin;
        }

        /// <summary>
        /// GetRuntimeValue1 is the first of twelve GetRuntimeValue helpers. Each calls one
        /// parameterless member of AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH and returns its result
        /// typed as object, so the caller must cast it to the type it expects.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue1()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.iYvAl1TEOm();
        }

        /// <summary>
        /// Returns the DVAvailable flag of a DSVideoCaptureSource as a plain bool, so the caller
        /// needs no unboxing step.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetDVAvailable(object source)
        {
            return ((MediaFramework.Classes.DSVideoCaptureSource)source).DVAvailable;
        }

        /// <summary>
        /// Returns the source's dsVideoOutputPin field boxed as object. The helper runs no search
        /// of its own, unlike FindVideoOutputPin below, so it yields whatever the field holds at
        /// the moment of the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetVideoOutputPin(object source)
        {
            return ((MediaFramework.Classes.DSVideoCaptureSource)source).dsVideoOutputPin;
        }

        /// <summary>
        /// Runs the source's FindVideoOutputPin and passes its bool result straight through. The
        /// work of the search, and anything it stores on the source, belongs to
        /// DSVideoCaptureSource.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool FindVideoOutputPin(object source)
        {
            return ((MediaFramework.Classes.DSVideoCaptureSource)source).FindVideoOutputPin();
        }

        /// <summary>
        /// Returns DeviceType as the VFDeviceType enum itself rather than boxed, so callers can
        /// compare it with enum members directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static VisioForge.Types.VFDeviceType GetDeviceType(object source)
        {
            return ((MediaFramework.Classes.DSVideoCaptureSource)source).DeviceType;
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, but bound to the member BAWxgIw513.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue2()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.BAWxgIw513();
        }

        /// <summary>
        /// Gets all screens of the system.
        /// </summary>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetAllScreens()
        {
            // Screen.AllScreens yields a Screen[] with one entry per attached display. Because it
            // is returned as object, callers must cast it back to Screen[] before they can index
            // it or read its Length.
            return System.Windows.Forms.Screen.AllScreens;
        }

        /// <summary>
        /// Returns the DeviceName string of a display, boxed as object. The argument must be a
        /// System.Windows.Forms.Screen, such as one element of the array that GetAllScreens
        /// returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetScreenDeviceName(object screen)
        {
            return ((System.Windows.Forms.Screen)screen).DeviceName;
        }

        /// <summary>
        /// Uses string.Replace, which replaces every ordinal match. For example, ("a-b-c", "-", "")
        /// yields "abc". A null text throws NullReferenceException, a null oldValue throws
        /// ArgumentNullException, an empty oldValue throws ArgumentException, and a null newValue
        /// removes each match.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ReplaceString(object text, object oldValue, object newValue)
        {
            return ((string)text).Replace((string)oldValue, (string)newValue);
        }

        /// <summary>
        /// Convert.ToInt32(string) returns 0 for null instead of throwing. For example, "-3" yields
        /// -3 and " 7 " yields 7, since surrounding whitespace is allowed. Non-numeric text throws
        /// FormatException, and values beyond the Int32 range throw OverflowException. A boxed
        /// number fails the string cast.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConvertToInt32(object text)
        {
            return Convert.ToInt32((string)text);
        }

        /// <summary>
        /// Assigns DisplayIndex on a DSScreenCapture. The helper does no range check, so a negative
        /// index or one past the last display reaches DSScreenCapture unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenCaptureDisplayIndex(object screenCapture, int value)
        {
            ((MediaFramework.Classes.DSScreenCapture)screenCapture).DisplayIndex = value;
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to iukMgOmhN2.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue3()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.iukMgOmhN2();
        }

        /// <summary>
        /// Runs Init on the effects object against the graph. The graph must implement
        /// IFilterGraph2. For a COM object, that cast queries the interface and throws
        /// InvalidCastException if the object lacks it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitVideoEffectsPro(object effects, object graph)
        {
            // The bool from Init is passed through unchanged. Acting on a false result is up to
            // the caller.
            return ((MediaFramework.Classes.DSVideoEffectsPro)effects).Init((DirectShowLib.IFilterGraph2)graph);
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to wkt17G9MlQ.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue4()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.wkt17G9MlQ();
        }

        /// <summary>
        /// The five flags go to SetEnabled in the order they arrive. Swapping two arguments at a
        /// call site changes which flag each SetEnabled parameter receives, and no error is raised.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetVideoEffectsProEnabled(object effects, bool first, bool second, bool third, bool fourth, bool fifth)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).SetEnabled(first, second, third, fourth, fifth);
        }

        /// <summary>
        /// Stores the IntPtr on MotionAppHandle as it is. IntPtr.Zero is passed along like any
        /// other value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMotionAppHandle(object effects, IntPtr value)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).MotionAppHandle = value;
        }

        /// <summary>
        /// Assigns MotionRed on the effects object with no further step.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMotionRed(object effects, bool value)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).MotionRed = value;
        }

        /// <summary>
        /// Assigns MotionCHLEnabled on the effects object as given.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMotionCHLEnabled(object effects, bool value)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).MotionCHLEnabled = value;
        }

        /// <summary>
        /// MotionMatrixWidth takes any int here, including zero or a negative value. Any limit is
        /// enforced only by DSVideoEffectsPro.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMotionMatrixWidth(object effects, int value)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).MotionMatrixWidth = value;
        }

        /// <summary>
        /// Toggles MotionDropFrames, the property that MotionDropFramesThreshold below goes with.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMotionDropFramesEnabled(object effects, bool value)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).MotionDropFrames = value;
        }

        /// <summary>
        /// Assigns MotionDropFramesThreshold without a range check, so any int reaches the effects
        /// object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMotionDropFramesThreshold(object effects, int value)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).MotionDropFramesThreshold = value;
        }

        /// <summary>
        /// The motion setters above each assign one property. This helper instead calls the
        /// Motion_Update method on the same DSVideoEffectsPro instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void UpdateMotion(object effects)
        {
            ((MediaFramework.Classes.DSVideoEffectsPro)effects).Motion_Update();
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to fFqfcTVFyj.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue5()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.fFqfcTVFyj();
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to RBtk7LcAYS.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue6()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.RBtk7LcAYS();
        }

        /// <summary>
        /// DsFindPin.ByDirection walks the filter's pins and counts only those whose direction
        /// matches, starting from zero. For example, index 1 with PinDirection.Output gives the
        /// second output pin. If there are too few matching pins, it gives null. Callers that need
        /// an IPin must cast the boxed result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object FindPinByDirection(object filter, DirectShowLib.PinDirection direction, int index)
        {
            return DirectShowLib.DsFindPin.ByDirection((DirectShowLib.IBaseFilter)filter, direction, index);
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to CJak0HqeNN.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue7()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.CJak0HqeNN();
        }

        /// <summary>
        /// The cast needs exactly List&lt;string&gt;. A List&lt;object&gt; or any other collection
        /// throws InvalidCastException, even if it holds strings. An empty list gives 0.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetStringListCount(object list)
        {
            return ((System.Collections.Generic.List<string>)list).Count;
        }

        /// <summary>
        /// Calls the encoder's parameterless Clear. Whatever it resets is defined by DSWMVEncoder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearWMVEncoder(object encoder)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).Clear();
        }

        /// <summary>
        /// Like every WMV string setter in this class, this one accepts a string or null. Null
        /// passes the cast and is stored as it is, while any other type throws InvalidCastException
        /// before the encoder is touched.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVAudioLanguageId(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).Custom_Audio_rfc1766langid = (string)value;
        }

        /// <summary>
        /// Assigns WMV_Custom_Audio_StreamPresent, the audio flag that matches
        /// SetWMVVideoStreamPresent further down.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVAudioStreamPresent(object encoder, bool value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Audio_StreamPresent = value;
        }

        /// <summary>
        /// Stores the internal profile name text on the encoder as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVInternalProfileName(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Internal_Profile_Name = (string)value;
        }

        /// <summary>
        /// The VFWMVMode value is assigned directly. An integer cast to the enum that names no
        /// defined member is not rejected here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVMode(object encoder, VisioForge.Types.VFWMVMode value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Mode = value;
        }

        /// <summary>
        /// The value must be the profile's text (the encoder keeps its profile as text). Null passes the cast and is
        /// assigned as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVProfile(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMVProfile = (string)value;
        }

        /// <summary>
        /// Calls the encoder's parameterless ApplyParameters. Since it returns nothing, this helper
        /// gives the caller no result to check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplyWMVParameters(object encoder)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).ApplyParameters();
        }

        /// <summary>
        /// Stores the custom audio codec text as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVAudioCodec(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Audio_Codec = (string)value;
        }

        /// <summary>
        /// Stores the custom audio format text as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVAudioFormat(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Audio_Format = (string)value;
        }

        /// <summary>
        /// Assigns the audio VFWMVStreamMode directly. Undefined enum values are not filtered here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVAudioMode(object encoder, VisioForge.Types.VFWMVStreamMode value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Audio_Mode = value;
        }

        /// <summary>
        /// Stores the custom profile language text as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVProfileLanguage(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Profile_Language = (string)value;
        }

        /// <summary>
        /// Stores the custom profile name text as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVProfileName(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Profile_Name = (string)value;
        }

        /// <summary>
        /// The buffer size int is assigned unchecked, so zero and negative values reach the
        /// encoder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoBufferSize(object encoder, int value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Buffer_Size = value;
        }

        /// <summary>
        /// Assigns WMV_Custom_Video_Buffer_UseDefault, the flag that goes with the buffer size set
        /// above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoBufferUseDefault(object encoder, bool value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Buffer_UseDefault = value;
        }

        /// <summary>
        /// Assigns the video VFWMVStreamMode directly, with the same lack of checking as the audio
        /// mode setter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoMode(object encoder, VisioForge.Types.VFWMVStreamMode value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Mode = value;
        }

        /// <summary>
        /// The byte parameter limits the value to 0 through 255 by type alone. Callers holding an
        /// int must convert it first.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoPeakBufferSizeSeconds(object encoder, byte value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_PeakBufferSizeSeconds = value;
        }

        /// <summary>
        /// WMV_Custom_Video_Quality also takes a byte, so 0 through 255 is the only range this
        /// helper can pass.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoQuality(object encoder, byte value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Quality = value;
        }

        /// <summary>
        /// Assigns WMV_Custom_Video_SizeSameAsInput on the encoder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoSizeSameAsInput(object encoder, bool value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_SizeSameAsInput = value;
        }

        /// <summary>
        /// Stores the external profile file name as given. The helper neither checks that the file
        /// exists nor reads it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVExternalProfileFileName(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_External_Profile_File_Name = (string)value;
        }

        /// <summary>
        /// Stores the V8 profile name text as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVV8ProfileName(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_V8_Profile_Name = (string)value;
        }

        /// <summary>
        /// Network_Streaming_WMV_Maximum_Clients takes any int here, including zero or a negative
        /// value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVNetworkMaximumClients(object encoder, int value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).Network_Streaming_WMV_Maximum_Clients = value;
        }

        /// <summary>
        /// Path.GetTempPath returns the current user's temporary folder path, ending in a directory
        /// separator. The result is boxed as object, and a file name can be appended to it
        /// directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetTempPath()
        {
            return System.IO.Path.GetTempPath();
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to wk6kAkwl6b.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue8()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.wk6kAkwl6b();
        }

        /// <summary>
        /// Stores the output file name on the encoder. The helper does not validate the path or
        /// create the file.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVFilename(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).Filename = (string)value;
        }

        /// <summary>
        /// SetWMVVideoPresent and GetWMVVideoPresent below write and read the same VideoPresent
        /// property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoPresent(object encoder, bool value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).VideoPresent = value;
        }

        /// <summary>
        /// Reads VideoPresent back as a plain bool, giving whatever value was last stored on that
        /// encoder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetWMVVideoPresent(object encoder)
        {
            return ((MediaFramework.Classes.DSWMVEncoder)encoder).VideoPresent;
        }

        /// <summary>
        /// Calls ConnectVideoIn with the graph cast to IFilterGraph2 and the pin cast to IPin.
        /// Either cast fails with InvalidCastException if the object lacks that interface.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConnectWMVVideoIn(object encoder, object graph, object pin)
        {
            // The int from ConnectVideoIn is returned unchanged. What its values mean is defined
            // by DSWMVEncoder.
            return ((MediaFramework.Classes.DSWMVEncoder)encoder).ConnectVideoIn((DirectShowLib.IFilterGraph2)graph, (DirectShowLib.IPin)pin);
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to q9GkpWVPMy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue9()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.q9GkpWVPMy();
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to oXVkaovyxG.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue10()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.oXVkaovyxG();
        }

        /// <summary>
        /// Runs Init on a DSInfTee against the graph and returns its bool unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitInfTee(object tee, object graph)
        {
            return ((MediaFramework.Classes.DSInfTee)tee).Init((DirectShowLib.IFilterGraph2)graph);
        }

        /// <summary>
        /// Argument order matters: the first pin is the upstream output and the second is the
        /// downstream input. Connect can insert intermediate filters when the two pins cannot
        /// connect directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConnectPins(object graph, object outputPin, object inputPin)
        {
            // The HRESULT comes back as an int instead of being thrown. Zero means success and
            // negative values mean failure, so the caller must check it.
            return ((DirectShowLib.IFilterGraph2)graph).Connect((DirectShowLib.IPin)outputPin, (DirectShowLib.IPin)inputPin);
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to uj1AcLefTR.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue11()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.uj1AcLefTR();
        }

        /// <summary>
        /// The cast accepts a DSMostSimpleBaseFilter or any class derived from it, so one helper
        /// reads Name for all such filters. The result is returned boxed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFilterName(object filter)
        {
            return ((MediaFramework.Classes.DSMostSimpleBaseFilter)filter).Name;
        }

        /// <summary>
        /// Assigns AudioEnabled on a DSDecklinkRenderer. GetDecklinkAudioEnabled below reads the
        /// same property back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDecklinkAudioEnabled(object renderer, bool value)
        {
            ((MediaFramework.Classes.DSDecklinkRenderer)renderer).AudioEnabled = value;
        }

        #region Decklink output

        /// <summary>
        /// Assigns UseDV on the Decklink renderer.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDecklinkUseDV(object renderer, bool value)
        {
            ((MediaFramework.Classes.DSDecklinkRenderer)renderer).UseDV = value;
        }

        /// <summary>
        /// Assigns the DecklinkBlackToDeckInCapture enum directly, without checking that it is a
        /// defined value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDecklinkBlackToDeckInCapture(object renderer, VisioForge.Types.DecklinkBlackToDeckInCapture value)
        {
            ((MediaFramework.Classes.DSDecklinkRenderer)renderer).BlackToDeckInCapture = value;
        }

        /// <summary>
        /// Assigns the DecklinkDualLinkMode enum directly, without checking that it is a defined
        /// value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetDecklinkDualLinkOutputMode(object renderer, VisioForge.Types.DecklinkDualLinkMode value)
        {
            ((MediaFramework.Classes.DSDecklinkRenderer)renderer).DualLinkOutputMode = value;
        }

        /// <summary>
        /// Runs the renderer's Init against the graph, which must implement IFilterGraph2, and
        /// returns the bool unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitDecklinkRenderer(object renderer, object graph)
        {
            return ((MediaFramework.Classes.DSDecklinkRenderer)renderer).Init((DirectShowLib.IFilterGraph2)graph);
        }

        /// <summary>
        /// Calls InitIntf, which takes no graph, unlike Init and Build in this group. Its bool is
        /// passed through.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitDecklinkInterfaces(object renderer)
        {
            return ((MediaFramework.Classes.DSDecklinkRenderer)renderer).InitIntf();
        }

        /// <summary>
        /// Reads AudioEnabled back as a plain bool from the same renderer instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetDecklinkAudioEnabled(object renderer)
        {
            return ((MediaFramework.Classes.DSDecklinkRenderer)renderer).AudioEnabled;
        }

        /// <summary>
        /// Calls Build with the graph and returns its bool unchanged. Acting on failure is left to
        /// the caller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool BuildDecklinkRenderer(object renderer, object graph)
        {
            return ((MediaFramework.Classes.DSDecklinkRenderer)renderer).Build((DirectShowLib.IFilterGraph2)graph);
        }

        #endregion

        #region Virtual camera rendering

        /// <summary>
        /// Calls the sink's parameterless Clear on a DSVirtualCameraSink.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ClearVirtualCamera(object sink)
        {
            ((MediaFramework.Classes.DSVirtualCameraSink)sink).Clear();
        }

        /// <summary>
        /// Assigns the NetworkStreamer flag on the virtual camera sink.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetVirtualCameraNetworkStreamer(object sink, bool value)
        {
            ((MediaFramework.Classes.DSVirtualCameraSink)sink).NetworkStreamer = value;
        }

        /// <summary>
        /// SetVirtualCameraAudioEnabled and GetVirtualCameraAudioEnabled below use the same
        /// AudioEnabled property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetVirtualCameraAudioEnabled(object sink, bool value)
        {
            ((MediaFramework.Classes.DSVirtualCameraSink)sink).AudioEnabled = value;
        }

        /// <summary>
        /// Calls InitIntf on the sink without a graph and returns its bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitVirtualCameraInterfaces(object sink)
        {
            return ((MediaFramework.Classes.DSVirtualCameraSink)sink).InitIntf();
        }

        /// <summary>
        /// Calls ConnectVideoIn with the graph cast to IFilterGraph2 and the pin cast to IPin. The
        /// int result is returned as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConnectVirtualCameraVideoIn(object sink, object graph, object pin)
        {
            return ((MediaFramework.Classes.DSVirtualCameraSink)sink).ConnectVideoIn((DirectShowLib.IFilterGraph2)graph, (DirectShowLib.IPin)pin);
        }

        /// <summary>
        /// Reads AudioEnabled back as a plain bool.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetVirtualCameraAudioEnabled(object sink)
        {
            return ((MediaFramework.Classes.DSVirtualCameraSink)sink).AudioEnabled;
        }

        /// <summary>
        /// Runs Init on the sink against the graph and returns its bool unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool InitVirtualCamera(object sink, object graph)
        {
            return ((MediaFramework.Classes.DSVirtualCameraSink)sink).Init((DirectShowLib.IFilterGraph2)graph);
        }

        /// <summary>
        /// The audio counterpart of ConnectVirtualCameraVideoIn. It applies the same casts and
        /// returns the int as is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConnectVirtualCameraAudioIn(object sink, object graph, object pin)
        {
            return ((MediaFramework.Classes.DSVirtualCameraSink)sink).ConnectAudioIn((DirectShowLib.IFilterGraph2)graph, (DirectShowLib.IPin)pin);
        }

        #endregion

        /// <summary>
        /// The audio counterpart of ConnectWMVVideoIn on the same DSWMVEncoder. It applies the same
        /// graph and pin casts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int ConnectWMVAudioIn(object encoder, object graph, object pin)
        {
            return ((MediaFramework.Classes.DSWMVEncoder)encoder).ConnectAudioIn((DirectShowLib.IFilterGraph2)graph, (DirectShowLib.IPin)pin);
        }

        /// <summary>
        /// The byte parameter limits WMV_Custom_Audio_PeakBufferSize to 0 through 255.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVAudioPeakBufferSize(object encoder, byte value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Audio_PeakBufferSize = value;
        }

        /// <summary>
        /// Stores the custom profile description text as it is, with null allowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVProfileDescription(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Profile_Description = (string)value;
        }

        /// <summary>
        /// Stores the custom video codec text as it is, with null allowed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoCodec(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Codec = (string)value;
        }

        /// <summary>
        /// The bitrate int is assigned unchecked. Any unit conversion or limit belongs to
        /// DSWMVEncoder.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoBitrate(object encoder, int value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Bitrate = value;
        }

        /// <summary>
        /// The peak bitrate is assigned unchecked. No comparison with the average bitrate happens
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoPeakBitRate(object encoder, int value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_PeakBitRate = value;
        }

        /// <summary>
        /// Assigns WMV_Custom_Video_StreamPresent, the video flag that matches
        /// SetWMVAudioStreamPresent.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoStreamPresent(object encoder, bool value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_StreamPresent = value;
        }

        /// <summary>
        /// The byte parameter limits WMV_Custom_Video_Smoothness to 0 through 255.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoSmoothness(object encoder, byte value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Smoothness = value;
        }

        /// <summary>
        /// Assigns the custom output width unchecked. The helper does not use
        /// SetWMVVideoSizeSameAsInput to decide whether the width applies.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVVideoWidth(object encoder, int value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_Custom_Video_Width = value;
        }

        /// <summary>
        /// Stores the external profile content text, as opposed to the file name set by
        /// SetWMVExternalProfileFileName.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVExternalProfileText(object encoder, object value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).WMV_External_Profile_Text = (string)value;
        }

        /// <summary>
        /// Assigns InputVideoWidth, which is distinct from the custom output width set above.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetWMVInputVideoWidth(object encoder, int value)
        {
            ((MediaFramework.Classes.DSWMVEncoder)encoder).InputVideoWidth = value;
        }

        /// <summary>
        /// Same shape as GetRuntimeValue1, bound to gRckDAv1SF.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetRuntimeValue12()
        {
            return AkmVLeWZ90mUFU5EBH.NxgUrREAIjIbi6kkmH.gRckDAv1SF();
        }

        #region Screen rotation

        /// <summary>
        /// Any int is passed to RotationAngle unchanged, including negative values or values above
        /// 360.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenRotationAngle(object screen, int value)
        {
            ((MediaFramework.Classes.DSScreen)screen).RotationAngle = value;
        }

        #endregion

        #region Screen background

        /// <summary>
        /// System.Drawing.Color is a struct, so a copy of the value is assigned. Color.Empty passes
        /// through like any other color.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenBackgroundColor(object screen, System.Drawing.Color value)
        {
            ((MediaFramework.Classes.DSScreen)screen).BackgroundColor = value;
        }

        #endregion

        #region Screen zoom

        /// <summary>
        /// ZoomRatio takes any int here. Zero or a negative value is not rejected by this helper.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenZoomRatio(object screen, int value)
        {
            ((MediaFramework.Classes.DSScreen)screen).ZoomRatio = value;
        }

        /// <summary>
        /// Assigns the horizontal zoom shift without bounds checking.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenZoomShiftX(object screen, int value)
        {
            ((MediaFramework.Classes.DSScreen)screen).ZoomShiftX = value;
        }

        /// <summary>
        /// Assigns the vertical zoom shift without bounds checking, matching the X version.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenZoomShiftY(object screen, int value)
        {
            ((MediaFramework.Classes.DSScreen)screen).ZoomShiftY = value;
        }

        #endregion

        /// <summary>
        /// DeinterlaceMode is set from text. A non-string argument throws InvalidCastException, and
        /// null is stored as it is.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetScreenDeinterlaceMode(object screen, object value)
        {
            ((MediaFramework.Classes.DSScreen)screen).DeinterlaceMode = (string)value;
        }
    }
}
