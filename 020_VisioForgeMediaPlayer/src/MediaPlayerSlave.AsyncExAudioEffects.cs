/*
 * Builds the source end of a DirectShow filter graph and attaches audio effect filters to it.
 * AddAsyncEx creates a COM filter from a fixed class ID, keeps it as dsSource and dsAsyncExIntf,
 * loads the player's source stream into it through ApplyAsyncEx, and then adds it to
 * dsFilterGraph. AddAudioEffects then sets up as many as four effect wrappers and renders audio
 * from dsSource into each one, so it needs AddAsyncEx to have set dsSource first.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

using DirectShowLib;

using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.Tools.MediaInfo;
using VisioForge.MediaPlayer.Resources;
using VisioForge.Types;

namespace VisioForge.MediaPlayer
{
    public sealed partial class MediaPlayerSlave : IDisposable
    {
        /// <summary>
        /// Returns false after logging when the filter cannot be created or lacks IAsyncExControl;
        /// any exception is caught, logged as an unknown error and also gives false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AddAsyncEx()
        {
            try
            {
                Guid tmp_guid = new Guid(0xFD501041, 0x8EBE, 0x11CE, 0x81, 0x83, 0x00, 0xAA, 0x00, 0x57, 0x7D, 0xA2);
                Type type = Type.GetTypeFromCLSID(tmp_guid);
                dsSource = Activator.CreateInstance(type) as IBaseFilter;
                if (dsSource == null)
                {
                    Logger.Error(GetAsyncExFilterError());
                    Logger.Error(Resources.Resources.Unable_to_add_AsyncEx_filter_);
                    return false;
                }

                dsAsyncExIntf = dsSource as IAsyncExControl;
                if (dsAsyncExIntf == null)
                {
                    Logger.Error(Resources.Resources.Unable_to_get_AsyncEx_filter_interface);
                    return false;
                }

                // The stream is loaded before the filter joins the graph. A failed load is only
                // logged, so AddAsyncEx still returns true.
                ApplyAsyncEx();

                // The filter is registered in the graph under the text form of its class ID.
                this.dsFilterGraph.AddFilter(this.dsSource, tmp_guid.ToString());

                return true;
            }
            catch
            {
                Logger.Error(Resources.Resources.AsyncEx_filter_unknown_error);
                return false;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplyAsyncEx()
        {
            // Returns quietly when there is no interface and logs when there is no stream. Any
            // nonzero load result counts as a failure.
            int loadResult = 0;

            if (this.dsAsyncExIntf == null)
            {
                return;
            }

            if (this.Source_Stream == null)
            {
                Logger.Error(Resources.Resources.Source_stream_not_found);
                return;
            }

            loadResult = LoadAsyncExFromStream(this.dsAsyncExIntf, this.Source_Stream, this.Source_Stream_Size);
            if (loadResult != 0)
            {
                Logger.Error(Resources.Resources.Can_t_load_source_stream);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void AddAudioEffects()
        {
            int streams_in_file;

            // YouTube and DVD sources are treated as having exactly one audio stream; other
            // sources take their count from FInfo.
            streams_in_file = this.Source_Mode == VFMediaPlayerSource.YouTube || this.Source_Mode == VFMediaPlayerSource.DVD ? 1 : FInfo.Audio_Streams_Count();

            // FAudioStreamsCount sets how many effect wrappers are created, while streams_in_file
            // sets which of them are connected. For example, with FAudioStreamsCount 2 and a file
            // holding one stream, both wrappers are initialised but only the first is rendered.
            if (this.FAudioStreamsCount > 0)
            {
                dsAudioEffects1.Name = "WT Audio Effect 1";

                // If Init fails, the error is logged and this slot is skipped. If InitIntf returns
                // false, nothing is logged and the filter is left unconnected.
                if (!this.dsAudioEffects1.Init(this.dsFilterGraph))
                {
                    Logger.Error(Resources.Resources.Unable_to_add_audio_effects);
                }
                else if (dsAudioEffects1.InitIntf())
                {
                    dsAudioEffects1.Filters_Fill();

                    if (streams_in_file > 0)
                    {
                        // With null category and null intermediate filter, RenderStream connects
                        // an audio output of dsSource to the effect filter's input.
                        dsCaptureBuilder.RenderStream(null, MediaType.Audio, this.dsSource, null, dsAudioEffects1.Filter);
                    }
                }
            }

            if (this.FAudioStreamsCount > 1)
            {
                dsAudioEffects2.Name = "WT Audio Effect 2";

                if (!this.dsAudioEffects2.Init(this.dsFilterGraph))
                {
                    Logger.Error(GetAudioEffectsError());
                }
                else if (dsAudioEffects2.InitIntf())
                {
                    dsAudioEffects2.Filters_Fill();

                    // Connected only when the file has a second audio stream.
                    if (streams_in_file > 1)
                    {
                        dsCaptureBuilder.RenderStream(null, MediaType.Audio, this.dsSource, null, dsAudioEffects2.Filter);
                    }
                }
            }

            if (this.FAudioStreamsCount > 2)
            {
                dsAudioEffects3.Name = "WT Audio Effect 3";

                if (!this.dsAudioEffects3.Init(this.dsFilterGraph))
                {
                    Logger.Error(GetAudioEffectsError());
                }
                else if (dsAudioEffects3.InitIntf())
                {
                    dsAudioEffects3.Filters_Fill();

                    if (streams_in_file > 2)
                    {
                        dsCaptureBuilder.RenderStream(null, MediaType.Audio, this.dsSource, null, dsAudioEffects3.Filter);
                    }
                }
            }

            if (this.FAudioStreamsCount > 3)
            {
                dsAudioEffects4.Name = "WT Audio Effect 4";

                if (!this.dsAudioEffects4.Init(this.dsFilterGraph))
                {
                    Logger.Error(Resources.Resources.Unable_to_add_audio_effects);
                }
                else if (dsAudioEffects4.InitIntf())
                {
                    dsAudioEffects4.Filters_Fill();

                    if (streams_in_file > 3)
                    {
                        dsCaptureBuilder.RenderStream(null, MediaType.Audio, this.dsSource, null, dsAudioEffects4.Filter);
                    }
                }
            }
        }
    }
}
