/*
 * Prepares the audio encoders for up to eight audio streams of the MP4 encoder, each inside the
 * DirectShow filter graph that the caller passes in. The AudioEnabled flag gates all the work.
 * Under it, eight per-stream flags each decide on their own whether their slot is set up. Every
 * enabled slot gets either a LAME encoder filled from the one shared LAME settings object, or an
 * AAC encoder built from a single filter descriptor picked from MP4Mode, so all enabled streams
 * end up with the same settings. The lameEncoderN and aacEncoderN fields are only configured here
 * and never assigned, and a failure in one slot is logged without stopping the others or reaching
 * the caller.
 */
using System;
using DirectShowLib;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;
using VisioForge.Types;

namespace VisioForge.MediaFramework.Classes
{
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
    {
        #region Private Methods

        /// <summary>
        /// Initializes the audio encoder.
        /// </summary>
        /// <param name="sharedFilterGraph">The shared filter graph.</param>
        private void InitAudioEncoder(IFilterGraph2 sharedFilterGraph)
        {
            // With AudioEnabled false, no encoder is touched and no stream flag is read; control
            // goes straight to the closing debug log. Example: AudioEnabled true, Audio_Use_LAME
            // false, MP4Mode v8, streams 1 and 3 enabled: only aacEncoder1 and aacEncoder3 are
            // initialized, both with the legacy descriptor, and slots 2 and 4 to 8 stay as they
            // were.
            if (this.AudioEnabled)
            {
                // Declared without a value, but both branches of the next if assign it, so the
                // compiler's definite-assignment rule is met. It is chosen even when every slot
                // will use LAME, and then it is simply not read.
                DSFilterInitInfo filterInfo;
                // Only VFMP4Mode.v8 selects the legacy AAC descriptor. Every other mode value,
                // including any added to the enum later, falls through to the V10 descriptor, so a
                // new mode that needs its own filter must be handled here.
                if (this.MP4Mode == VFMP4Mode.v8)
                {
                    // Legacy AAC filter descriptor, shared by every AAC slot below in this call.
                    filterInfo = DSFilterInitInfoConsts.VFAACEncoderLegacy;
                }
                else
                {
                    // V10 AAC filter descriptor, also shared by every AAC slot below.
                    filterInfo = DSFilterInitInfoConsts.VFAACEncoderV10;
                }

                // Slot 1. Each of the eight slot blocks checks only its own flag, so enabling
                // stream 3 without streams 1 and 2 sets up slot 3 alone. Nothing here requires the
                // enabled slots to be contiguous.
                if (this.AudioStreamEnabled1)
                {
                    // Audio_Use_LAME is one flag read by every slot, so a single call never mixes
                    // LAME and AAC encoders across streams.
                    if (this.Audio_Use_LAME)
                    {
                        // AddDump is forced off on every LAME instance. It is the only property
                        // not taken from this.LAME, so the settings object cannot turn it on.
                        lameEncoder1.AddDump = false;
                        // The following assignments copy the shared LAME settings one to one; a
                        // few names differ only in case, such as CBR_Bitrate to CBRBitrate and
                        // CRCProtected to CrcProtected. Any new LAME option has to be added to
                        // this list in all eight slot blocks, or the slots will be configured
                        // differently.
                        lameEncoder1.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder1.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder1.Copyright = this.LAME.Copyright;
                        lameEncoder1.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder1.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder1.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder1.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder1.ForceMono = this.LAME.ForceMono;
                        lameEncoder1.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder1.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder1.Original = this.LAME.Original;
                        lameEncoder1.SampleRate = this.LAME.SampleRate;
                        lameEncoder1.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder1.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder1.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder1.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        // VBRMode and the VBR bitrate and quality values are copied together with
                        // CBRBitrate. Choosing between them is left to the encoder, since this
                        // method applies no rule of its own.
                        lameEncoder1.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder1.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder1.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // All properties are assigned before Init receives the shared graph. Init
                        // reports failure with false, and that result only picks the log line: the
                        // slot stays uninitialized and the method moves on to slot 2.
                        if (!lameEncoder1.Init(sharedFilterGraph))
                        {
                            // Logger is optional. When it is null, a failed initialization leaves
                            // no trace, because the method returns nothing and throws nothing for
                            // it.
                            if (this.Logger != null)
                            {
                                // The text does not name the slot, so when several slots fail the
                                // log shows identical lines. Telling them apart needs a change
                                // here.
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        // The field is cast to DSSimpleBaseFilter to reach InitCLSID, which takes
                        // the graph and the descriptor chosen above. As an explicit reference
                        // cast, it throws InvalidCastException if the field's run-time type does
                        // not derive from DSSimpleBaseFilter; that exception, unlike a false
                        // return, escapes the method.
                        if (!((DSSimpleBaseFilter)aacEncoder1).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            // A false result from InitCLSID is handled the same way as a LAME
                            // failure: it is logged if a Logger exists and otherwise ignored.
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }

                // Slot 2 repeats slot 1 exactly, using lameEncoder2 and aacEncoder2. Its setup
                // does not depend on whether slot 1 was enabled or succeeded.
                if (this.AudioStreamEnabled2)
                {
                    if (this.Audio_Use_LAME)
                    {
                        // Same forced-off AddDump and same shared settings as slot 1, so streams 1
                        // and 2 encode with identical LAME parameters.
                        lameEncoder2.AddDump = false;
                        lameEncoder2.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder2.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder2.Copyright = this.LAME.Copyright;
                        lameEncoder2.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder2.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder2.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder2.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder2.ForceMono = this.LAME.ForceMono;
                        lameEncoder2.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder2.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder2.Original = this.LAME.Original;
                        lameEncoder2.SampleRate = this.LAME.SampleRate;
                        lameEncoder2.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder2.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder2.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder2.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        lameEncoder2.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder2.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder2.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // A failure here does not undo slot 1 and does not skip slots 3 to 8.
                        if (!lameEncoder2.Init(sharedFilterGraph))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        // Uses the same filterInfo as slot 1, so both AAC slots share one
                        // descriptor choice.
                        if (!((DSSimpleBaseFilter)aacEncoder2).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }

                // Slot 3, the same pattern with lameEncoder3 and aacEncoder3.
                if (this.AudioStreamEnabled3)
                {
                    if (this.Audio_Use_LAME)
                    {
                        lameEncoder3.AddDump = false;
                        lameEncoder3.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder3.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder3.Copyright = this.LAME.Copyright;
                        lameEncoder3.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder3.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder3.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder3.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder3.ForceMono = this.LAME.ForceMono;
                        lameEncoder3.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder3.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder3.Original = this.LAME.Original;
                        lameEncoder3.SampleRate = this.LAME.SampleRate;
                        lameEncoder3.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder3.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder3.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder3.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        lameEncoder3.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder3.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder3.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // Logged and skipped on failure like the earlier slots.
                        if (!lameEncoder3.Init(sharedFilterGraph))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        // AAC path for slot 3, with the shared descriptor.
                        if (!((DSSimpleBaseFilter)aacEncoder3).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }

                // Slot 4, the same pattern with lameEncoder4 and aacEncoder4.
                if (this.AudioStreamEnabled4)
                {
                    if (this.Audio_Use_LAME)
                    {
                        lameEncoder4.AddDump = false;
                        lameEncoder4.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder4.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder4.Copyright = this.LAME.Copyright;
                        lameEncoder4.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder4.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder4.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder4.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder4.ForceMono = this.LAME.ForceMono;
                        lameEncoder4.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder4.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder4.Original = this.LAME.Original;
                        lameEncoder4.SampleRate = this.LAME.SampleRate;
                        lameEncoder4.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder4.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder4.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder4.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        lameEncoder4.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder4.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder4.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // A false result is logged only; slots 5 to 8 still run.
                        if (!lameEncoder4.Init(sharedFilterGraph))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        if (!((DSSimpleBaseFilter)aacEncoder4).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }

                // Slot 5, the same pattern with lameEncoder5 and aacEncoder5.
                if (this.AudioStreamEnabled5)
                {
                    if (this.Audio_Use_LAME)
                    {
                        lameEncoder5.AddDump = false;
                        lameEncoder5.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder5.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder5.Copyright = this.LAME.Copyright;
                        lameEncoder5.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder5.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder5.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder5.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder5.ForceMono = this.LAME.ForceMono;
                        lameEncoder5.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder5.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder5.Original = this.LAME.Original;
                        lameEncoder5.SampleRate = this.LAME.SampleRate;
                        lameEncoder5.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder5.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder5.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder5.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        lameEncoder5.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder5.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder5.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // Failure handling matches every other slot: log if possible, then
                        // continue.
                        if (!lameEncoder5.Init(sharedFilterGraph))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        if (!((DSSimpleBaseFilter)aacEncoder5).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }

                // Slot 6, the same pattern with lameEncoder6 and aacEncoder6.
                if (this.AudioStreamEnabled6)
                {
                    if (this.Audio_Use_LAME)
                    {
                        lameEncoder6.AddDump = false;
                        lameEncoder6.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder6.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder6.Copyright = this.LAME.Copyright;
                        lameEncoder6.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder6.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder6.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder6.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder6.ForceMono = this.LAME.ForceMono;
                        lameEncoder6.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder6.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder6.Original = this.LAME.Original;
                        lameEncoder6.SampleRate = this.LAME.SampleRate;
                        lameEncoder6.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder6.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder6.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder6.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        lameEncoder6.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder6.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder6.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // A false result leaves lameEncoder6 uninitialized without stopping the
                        // method.
                        if (!lameEncoder6.Init(sharedFilterGraph))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        if (!((DSSimpleBaseFilter)aacEncoder6).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }

                // Slot 7, the same pattern with lameEncoder7 and aacEncoder7.
                if (this.AudioStreamEnabled7)
                {
                    if (this.Audio_Use_LAME)
                    {
                        lameEncoder7.AddDump = false;
                        lameEncoder7.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder7.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder7.Copyright = this.LAME.Copyright;
                        lameEncoder7.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder7.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder7.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder7.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder7.ForceMono = this.LAME.ForceMono;
                        lameEncoder7.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder7.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder7.Original = this.LAME.Original;
                        lameEncoder7.SampleRate = this.LAME.SampleRate;
                        lameEncoder7.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder7.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder7.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder7.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        lameEncoder7.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder7.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder7.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // Logged and skipped on failure.
                        if (!lameEncoder7.Init(sharedFilterGraph))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        if (!((DSSimpleBaseFilter)aacEncoder7).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }

                // Slot 8, the last one. The eight slots are fixed fields rather than a collection,
                // so supporting more streams means adding another block like this one along with
                // its fields.
                if (this.AudioStreamEnabled8)
                {
                    if (this.Audio_Use_LAME)
                    {
                        lameEncoder8.AddDump = false;
                        lameEncoder8.CBRBitrate = this.LAME.CBR_Bitrate;
                        lameEncoder8.ChannelsMode = this.LAME.ChannelsMode;
                        lameEncoder8.Copyright = this.LAME.Copyright;
                        lameEncoder8.CrcProtected = this.LAME.CRCProtected;
                        lameEncoder8.DisableShortBlocks = this.LAME.DisableShortBlocks;
                        lameEncoder8.EnableXingVBRTag = this.LAME.EnableXingVBRTag;
                        lameEncoder8.EncodingQuality = this.LAME.EncodingQuality;
                        lameEncoder8.ForceMono = this.LAME.ForceMono;
                        lameEncoder8.KeepAllFrequencies = this.LAME.KeepAllFrequencies;
                        lameEncoder8.ModeFixed = this.LAME.ModeFixed;
                        lameEncoder8.Original = this.LAME.Original;
                        lameEncoder8.SampleRate = this.LAME.SampleRate;
                        lameEncoder8.StrictlyEnforceVBRMinBitrate = this.LAME.StrictlyEnforceVBRMinBitrate;
                        lameEncoder8.StrictIsoCompliance = this.LAME.StrictISOCompliance;
                        lameEncoder8.VBRMaxBitrate = this.LAME.VBR_MaxBitrate;
                        lameEncoder8.VBRMinBitrate = this.LAME.VBR_MinBitrate;
                        lameEncoder8.VBRMode = this.LAME.VBR_Mode;
                        lameEncoder8.VBRQuality = this.LAME.VBR_Quality;
                        lameEncoder8.VoiceEncodingMode = this.LAME.VoiceEncodingMode;

                        // Even a failure in this final slot does not change the method's outcome,
                        // since the debug log below still runs.
                        if (!lameEncoder8.Init(sharedFilterGraph))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize LAME Encoder.");
                            }
                        }
                    }
                    else
                    {
                        // AAC path for slot 8, with the same filterInfo used by every AAC slot in
                        // this call.
                        if (!((DSSimpleBaseFilter)aacEncoder8).InitCLSID(sharedFilterGraph, filterInfo))
                        {
                            if (this.Logger != null)
                            {
                                this.Logger.Error("Unable to initialize audio encoder.");
                            }
                        }
                    }
                }
            }

            // Runs whether or not AudioEnabled was set and whether or not any slot failed. This
            // line in the log therefore only shows that the method returned, not that any encoder
            // is ready.
            if (this.Logger != null)
            {
                this.Logger.Debug("Init H264 encoder... Done.");
            }
        }
        #endregion
    }
}
