/*
 * Static helpers that take loosely typed object arguments, cast each one to the concrete
 * VisioForge, DirectShowLib, WinForms or NLog type it expects, and forward a single property
 * write, read or call. They cover the VFDSPFilter audio effect settings, DirectShow seeking,
 * control and event data, DVD title data and DVD messages, network and category source setup, and
 * pin list and filter cleanup. The class holds no state between calls, so the helpers can be
 * called in any order. When a cast fails, the caller gets an InvalidCastException. A null reaches
 * a member access and throws NullReferenceException, except where it flows into a string or a
 * library call unchanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DirectShowLib;
using DirectShowLib.Dvd;
using NLog;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AudioEffects;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Tools.MediaInfo;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// The value goes straight to the filter with no range check, so the filter decides what
        /// happens to out-of-range values. A non-VFDSPFilter argument throws InvalidCastException
        /// before anything is written, and the same holds for every VFDSPFilter helper below.
        /// </summary>
        internal static void SetDynamicAmplifyAttackTime(object filter, int value)
        {
            ((VFDSPFilter)filter).DynamicAmplify_AttackTime = value;
        }

        /// <summary>
        /// Reads the filter's live value on each call and caches nothing, so repeated calls show
        /// how the amplification changes over time.
        /// </summary>
        internal static double GetDynamicAmplifyCurrentAmplification(object filter)
        {
            return ((VFDSPFilter)filter).DynamicAmplify_CurrentAmplification;
        }

        internal static void SetEchoDelay(object filter, int value)
        {
            ((VFDSPFilter)filter).EchoDelay_Delay = value;
        }

        internal static void SetEchoDelayHighpass(object filter, bool value)
        {
            ((VFDSPFilter)filter).EchoDelay_Highpass = value;
        }

        /// <summary>
        /// The byte parameter limits the delay count to 0 to 255 by type, so a caller holding an
        /// int must narrow it first.
        /// </summary>
        internal static void SetEchoDelayCount(object filter, byte value)
        {
            ((VFDSPFilter)filter).EchoDelay_NumDelays = value;
        }

        internal static void SetEchoDelayAmplitude(object filter, int value)
        {
            ((VFDSPFilter)filter).EchoDelay_DelayAmp = value;
        }

        internal static void SetEchoDelayKillMain(object filter, bool value)
        {
            ((VFDSPFilter)filter).EchoDelay_KillMain = value;
        }

        /// <summary>
        /// Switches the whole VFDSPFilter instance on or off. The per-effect helpers in this file
        /// only change parameters and never toggle this flag.
        /// </summary>
        internal static void SetFilterEnabled(object filter, bool value)
        {
            ((VFDSPFilter)filter).Enabled = value;
        }

        /// <summary>
        /// Takes the same DCFFTSize enum as SetPitchScaleFftSize, so the equalizer and pitch
        /// scaling choose from one set of sizes.
        /// </summary>
        internal static void SetEqualizerFftSize(object filter, DCFFTSize value)
        {
            ((VFDSPFilter)filter).Equalizer_FFTSize = value;
        }

        internal static void SetEqualizerSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).Equalizer_Separate = value;
        }

        /// <summary>
        /// The band index is passed through unchecked, so an index outside the filter's band count
        /// gets whatever the filter does with it.
        /// </summary>
        internal static int GetEqualizerBand(object filter, int band)
        {
            return ((VFDSPFilter)filter).GetEqualizer_Band(band);
        }

        /// <summary>
        /// Same unchecked band index as GetEqualizerBand. The value is the band's new level as the
        /// filter understands it.
        /// </summary>
        internal static void SetEqualizerBand(object filter, int band, int value)
        {
            ((VFDSPFilter)filter).SetEqualizer_Band(band, value);
        }

        /// <summary>
        /// The preset must be a string. Any other type throws InvalidCastException before the
        /// filter is touched, while null casts cleanly and reaches SetEqualizer_Preset as null.
        /// </summary>
        internal static void ApplyEqualizerPreset(object filter, object preset)
        {
            ((VFDSPFilter)filter).SetEqualizer_Preset((string)preset);
        }

        internal static void SetFlangerDelay2(object filter, float value)
        {
            ((VFDSPFilter)filter).Flanger_Delay = value;
        }

        internal static void SetFlangerPhaseInvert(object filter, bool value)
        {
            ((VFDSPFilter)filter).Flanger_PhaseInvert = value;
        }

        internal static void SetFlangerFrequency(object filter, float value)
        {
            ((VFDSPFilter)filter).Flanger_Frequency = value;
        }

        internal static void SetFlangerSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).Flanger_Separate = value;
        }

        internal static void SetHighPassCutOff(object filter, int value)
        {
            ((VFDSPFilter)filter).HighPass_CutOff = value;
        }

        internal static void SetHighPassSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).HighPass_Separate = value;
        }

        internal static void SetLowPassCutOff(object filter, int value)
        {
            ((VFDSPFilter)filter).LowPass_CutOff = value;
        }

        internal static void SetLowPassSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).LowPass_Separate = value;
        }

        internal static void SetNotchCutOff(object filter, int value)
        {
            ((VFDSPFilter)filter).Notch_CutOff = value;
        }

        internal static void SetNotchSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).Notch_Separate = value;
        }

        internal static void SetParametricEqFrequency(object filter, float value)
        {
            ((VFDSPFilter)filter).ParametricEQ_Frequency = value;
        }

        internal static void SetParametricEqGain(object filter, float value)
        {
            ((VFDSPFilter)filter).ParametricEQ_Gain = value;
        }

        internal static void SetParametricEqSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).ParametricEQ_Separate = value;
        }

        internal static void SetParametricEqQ(object filter, float value)
        {
            ((VFDSPFilter)filter).ParametricEQ_Q = value;
        }

        internal static void SetPhaseInvert(object filter, bool value)
        {
            ((VFDSPFilter)filter).PhaseInvert_Invert = value;
        }

        internal static void SetPhaseInvertSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).PhaseInvert_Separate = value;
        }

        /// <summary>
        /// The stage count, depth, feedback and dry/wet ratio helpers of the phaser all take bytes,
        /// which limits each of them to 0 to 255 by type.
        /// </summary>
        internal static void SetPhaserStages(object filter, byte value)
        {
            ((VFDSPFilter)filter).Phaser_Stages = value;
        }

        internal static void SetPhaserSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).Phaser_Separate = value;
        }

        internal static void SetPhaserDepth(object filter, byte value)
        {
            ((VFDSPFilter)filter).Phaser_Depth = value;
        }

        internal static void SetPhaserFeedback(object filter, byte value)
        {
            ((VFDSPFilter)filter).Phaser_Feedback = value;
        }

        internal static void SetPhaserFrequency(object filter, float value)
        {
            ((VFDSPFilter)filter).Phaser_Frequency = value;
        }

        internal static void SetPhaserStartPhase(object filter, float value)
        {
            ((VFDSPFilter)filter).Phaser_StartPhase = value;
        }

        internal static void SetPhaserDryWetRatio(object filter, byte value)
        {
            ((VFDSPFilter)filter).Phaser_DryWetRatio = value;
        }

        internal static void SetPitchScalePitch(object filter, int value)
        {
            ((VFDSPFilter)filter).PitchScale_Pitch = value;
        }

        internal static void SetPitchScaleQuality(object filter, byte value)
        {
            ((VFDSPFilter)filter).PitchScale_Quality = value;
        }

        internal static void SetPitchScaleSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).PitchScale_Separate = value;
        }

        internal static void SetPitchScaleFftSize(object filter, DCFFTSize value)
        {
            ((VFDSPFilter)filter).PitchScale_FFTSize = value;
        }

        /// <summary>
        /// The channel selector is a byte and is written as given, with no check against the
        /// stream's real channel count.
        /// </summary>
        internal static void SetChannel(object filter, byte value)
        {
            ((VFDSPFilter)filter).Channel = value;
        }

        internal static void SetSound3DVolume(object filter, int value)
        {
            ((VFDSPFilter)filter).Sound3D_Volume = value;
        }

        internal static void SetTempo(object filter, int value)
        {
            ((VFDSPFilter)filter).Tempo_Tempo = value;
        }

        internal static void SetTrebleEnhancerVolume(object filter, int value)
        {
            ((VFDSPFilter)filter).TrebleEnhancer_Volume = value;
        }

        internal static void SetTrebleEnhancerFrequency(object filter, int value)
        {
            ((VFDSPFilter)filter).TrebleEnhancer_Frequency = value;
        }

        internal static void SetTrebleEnhancerSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).TrebleEnhancer_Separate = value;
        }

        internal static void SetTrueBassFrequency(object filter, int value)
        {
            ((VFDSPFilter)filter).TrueBass_Frequency = value;
        }

        internal static void SetTrueBassSeparate(object filter, bool value)
        {
            ((VFDSPFilter)filter).TrueBass_Separate = value;
        }

        internal static void SetTrueBassVolume(object filter, int value)
        {
            ((VFDSPFilter)filter).TrueBass_Volume = value;
        }

        /// <summary>
        /// Returns the HRESULT from IMediaSeeking.SetTimeFormat instead of throwing. A negative
        /// value means the format was refused, so callers must check the sign themselves.
        /// </summary>
        internal static int SetMediaSeekingTimeFormat(object mediaSeeking, Guid format)
        {
            return ((IMediaSeeking)mediaSeeking).SetTimeFormat(format);
        }

        /// <summary>
        /// The event interface comes back typed as object so it can be passed on to other
        /// object-typed helpers without the caller naming the DirectShowLib type.
        /// </summary>
        internal static object GetMediaEventEx(object eventWorker)
        {
            return ((VFEventWorker)eventWorker).MediaEventEx;
        }

        /// <summary>
        /// Reading Control.Handle creates the window handle if the control does not have one yet,
        /// so this call can force handle creation.
        /// </summary>
        internal static IntPtr GetControlHandle(object control)
        {
            return ((Control)control).Handle;
        }

        /// <summary>
        /// Each resource getter returns generated resource text as object, looked up through the
        /// generated Resources class for the current UI culture.
        /// </summary>
        internal static object GetUnableToAddGraphBuilderMessage()
        {
            return Resources.Resources.Unable_to_add_graph_builde;
        }

        internal static void LogError(object logger, object message)
        {
            ((Logger)logger).Error((string)message);
        }

        /// <summary>
        /// Gives the DirectShow event code from the wrapper's event arguments, so callers can
        /// branch on event type without casting themselves.
        /// </summary>
        internal static EventCode GetEventCode(object eventArgs)
        {
            return ((DSEventCodeEventArgs)eventArgs).EventCode;
        }

        /// <summary>
        /// Converts through DsLong's conversion from long. For example, with the media time format
        /// of 100-nanosecond units, 10,000,000 becomes a DsLong for one second.
        /// </summary>
        internal static object ToDsLong(long value)
        {
            return (DsLong)value;
        }

        /// <summary>
        /// The casts here are reference casts, so current and stop must already be DsLong objects,
        /// such as values from ToDsLong. A boxed long throws InvalidCastException, because a cast
        /// from object never applies user-defined conversions. The HRESULT is returned unchecked.
        /// </summary>
        internal static int SetMediaSeekingPositions(object mediaSeeking, object current, AMSeekingSeekingFlags currentFlags, object stop, AMSeekingSeekingFlags stopFlags)
        {
            return ((IMediaSeeking)mediaSeeking).SetPositions((DsLong)current, currentFlags, (DsLong)stop, stopFlags);
        }

        /// <summary>
        /// The title number is passed to DVD_Fill_Title_Info unchanged, with no range check here.
        /// </summary>
        internal static void FillDvdTitleInfo(object mediaInfo, int title)
        {
            ((MediaInfoNV)mediaInfo).DVD_Fill_Title_Info(title);
        }

        internal static int GetDvdSourceResolutionY(object mediaInfo)
        {
            return ((MediaInfoNV)mediaInfo).DVD_Title_MainAttributes_VideoAttributes_SourceResolutionY;
        }

        /// <summary>
        /// Only the width is set here. The height has its own helper, SetScreenVideoInHeight.
        /// </summary>
        internal static void SetScreenVideoInWidth(object screen, int value)
        {
            ((DSScreenRenderer)screen).VideoInWidth = value;
        }

        internal static IntPtr GetEventParam1(object eventArgs)
        {
            return ((DSEventCodeEventArgs)eventArgs).Param1;
        }

        /// <summary>
        /// The graph is cast to IFilterGraph2. For a COM object this cast performs an interface
        /// query, and a graph without that interface throws InvalidCastException.
        /// </summary>
        internal static void UpdateScreenRenderer(object screen, object filterGraph)
        {
            ((DSScreenRenderer)screen).UpdateRenderer((IFilterGraph2)filterGraph);
        }

        internal static int GetDvdSourceResolutionX(object mediaInfo)
        {
            return ((MediaInfoNV)mediaInfo).DVD_Title_MainAttributes_VideoAttributes_SourceResolutionX;
        }

        internal static void SetScreenVideoInHeight(object screen, int value)
        {
            ((DSScreenRenderer)screen).VideoInHeight = value;
        }

        internal static void ReleaseComObject(object comObject)
        {
            DSHelper.ReleaseCOM(comObject);
        }

        /// <summary>
        /// Narrows an IntPtr such as an event parameter from GetEventParam1 to an int, for event
        /// codes whose parameter carries a small integer.
        /// </summary>
        internal static int ToInt32(IntPtr value)
        {
            return (int)value;
        }

        /// <summary>
        /// Returns the HRESULT from IDvdControl2.AcceptParentalLevelChange. The bool tells the
        /// navigator whether the level change is accepted.
        /// </summary>
        internal static int AcceptDvdParentalLevelChange(object dvdControl, bool accept)
        {
            return ((IDvdControl2)dvdControl).AcceptParentalLevelChange(accept);
        }

        internal static object GetDvdRegionErrorMessage()
        {
            return Resources.Resources.This_DVD___Video_disc_cannot_be_played__because_it_is_not_authored_to_play_in_the_current_system_region;
        }

        internal static object GetDvdParentalLevelErrorMessage()
        {
            return Resources.Resources.Player_parental_level_is_set_lower_than_the_lowest_parental_level_available_in_this_DVD;
        }

        internal static object GetDvdSpecVersionWarning()
        {
            return Resources.Resources.DVD_Warning__Current_disc_is_not_v1_0_spec_compliant;
        }

        internal static object GetDvdDecoderFormatWarning()
        {
            return Resources.Resources.DVD_Warning__The_decoder_does_not_support_the_new_format;
        }

        internal static object GetDvdNavigationWarning()
        {
            return Resources.Resources.DVD_Warning__An_illegal_navigation_command_was_encountered;
        }

        internal static object GetDvdFileOpenWarning()
        {
            return Resources.Resources.DVD_Warning__Could_not_open_a_file_on_the_DVD_disc__A_file_on_the_DVD_disc_could_not_be_opened_Playback_may_not_continue_;
        }

        internal static object GetDvdFileSeekWarning()
        {
            return Resources.Resources.DVD_Warning__Could_not_seek_in_a_file_on_the_DVD_disc;
        }

        internal static object GetDvdFileReadWarning()
        {
            return Resources.Resources.DVD_Warning__Could_not_read_a_file_on_the_DVD_disc;
        }

        internal static object GetDirectShowEventText()
        {
            return Resources.Resources.DirectShow_event;
        }

        /// <summary>
        /// Returns true for null and for "" and false for " ", because whitespace does not count as
        /// empty. A non-string argument throws InvalidCastException.
        /// </summary>
        internal static bool IsNullOrEmptyString(object value)
        {
            return string.IsNullOrEmpty((string)value);
        }

        /// <summary>
        /// Only sets the flag on the DSNetworkSourceWMV. The other network source helpers,
        /// InitNetworkSource and ApplyNetworkSource, are separate calls.
        /// </summary>
        internal static void SetNetworkSourceUseFfmpeg(object source, bool value)
        {
            ((DSNetworkSourceWMV)source).UseFFMPEG = value;
        }

        /// <summary>
        /// Reports success of Init against the given IFilterGraph2 as a bool and does not throw on
        /// a false result, so callers must check it.
        /// </summary>
        internal static bool InitNetworkSource(object source, object filterGraph)
        {
            return ((DSNetworkSourceWMV)source).Init((IFilterGraph2)filterGraph);
        }

        internal static void ApplyNetworkSource(object source)
        {
            ((DSNetworkSourceWMV)source).Apply();
        }

        /// <summary>
        /// Returns the audio stream count that MediaInfoNV reports for the loaded media.
        /// </summary>
        internal static int GetAudioStreamCount(object mediaInfo)
        {
            return ((MediaInfoNV)mediaInfo).Audio_Streams_Count();
        }

        /// <summary>
        /// The argument must be exactly List&lt;string&gt;. Because generic types are invariant, a
        /// List&lt;object&gt; holding only strings still throws InvalidCastException.
        /// </summary>
        internal static int GetStringListCount(object list)
        {
            return ((List<string>)list).Count;
        }

        internal static int GetVideoStreamCount(object mediaInfo)
        {
            return ((MediaInfoNV)mediaInfo).Video_Streams_Count();
        }

        /// <summary>
        /// Uses string equality, which compares characters ordinally and handles nulls. For
        /// example, ("a", "a") gives true, (null, null) gives true and ("a", null) gives false.
        /// </summary>
        internal static bool AreStringsEqual(object first, object second)
        {
            return (string)first == (string)second;
        }

        internal static object GetMediaFileFormat(object mediaInfo)
        {
            return ((MediaInfoNV)mediaInfo).FileFormat;
        }

        /// <summary>
        /// Shows a box with the text only, so it has no caption and a single OK button. The call
        /// blocks until the user closes the box.
        /// </summary>
        internal static DialogResult ShowMessageBox(object text)
        {
            return MessageBox.Show((string)text);
        }

        /// <summary>
        /// The category GUID is stored on the DSCatFilter as given. InitCategoryFilter is a
        /// separate call.
        /// </summary>
        internal static void SetFilterCategory(object filter, Guid category)
        {
            ((DSCatFilter)filter).FilterCategory = category;
        }

        /// <summary>
        /// Returns the bool from Init against the IFilterGraph2 and does not throw on a false
        /// result, so callers must check it.
        /// </summary>
        internal static bool InitCategoryFilter(object filter, object filterGraph)
        {
            return ((DSCatFilter)filter).Init((IFilterGraph2)filterGraph);
        }

        /// <summary>
        /// string.Concat treats null as empty, so ("abc", null) gives "abc" and (null, null) gives
        /// "". A non-string argument still throws InvalidCastException.
        /// </summary>
        internal static object ConcatStrings(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// The argument must be a List&lt;DSScreenRenderer&gt;.
        /// </summary>
        internal static int GetScreenCount(object screens)
        {
            // A null list passes the cast and then throws NullReferenceException on Count.
            return ((List<DSScreenRenderer>)screens).Count;
        }

        /// <summary>
        /// Both the graph and the file name are cast before FilterGraphTools.SaveGraphFile is
        /// called, so a wrong type fails before anything is written.
        /// </summary>
        internal static void SaveFilterGraphFile(object filterGraph, object fileName)
        {
            FilterGraphTools.SaveGraphFile((IFilterGraph2)filterGraph, (string)fileName);
        }

        internal static void SaveFilterGraphAsText(object filterGraph, object fileName)
        {
            // Writes the graph as text through FilterGraphTools.SaveGraphAsText, with the same
            // casts as SaveFilterGraphFile.
            FilterGraphTools.SaveGraphAsText((IFilterGraph2)filterGraph, (string)fileName);
        }

        /// <summary>
        /// Returns the HRESULT from IMediaControl.Run. A value of 1 (S_FALSE) means the graph is
        /// still changing to the running state and is not an error.
        /// </summary>
        internal static int RunMediaControl(object mediaControl)
        {
            return ((IMediaControl)mediaControl).Run();
        }

        /// <summary>
        /// The index is passed to VFPinList.PinInfo unchecked, so an index out of range is handled
        /// by the list.
        /// </summary>
        internal static PinInfo GetPinInfo(object pinList, int index)
        {
            return ((VFPinList)pinList).PinInfo(index);
        }

        /// <summary>
        /// The pin comes back typed as object from the list indexer, so callers cast it to a pin
        /// interface themselves.
        /// </summary>
        internal static object GetPinAt(object pinList, int index)
        {
            return ((VFPinList)pinList)[index];
        }

        /// <summary>
        /// Empties the VFPinList in place, so the list object can be reused after the call.
        /// </summary>
        internal static void ClearPinList(object pinList)
        {
            ((VFPinList)pinList).Clear();
        }

        /// <summary>
        /// Calls DSBaseFilter.Clear on the filter object passed in.
        /// </summary>
        internal static void ClearBaseFilter(object filter)
        {
            ((DSBaseFilter)filter).Clear();
        }

        /// <summary>
        /// The name must be a string or null. Any other type throws InvalidCastException before
        /// Name is written.
        /// </summary>
        internal static void SetSimpleFilterName(object filter, object name)
        {
            ((DSSimpleBaseFilter)filter).Name = (string)name;
        }
    }
}
