/*
 * Init puts a new player into its closed, idle state. It sets up logging and the redistributable
 * location, creates the audio processors, collections and helper objects, and builds a hidden
 * event-worker control. It picks a default video renderer from the Windows version and fills
 * sorted name lists of audio renderer devices and DirectShow filters. Dispose hands cleanup to
 * DisposeInstance.
 */
using System;
using System.Collections.Generic;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.MediaInfo;
using VisioForge.Shared;
using DirectShowLib;
using VisioForge.Types;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore : IDisposable, IMediaPlayerCore
    {
        private void Init()
        {
            // An exception stops initialization at the failing step and is only logged, not
            // rethrown, so every field after that step keeps whatever value it already had.
            try
            {
                UvaTvvoGVJ = false;
                telemetryEnabled = true;
                LoggerConfigure();
                Source_Mode = VFMediaPlayerSource.None;

                // When a local redist is found, custom redist is switched on and its path stored,
                // and this happens before ConfigureRedist is called.
                if (CustomRedist.ConfigureLocalRedist(out string redistPath))
                {
                    EnableCustomRedist(true);
                    CustomRedist_Path = redistPath;
                }

                ConfigureRedist();
                loadedModules = new List<IntPtr>();
                // Four separate audio processor instances are created; the enhancer arrays below
                // are also sized 4.
                audioProcessor0 = new VisioForge.MediaFramework.DSP.AudioProcessor();
                audioProcessor1 = new VisioForge.MediaFramework.DSP.AudioProcessor();
                audioProcessor2 = new VisioForge.MediaFramework.DSP.AudioProcessor();
                audioProcessor3 = new VisioForge.MediaFramework.DSP.AudioProcessor();
                Video_Renderer = new VideoRendererSettingsBase();
                addedVideoEffects = new List<IVFVideoEffect>();
                Info_UseLibMediaInfo = true;
                rendererExtraInputs = new List<ExtraRendererInputEntry>();
                videoFilters = new List<string>();
                blackListedFilters = new List<string>();
                KqIDQynKje = new List<Guid>();
                Video_Stream_Index = 0;
                currentFilenameOrURL = string.Empty;
                Audio_OutputDevice = string.Empty;
                enhancerAutoGain = new bool[4];
                enhancerNormalize = new bool[4];
                enhancerTimeshifts = new int[4];
                enhancerInputGains = new VFAudioEnhancerGains[4];
                enhancerOutputGains = new VFAudioEnhancerGains[4];
                sourceFileInfo = new VFMediaInfoReader();
                dvdInfoReader = new VisioForge.MediaFramework.MediaInfo.VFDVDInfoReader(Logger);
                playerEventWorker = new VFEventWorker();
                // In WinForms, CreateControl only creates a window handle for a visible control,
                // so the worker is made visible first, then hidden once the handle exists, and
                // SaveHandle runs after that.
                SetControlVisibility(playerEventWorker, true);
                playerEventWorker.CreateControl();
                playerEventWorker.Visible = false;
                playerEventWorker.SaveHandle();
                JVMq1JVmhR = SharedResources.TVMatrix();
                Selection_Active = false;
                Status = VFMediaPlayerStatus.Closed;
                dxEffectsProcessor = new VisioForge.MediaFramework.DXVideoEffects.DXVideoEffectsProcessor11(Logger);
                // These eight fields are set in pairs, each first value 0 and each second value
                // 700.
                lsUTWcBj5W = 0;
                Tb8Ti79OSk = 700;
                Kg5TtW6jbA = 0;
                Am8TFEWSjB = 700;
                Q8RTbLCLFf = 0;
                YQgT55tR9G = 700;
                EEnT6M6ymk = 0;
                H73T8yUcLp = 700;
                IArTEqsvZp = 0;
                KQwTNGd3aZ = 700;
                ItLTzj4eWt = 0;
                zUBTfOgx7Z = 700;
                yjJD37sjKE = 0;
                AlFDYdkgmA = 700;
                LxFDdl0aKP = 0;
                sE1DKxnoFF = 700;
                rendererScreenHandle = IntPtr.Zero;
                aSFq8HJUAP = string.Empty;
                iFJqbAuSfH = 0;
                Source_Stream_AudioPresent = true;
                Source_Stream_VideoPresent = true;
                audioRendererDeviceNames = new List<string>();
                osdLayerList = new List<VFOSDLayer>();
                extraAudioFiles = new List<string>();
                directShowFilterNames = new List<string>();
                multiScreenRenderers = new List<DSVideoRendererBase>();
                pipSourceNames = new List<string>();
                IRvToMYWey = new List<MultipleVideoStreamsMap>();
                // Windows 10 or later gets the Enhanced Video Renderer. Below 10, version 6.1, 6.2
                // or 6.3 also gets it, while 6.0 (minor 0) or any major version below 6 falls back
                // to VMR9. The minor check only matters when major is at least 6.
                if (Environment.OSVersion.Version.Major < 10)
                {
                    if (Environment.OSVersion.Version.Major >= 6 && Environment.OSVersion.Version.Minor >= 1)
                    {
                        rendererSettings.VideoRendererInternal = VFVideoRendererInternal.EnhancedVideoRenderer;
                    }
                    else
                    {
                        rendererSettings.VideoRendererInternal = VFVideoRendererInternal.VideoMixingRenderer9;
                    }
                }
                else
                {
                    rendererSettings.VideoRendererInternal = VFVideoRendererInternal.EnhancedVideoRenderer;
                }

                VJeqTTr5yg = 1;

                // Audio renderer names are listed in device order and then sorted alphabetically,
                // so list positions don't follow enumeration order.
                audioRendererDevices = DsDevice.GetDevicesOfCat(FilterCategory.AudioRendererCategory, true);

                foreach (DsDevice renderer in audioRendererDevices)
                {
                    audioRendererDeviceNames.Add(renderer.Name);
                }

                audioRendererDeviceNames.Sort();

                ClearNameList(directShowFilterNames);

                // This same device array goes to VFMeritManager below without filtering.
                DsDevice[] dsDevice = DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true);

                foreach (DsDevice device in dsDevice)
                {
                    // Names containing "[no name]" are left out of the name list only, and the
                    // match is ordinal and case-sensitive.
                    if (device.Name.IndexOf("[no name]", StringComparison.Ordinal) == -1)
                    {
                        directShowFilterNames.Add(device.Name);
                    }
                }

                directShowFilterNames.Sort();

                // Two filters are blacklisted by exact display name.
                blackListedFilters.Add("WebM Color Conversion Filter");
                blackListedFilters.Add("Microsoft DTV-DVD Video Decoder");

                filterMeritManager = new VFMeritManager(dsDevice);
                hJOhGytyYPm8YxFHN5u();
            }
            catch (Exception ex)
            {
                // Because of the null-conditional call, an error is dropped silently when Logger
                // is null.
                Logger?.Error(ex.Message, ex);
            }
        }

        /// <summary>
        /// Disposes object.
        /// </summary>
        public void Dispose()
        {
            // Passing true marks an explicit Dispose call, and SuppressFinalize stops the
            // finalizer from running for this object afterwards.
            DisposeInstance(this, true);
            GC.SuppressFinalize(this);
        }
    }
}
