// Private helpers of VideoCaptureCore that its pieces 11-20 and named pieces call and no piece declared:
// the output format kept for the current start, feature tracking, device and codec lists, and the outputs
// the capture graph adds (Step 12/13 of CaptureMain).
namespace VisioForge.Controls.VideoCapture
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Runtime.InteropServices;

    using DirectShowLib;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Shared;
    using VisioForge.Types;

    public partial class VideoCaptureCore
    {
        /// <summary>
        /// The output format worked out from Output_Format when the capture starts.
        /// </summary>
        private VFVideoCaptureOutputFormat GetOutputFormat() => this.outputFormatType;

        private void SetOutputFormat(VFVideoCaptureOutputFormat format) => this.outputFormatType = format;

        /// <summary>
        /// Turns usage tracking on; Start turns it off again.
        /// </summary>
        private void TrackingActivate()
        {
            this.Debug_EnableUsageTracking = true;
        }

        /// <summary>
        /// Notes a feature the capture uses, in the debug log, while usage tracking is on.
        /// </summary>
        private void TrackFeature(string feature, string category)
        {
            if (this.Debug_EnableUsageTracking)
            {
                this.logger?.Debug("Feature: " + category + " / " + feature);
            }
        }

        /// <summary>
        /// Points the filter loader and the NDI and VLC libraries at the redist folders.
        /// </summary>
        private void InitLibraries()
        {
            CustomRedist.ConfigureNDIRedist();
            CustomRedist.ConfigureVLCRedist();

            RedistStaticLoader.Enabled = CustomRedist.Enabled;
            RedistStaticLoader.Path = this.CustomRedist_Path;
        }

        /// <summary>
        /// The WMV profiles the SDK carries: names and profile texts.
        /// </summary>
        private void LoadWMInternalProfiles()
        {
            SharedResources.LoadWMInternalProfiles(ref this._wmvInternalProfileNames, ref this._wmvProfileNames);
        }

        /// <summary>
        /// The Windows Media 8 system profiles, paired by position with their IDs.
        /// </summary>
        private void LoadWMSystemProfiles()
        {
            SharedResources.WMV8Profiles(out List<string> names, out List<string> descriptions);
            if (names.Count != descriptions.Count)
            {
                return;
            }

            for (int i = 0; i < names.Count; i++)
            {
                this.wmv8Profiles.Add(new DSWMV8Profile { Name = names[i], Description = descriptions[i] });
            }

            for (int i = 0; i < this.wmv8Profiles.Count && i < WMV8ProfileIDs.Length; i++)
            {
                this.wmv8Profiles[i].ID = new Guid(WMV8ProfileIDs[i]);
            }
        }

        private static readonly string[] WMV8ProfileIDs =
        {
            "FEEDBCDF-3FAC-4c93-AC0D-47941EC72C0B", "AEE16DFA-2C14-4a2f-AD3F-A3034031784F", "D66920C4-C21F-4ec8-A0B4-95CF2BD57FC4",
            "5bdb5a0e-979e-47d3-9596-73b386392a55", "D8722C69-2419-4b36-B4E0-6E17B60564E5", "3DF678D9-1352-4186-BBF8-74F0C19B6AE2",
            "254E8A96-2612-405c-8039-F0BF725CED7D", "a2e300b4-c2d4-4fc0-b5dd-ecbd948dc0df", "bbc75500-33d2-4466-b86b-122b201cc9ae",
            "29b00c2b-09a9-48bd-ad09-cdae117d1da7", "74d01102-e71a-4820-8f0d-13d2ec1e4872", "c8c2985f-e5d9-4538-9e23-9b21bf78f745",
            "931D1BEE-617A-4bcd-9905-CCD0786683EE", "9227c692-ae62-4f72-a7ea-736062d0e21e", "ec298949-639b-45e2-96fd-4ab32d5919c2",
            "7ea3126d-e1ba-4716-89af-f65cee0c0c67", "7E4CAB5C-35DC-45bb-A7C0-19B28070D0CC", "60907F9F-B352-47e5-B210-0EF1F47E9F9D",
            "5ee06be5-492b-480a-8a8f-12f373ecf9d4", "09BB5BC4-3176-457f-8DD6-3CD919123E2D", "1fc81930-61f2-436f-9d33-349f2a1c0f10",
            "407b9450-8bdc-4ee5-88b8-6f527bd941f2", "8c45b4c7-4aeb-4f78-a5ec-88420b9dadef", "6e2a6955-81df-4943-ba50-68a986a708f6",
            "3510a862-5850-4886-835f-d78ec6a64042", "0f10d9d3-3b04-4fb0-a3d3-88d4ac854acc", "048439ba-309c-440e-9cb4-3dcca3756423",
        };

        /// <summary>
        /// Enumerates the devices (video and audio inputs, audio outputs, TV tuners), the codecs and
        /// the DirectShow filters into the name lists. Errors leave the lists as far as they got.
        /// </summary>
        private void RefreshLists(bool devices, bool codecs, bool filters)
        {
            try
            {
                if (devices)
                {
                    this.mediaDevices?.Dispose();
                    this.mediaDevices = new MediaDevices();

                    this._videoCaptureDevices.Clear();
                    this._audioCaptureDevices.Clear();
                    this._audioOutputDevices.Clear();
                    this._tvTuners.Clear();

                    foreach (var device in DsDevice.GetDevicesOfCat(FilterCategory.VideoInputDevice, true))
                    {
                        // The SDK's own screen source is no capture device.
                        if (device.Name != "VisioForge Screen Source")
                        {
                            this._videoCaptureDevices.Add(device.Name);
                        }
                    }

                    AddNames(this._audioCaptureDevices, FilterCategory.AudioInputDevice, false);
                    AddNames(this._audioOutputDevices, FilterCategory.AudioRendererCategory, false);
                    AddNames(this._tvTuners, FilterCategory.AMKSTVTuner, false);
                }

                if (codecs)
                {
                    this._audioCodecs.Clear();
                    this._videoCodecs.Clear();

                    // Codecs without a name and DMO wrappers are left out.
                    AddNames(this._audioCodecs, FilterCategory.AudioCompressorCategory, true);
                    AddNames(this._videoCodecs, FilterCategory.VideoCompressorCategory, true);
                }

                if (filters)
                {
                    this._directShowFilters.Clear();
                    foreach (var device in DsDevice.GetDevicesOfCat(FilterCategory.LegacyAmFilterCategory, true))
                    {
                        if (device.Name.IndexOf("[no name]", StringComparison.Ordinal) == -1)
                        {
                            this._directShowFilters.Add(device.Name);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.logger?.Error(ex.Message, ex);
            }
        }

        private static void AddNames(List<string> names, Guid category, bool codecs)
        {
            foreach (var device in DsDevice.GetDevicesOfCat(category, true))
            {
                if (codecs && (device.Name.IndexOf("[no name]", StringComparison.Ordinal) != -1 || device.Name.IndexOf("DMO", StringComparison.Ordinal) != -1))
                {
                    continue;
                }

                names.Add(device.Name);
            }

            if (codecs)
            {
                names.Sort();
            }
        }
    }
}
