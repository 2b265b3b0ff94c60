/*
 * Sets up the audio encoders for up to eight audio streams in a shared DirectShow filter graph, as
 * one part of the partial DSMP4Encoder class. When audio is on, InitAudioEncoder checks the eight
 * per-stream flags in order. For each enabled stream it either copies the shared LAME settings
 * onto that stream's LAME encoder and initializes it, or initializes that stream's AAC encoder
 * from one fixed filter description. One flag picks LAME or AAC for all streams at once, and a
 * false result from any initializer is only logged, so the loop over streams carries on.
 */
using System;
using VisioForge.MediaFramework.Classes;
using DirectShowLib;

namespace VisioForge.MediaFramework.Classes;

/// <summary>
/// Class to encode media files.
/// </summary>
public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder, IDisposable
{
    /// <summary>
    /// Passes the caller's graph to every encoder it initializes, so all enabled streams share one
    /// graph. It returns nothing, so a caller cannot learn from this method whether any encoder
    /// failed; only the log shows it. When AudioEnabled is false, no encoder is touched and only
    /// the closing debug message is written.
    /// </summary>
    private void InitAudioEncoder(IFilterGraph2 sharedFilterGraph)
    {
        // This master switch is checked once. The eight per-stream flags below are read only when
        // it is true, so a stream flag set on its own has no effect.
        if (AudioEnabled)
        {
            // This value is read once and reused by all eight AAC branches, so every AAC stream is
            // set up from the same filter description. It is fetched even when every enabled
            // stream takes the LAME path, and then it goes unused.
            var initInfo = DSFilterInitInfoConsts.VFAACEncoderV10;

            // Each stream block is independent: streams are checked one to eight in order, and any
            // mix can be on. For example, with streams 1 and 3 enabled and LAME off, _aacEncoder1
            // and _aacEncoder3 are initialized with initInfo. The encoders for streams 2 and 4 to
            // 8 are left untouched.
            if (AudioStreamEnabled1)
            {
                // This single flag picks the codec for every stream. A stream gets either its LAME
                // encoder or its AAC encoder, never both, because the AAC call sits in the else
                // branch.
                if (Audio_Use_LAME)
                {
                    // AddDump is forced to false here rather than copied from LAME like the
                    // settings below, so the shared LAME settings have no way to turn it on.
                    _lameEncoder1.AddDump = false;
                    // Each setting is copied one by one from the shared LAME object, so every LAME
                    // stream gets identical parameters. A setting added to LAME reaches the
                    // encoders only if it is also copied here and in the seven matching blocks.
                    _lameEncoder1.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder1.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder1.Copyright = LAME.Copyright;
                    _lameEncoder1.CrcProtected = LAME.CRCProtected;
                    _lameEncoder1.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder1.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder1.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder1.ForceMono = LAME.ForceMono;
                    _lameEncoder1.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder1.ModeFixed = LAME.ModeFixed;
                    _lameEncoder1.Original = LAME.Original;
                    _lameEncoder1.SampleRate = LAME.SampleRate;
                    _lameEncoder1.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder1.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder1.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder1.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder1.VBRMode = LAME.VBR_Mode;
                    _lameEncoder1.VBRQuality = LAME.VBR_Quality;
                    // This is the last of the copied settings; the encoder's properties are
                    // complete before the Init call below.
                    _lameEncoder1.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    // The settings are assigned before Init runs on the shared graph, so they are
                    // already in place when it is called. Moving this call above the assignments
                    // would initialize the encoder before its settings are set.
                    if (!_lameEncoder1.Init(sharedFilterGraph))
                    {
                        // A false result from Init is only logged, and the method moves on to the
                        // next stream. Because of the null-conditional call, nothing is logged
                        // when Logger is null.
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder1.InitCLSID(sharedFilterGraph, initInfo))
                {
                    // This line runs only when LAME is off and InitCLSID returns false. As on the
                    // LAME path, the failure is logged and the remaining streams are still
                    // processed.
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }

            // Stream 2 repeats the stream 1 logic with _lameEncoder2 and _aacEncoder2. A change to
            // one block has to be made in all eight to keep the streams consistent.
            if (AudioStreamEnabled2)
            {
                // This reads the same shared flag as stream 1, so streams 1 and 2 can never use
                // different codecs.
                if (Audio_Use_LAME)
                {
                    // These are the same settings as stream 1, copied from the same LAME object,
                    // so the two streams' LAME encoders end up configured alike.
                    _lameEncoder2.AddDump = false;
                    _lameEncoder2.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder2.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder2.Copyright = LAME.Copyright;
                    _lameEncoder2.CrcProtected = LAME.CRCProtected;
                    _lameEncoder2.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder2.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder2.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder2.ForceMono = LAME.ForceMono;
                    _lameEncoder2.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder2.ModeFixed = LAME.ModeFixed;
                    _lameEncoder2.Original = LAME.Original;
                    _lameEncoder2.SampleRate = LAME.SampleRate;
                    _lameEncoder2.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder2.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder2.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder2.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder2.VBRMode = LAME.VBR_Mode;
                    _lameEncoder2.VBRQuality = LAME.VBR_Quality;
                    _lameEncoder2.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    // This Init takes the same graph instance as stream 1, so both encoders are
                    // placed in one graph.
                    if (!_lameEncoder2.Init(sharedFilterGraph))
                    {
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder2.InitCLSID(sharedFilterGraph, initInfo))
                {
                    // The message text is the same for every stream, so the stream has to be told
                    // from where the call was made.
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }

            // The stream 3 block has the same shape as stream 1 but is bound to _lameEncoder3 and
            // _aacEncoder3.
            if (AudioStreamEnabled3)
            {
                if (Audio_Use_LAME)
                {
                    _lameEncoder3.AddDump = false;
                    _lameEncoder3.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder3.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder3.Copyright = LAME.Copyright;
                    _lameEncoder3.CrcProtected = LAME.CRCProtected;
                    _lameEncoder3.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder3.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder3.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder3.ForceMono = LAME.ForceMono;
                    _lameEncoder3.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder3.ModeFixed = LAME.ModeFixed;
                    _lameEncoder3.Original = LAME.Original;
                    _lameEncoder3.SampleRate = LAME.SampleRate;
                    _lameEncoder3.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder3.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder3.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder3.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder3.VBRMode = LAME.VBR_Mode;
                    _lameEncoder3.VBRQuality = LAME.VBR_Quality;
                    _lameEncoder3.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    // Failure is logged and the method continues with stream 4.
                    if (!_lameEncoder3.Init(sharedFilterGraph))
                    {
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder3.InitCLSID(sharedFilterGraph, initInfo))
                {
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }

            // The stream 4 block is bound to _lameEncoder4 and _aacEncoder4; it runs whether or
            // not streams 1 to 3 succeeded.
            if (AudioStreamEnabled4)
            {
                if (Audio_Use_LAME)
                {
                    _lameEncoder4.AddDump = false;
                    _lameEncoder4.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder4.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder4.Copyright = LAME.Copyright;
                    _lameEncoder4.CrcProtected = LAME.CRCProtected;
                    _lameEncoder4.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder4.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder4.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder4.ForceMono = LAME.ForceMono;
                    _lameEncoder4.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder4.ModeFixed = LAME.ModeFixed;
                    _lameEncoder4.Original = LAME.Original;
                    _lameEncoder4.SampleRate = LAME.SampleRate;
                    _lameEncoder4.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder4.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder4.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder4.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder4.VBRMode = LAME.VBR_Mode;
                    _lameEncoder4.VBRQuality = LAME.VBR_Quality;
                    _lameEncoder4.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    // A failed Init here does not undo encoders already initialized for earlier
                    // streams.
                    if (!_lameEncoder4.Init(sharedFilterGraph))
                    {
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder4.InitCLSID(sharedFilterGraph, initInfo))
                {
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }

            // The stream 5 block is bound to _lameEncoder5 and _aacEncoder5.
            if (AudioStreamEnabled5)
            {
                if (Audio_Use_LAME)
                {
                    _lameEncoder5.AddDump = false;
                    _lameEncoder5.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder5.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder5.Copyright = LAME.Copyright;
                    _lameEncoder5.CrcProtected = LAME.CRCProtected;
                    _lameEncoder5.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder5.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder5.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder5.ForceMono = LAME.ForceMono;
                    _lameEncoder5.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder5.ModeFixed = LAME.ModeFixed;
                    _lameEncoder5.Original = LAME.Original;
                    _lameEncoder5.SampleRate = LAME.SampleRate;
                    _lameEncoder5.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder5.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder5.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder5.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder5.VBRMode = LAME.VBR_Mode;
                    _lameEncoder5.VBRQuality = LAME.VBR_Quality;
                    _lameEncoder5.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    if (!_lameEncoder5.Init(sharedFilterGraph))
                    {
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder5.InitCLSID(sharedFilterGraph, initInfo))
                {
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }

            // The stream 6 block is bound to _lameEncoder6 and _aacEncoder6.
            if (AudioStreamEnabled6)
            {
                if (Audio_Use_LAME)
                {
                    _lameEncoder6.AddDump = false;
                    _lameEncoder6.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder6.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder6.Copyright = LAME.Copyright;
                    _lameEncoder6.CrcProtected = LAME.CRCProtected;
                    _lameEncoder6.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder6.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder6.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder6.ForceMono = LAME.ForceMono;
                    _lameEncoder6.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder6.ModeFixed = LAME.ModeFixed;
                    _lameEncoder6.Original = LAME.Original;
                    _lameEncoder6.SampleRate = LAME.SampleRate;
                    _lameEncoder6.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder6.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder6.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder6.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder6.VBRMode = LAME.VBR_Mode;
                    _lameEncoder6.VBRQuality = LAME.VBR_Quality;
                    _lameEncoder6.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    // As in the other blocks, a false result is logged and the method continues.
                    if (!_lameEncoder6.Init(sharedFilterGraph))
                    {
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder6.InitCLSID(sharedFilterGraph, initInfo))
                {
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }

            // The stream 7 block is bound to _lameEncoder7 and _aacEncoder7.
            if (AudioStreamEnabled7)
            {
                if (Audio_Use_LAME)
                {
                    _lameEncoder7.AddDump = false;
                    _lameEncoder7.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder7.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder7.Copyright = LAME.Copyright;
                    _lameEncoder7.CrcProtected = LAME.CRCProtected;
                    _lameEncoder7.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder7.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder7.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder7.ForceMono = LAME.ForceMono;
                    _lameEncoder7.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder7.ModeFixed = LAME.ModeFixed;
                    _lameEncoder7.Original = LAME.Original;
                    _lameEncoder7.SampleRate = LAME.SampleRate;
                    _lameEncoder7.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder7.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder7.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder7.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder7.VBRMode = LAME.VBR_Mode;
                    _lameEncoder7.VBRQuality = LAME.VBR_Quality;
                    _lameEncoder7.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    if (!_lameEncoder7.Init(sharedFilterGraph))
                    {
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder7.InitCLSID(sharedFilterGraph, initInfo))
                {
                    // After this, only stream 8 remains to be checked.
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }

            // Stream 8 is the last flag checked; no stream beyond the eighth is set up by this
            // method.
            if (AudioStreamEnabled8)
            {
                if (Audio_Use_LAME)
                {
                    _lameEncoder8.AddDump = false;
                    _lameEncoder8.CBRBitrate = LAME.CBR_Bitrate;
                    _lameEncoder8.ChannelsMode = LAME.ChannelsMode;
                    _lameEncoder8.Copyright = LAME.Copyright;
                    _lameEncoder8.CrcProtected = LAME.CRCProtected;
                    _lameEncoder8.DisableShortBlocks = LAME.DisableShortBlocks;
                    _lameEncoder8.EnableXingVBRTag = LAME.EnableXingVBRTag;
                    _lameEncoder8.EncodingQuality = LAME.EncodingQuality;
                    _lameEncoder8.ForceMono = LAME.ForceMono;
                    _lameEncoder8.KeepAllFrequencies = LAME.KeepAllFrequencies;
                    _lameEncoder8.ModeFixed = LAME.ModeFixed;
                    _lameEncoder8.Original = LAME.Original;
                    _lameEncoder8.SampleRate = LAME.SampleRate;
                    _lameEncoder8.StrictlyEnforceVBRMinBitrate = LAME.StrictlyEnforceVBRMinBitrate;
                    _lameEncoder8.StrictIsoCompliance = LAME.StrictISOCompliance;
                    _lameEncoder8.VBRMaxBitrate = LAME.VBR_MaxBitrate;
                    _lameEncoder8.VBRMinBitrate = LAME.VBR_MinBitrate;
                    _lameEncoder8.VBRMode = LAME.VBR_Mode;
                    _lameEncoder8.VBRQuality = LAME.VBR_Quality;
                    _lameEncoder8.VoiceEncodingMode = LAME.VoiceEncodingMode;

                    if (!_lameEncoder8.Init(sharedFilterGraph))
                    {
                        Logger?.Error("Unable to initialize LAME Encoder.");
                    }
                }
                else if (!_aacEncoder8.InitCLSID(sharedFilterGraph, initInfo))
                {
                    // This is the last possible failure point inside the AudioEnabled block;
                    // control then leaves the block.
                    Logger?.Error("Unable to initialize audio encoder.");
                }
            }
        }

        // This message is written on every path, including when AudioEnabled is false and when
        // some encoders failed, so seeing it in the log does not show that any audio encoder
        // started.
        Logger?.Debug("Init H264 encoder... Done.");
    }
}
