/*
 * Reads a capture device's crossbar layout through DirectShow, builds device and Windows Media
 * profile lists from resources supplied by SharedResources, and checks the format and checksum of
 * a key string. GetDeviceCapabilities hands the same deviceProfiles list that LoadProfiles appends
 * to into the capture source it opens, so the profiles loaded before that call are the ones the
 * source is given. GetDeviceCapabilities builds a throwaway filter graph, lets the capture source
 * insert its crossbar, copies every input and output pin into the caller's lists, then releases
 * the graph. IsKeyValid strips a key down to 24 characters and compares its last four against
 * GetChecksum of the first twenty.
 */
namespace VisioForge.Controls.VideoCapture
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Xml;

    using DirectShowLib;

    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;

    #endregion

    /// <summary>
    ///   Video Capture Slave Sub-Controller.
    /// </summary>
    public sealed partial class VideoCaptureSlave : IDisposable
    {
        #region Private methods

        /// <summary>
        /// Fills the caller's lists with the crossbar pins of the named device and returns true
        /// only when the source exposes a crossbar filter. With a null or empty name, or with no
        /// crossbar, it returns false and the lists stay empty. crossbarConnections is cleared but
        /// never filled here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool GetDeviceCapabilities(string dev_name, List<VFCrossBarOutputPin> crossbar, List<string> crossbarOutputs, List<VFCrossBarInputPin> crossbarInputs, List<VFCrossBarConnections> crossbarConnections, bool get_tvaudio_crossbar_status = false)
        {
            bool result = false;

            // The lists are cleared first, so a false result always leaves them empty rather than
            // holding a previous device's pins.
            crossbar.Clear();
            crossbarOutputs.Clear();
            crossbarInputs.Clear();
            crossbarConnections.Clear();

            // Holds the names already used within one pass, so that repeated connector types get
            // numbered suffixes.
            List<string> crossbarLocalInputs = new List<string>();

            // A private graph and builder are used only to probe the device; both are released
            // before returning.
            IFilterGraph2 graph = (DirectShowLib.IFilterGraph2)new FilterGraph();

            ICaptureGraphBuilder2 _captureGraphBuilder = (ICaptureGraphBuilder2)new CaptureGraphBuilder2();
            _captureGraphBuilder.SetFiltergraph(graph);

            if (!string.IsNullOrEmpty(dev_name))
            {
                // The source is built only to reach the crossbar: VideoCaptureMode and
                // DirectCapture are off and no file or encoder is set.
                var source = new DSVideoCaptureSource
                {
                    DevicesProfiles = this.deviceProfiles,
                    Name = dev_name,
                    VideoCaptureMode = false,
                    DirectCapture = false,
                    Filename = string.Empty,
                    InternalMPEGEncoder = string.Empty
                };

                // Both casts use 'as', so each field is null when filterGraph does not implement
                // that interface.
                _mediaControl = filterGraph as IMediaControl;
                _mediaEvent = filterGraph as IMediaEvent;

                int pinCount;
                int crossbarPinCount;

                IAMCrossbar crossbarFilter;
                // Init reports the crossbar it found through crossbarFilter; null means the device
                // has none and the method falls through with result still false.
                source.Init(graph, _captureGraphBuilder, out crossbarFilter, false, get_tvaudio_crossbar_status);

                if (crossbarFilter != null)
                {
                    result = true;

                    // IAMCrossbar.get_PinCounts returns the output count first and the input count
                    // second, so pinCount counts outputs and crossbarPinCount counts inputs.
                    crossbarFilter.get_PinCounts(out pinCount, out crossbarPinCount);

                    crossbarLocalInputs.Clear();
                    PhysicalConnectorType pinTypeNum;

                    for (int i = 0; i < crossbarPinCount; i++)
                    {
                        var cii = new VFCrossBarInputPin {PinIndex = i};

                        int relatedPinIndex;
                        // Passing true asks for input pin info; RelatedPinIndex is the index of
                        // the paired pin the crossbar reports, such as the audio pin that goes
                        // with a video input.
                        crossbarFilter.get_CrossbarPinInfo(true, i, out relatedPinIndex, out pinTypeNum);
                        cii.RelatedPinIndex = relatedPinIndex;

                        string pinName = DSHelper.Crossbar_GetPhysicalPinName(pinTypeNum);

                        // Duplicate connector types are renamed: three inputs of the same type
                        // become "X", "X 2" and "X 3". Only suffixes 2 to 20 are tried, so if all
                        // of them are taken the name stays a duplicate.
                        if (crossbarLocalInputs.IndexOf(pinName) == -1)
                        {
                            crossbarLocalInputs.Add(pinName);
                        }
                        else		// multiply inputs
                        {
                            for (int j = 2; j <= 20; j++)
                            {
                                if (crossbarLocalInputs.IndexOf(pinName + ' ' + j) == -1)
                                {
                                    pinName = pinName + ' ' + j;
                                    crossbarLocalInputs.Add(pinName);
                                    break;
                                }
                            }
                        }

                        cii.Name = pinName;

                        crossbarInputs.Add(cii);
                    }

                    // outputs
                    for (int i = 0; i < pinCount; i++)
                    {
                        // Output names are not deduplicated, so crossbarOutputs can hold the same
                        // name more than once.
                        var co = new VFCrossBarOutputPin {PinIndex = i};
                        int relatedPinIndex;

                        crossbarFilter.get_CrossbarPinInfo(false, i, out relatedPinIndex, out pinTypeNum);
                        co.Name = DSHelper.Crossbar_GetPhysicalPinName(pinTypeNum);

                        co.RelatedPinIndex = relatedPinIndex;

                        int is_routed_to;
                        // get_IsRoutedTo gives the index of the input pin currently feeding output
                        // i.
                        crossbarFilter.get_IsRoutedTo(i, out is_routed_to);
                        co.RoutedTo = is_routed_to;

                        crossbarOutputs.Add(co.Name);

                        // The input names are rebuilt for each output with the same numbering rule
                        // and pin order, so each output's InputPins carry the same names as the
                        // entries in crossbarInputs.
                        crossbarLocalInputs.Clear();

                        for (int j = 0; j < crossbarPinCount; j++)
                        {
                            var ci = new VFCrossBarInputPin
                            {
                                PinIndex = j
                            };
                            
                            int relatedPinIndex2;

                            crossbarFilter.get_CrossbarPinInfo(true, j, out relatedPinIndex2, out pinTypeNum);
                            ci.RelatedPinIndex = relatedPinIndex2;

                            string pinName = DSHelper.Crossbar_GetPhysicalPinName(pinTypeNum);

                            if (crossbarLocalInputs.IndexOf(pinName) == -1)
                            {
                                crossbarLocalInputs.Add(pinName);
                            }
                            else		// multiply inputs
                            {
                                for (int k = 2; k <= 20; k++)
                                {
                                    if (crossbarLocalInputs.IndexOf(pinName + ' ' + k) == -1)
                                    {
                                        pinName = pinName + ' ' + k;
                                        crossbarLocalInputs.Add(pinName);
                                        break;
                                    }
                                }
                            }

                            ci.Name = pinName;

                            // CanRoute returns an HRESULT; only 0 (S_OK) counts as routable, and
                            // only routable inputs are added to this output's InputPins.
                            int hr = crossbarFilter.CanRoute(i, j);
                            if (hr == 0)
                            {
                                ci.CanRoute = true;
                                // RealPinIndex keeps the crossbar's own input index, because
                                // InputPins holds only the routable subset and its list positions
                                // do not match j.
                                ci.RealPinIndex = j;
                                co.InputPins.Add(ci);
                            }
                        }

                        crossbar.Add(co);
                    }
                }

                // The source is cleared before the COM objects are released, and the crossbar is
                // released only when one was obtained.
                source.Clear();

                Marshal.ReleaseComObject(graph);
                Marshal.ReleaseComObject(_captureGraphBuilder);
                if (crossbarFilter != null)
                    Marshal.ReleaseComObject(crossbarFilter);
            }

            return result;
        }

        /// <summary>
        ///   The helpful_ get frame from file.
        /// </summary>
        /// <param name = "filename">The filename.</param>
        /// <param name = "time">The time.</param>
        /// <param name="oldWay">The old way.</param>
        /// <returns>The <see cref="Bitmap" />.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Bitmap Helpful_GetFrameFromFile(string filename, int time, bool oldWay)
        {
            // Hands the request to DSHelper.GetFrameFromFile with the DirectShow file source type;
            // time and oldWay are passed through unchanged.
            return DSHelper.GetFrameFromFile(filename, time, oldWay, VisioForge.Types.VFMediaPlayerSource.File_DS);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadProfiles()
        {
            try
            {
                // Builds the list of capture-card profiles from the embedded XML and appends them
                // to deviceProfiles. Every exception is swallowed, so profiles added before a failure
                // stay in the list and the rest are skipped.
                string configString = SharedResources.DeviceProfiles();

                var cfgDoc = new XmlDocument();
                // A null XmlResolver stops LoadXml from fetching external DTDs or entities named
                // in the XML.
                cfgDoc.XmlResolver = null;
                cfgDoc.LoadXml(configString);

                // The root element must be "tuners"; any other root leaves deviceProfiles
                // unchanged.
                XmlNode xnAllTuners = cfgDoc.SelectSingleNode("tuners");
                if (xnAllTuners == null)
                {
                    return;
                }

                for (int i = 0; i < xnAllTuners.ChildNodes.Count; ++i)
                {
                    var aDevice = new DSDeviceProfile();
                    XmlNode xnTuner = xnAllTuners.ChildNodes[i];
                    // Comment and whitespace child nodes have null Attributes and are skipped
                    // here, so only elements become profiles.
                    if (xnTuner == null || xnTuner.Attributes == null)
                    {
                        continue;
                    }

                    // A missing required attribute makes the indexer return null, and the .Value
                    // access then throws.
                    aDevice.OfficialName = xnTuner.Attributes["official_name"].Value;
                    aDevice.Device = xnTuner.Attributes["name"].Value;
                    aDevice.DeviceID = xnTuner.Attributes["ID"].Value;
                    // Convert.ToBoolean accepts only "True" or "False", ignoring case, and throws
                    // on any other text; MPEG-2 is parsed through DSDeviceProfile.StringToBool
                    // instead.
                    aDevice.TV = Convert.ToBoolean(xnTuner.Attributes["TV"].Value);
                    aDevice.Radio = Convert.ToBoolean(xnTuner.Attributes["Radio"].Value);
                    aDevice.BDA = Convert.ToBoolean(xnTuner.Attributes["BDA"].Value);
                    aDevice.MPEG2 = DSDeviceProfile.StringToBool(xnTuner.Attributes["MPEG-2"].Value);
                    aDevice.MCE = Convert.ToBoolean(xnTuner.Attributes["MCE"].Value);

                    // The filters element and each filter inside it are optional; a filter that is
                    // absent leaves that profile property at its default.
                    XmlNode filters = xnTuner.SelectSingleNode("filters");
                    if (filters != null)
                    {
                        var tvtuner = filters.SelectSingleNode("tvtuner");
                        if (tvtuner != null && tvtuner.Attributes != null)
                            aDevice.TVTuner = tvtuner.Attributes["name"].Value;

                        XmlNode tvaudio = filters.SelectSingleNode("tvaudio");
                        if (tvaudio != null && tvaudio.Attributes != null)
                            aDevice.TVAudio = tvaudio.Attributes["name"].Value;

                        XmlNode crossbarNode = filters.SelectSingleNode("crossbar");
                        if (crossbarNode != null && crossbarNode.Attributes != null)
                            aDevice.Crossbar = crossbarNode.Attributes["name"].Value;

                        XmlNode mux = filters.SelectSingleNode("mux");
                        if (mux != null && mux.Attributes != null)
                            aDevice.Mux = mux.Attributes["name"].Value;

                        XmlNode video_profile = filters.SelectSingleNode("videncoder");
                        if (video_profile != null && video_profile.Attributes != null)
                            aDevice.VideoEncoder = video_profile.Attributes["name"].Value;

                        XmlNode audio_profile = filters.SelectSingleNode("audencoder");
                        if (audio_profile != null && audio_profile.Attributes != null)
                            aDevice.AudioEncoder = audio_profile.Attributes["name"].Value;
                    }

                    // Each child of connections_enc with attributes becomes one DSConnection in
                    // document order, and all four attributes must be present.
                    XmlNode connections_enc = xnTuner.SelectSingleNode("connections_enc");
                    if (connections_enc != null)
                    {
                        for (int j = 0; j < connections_enc.ChildNodes.Count; ++j)
                        {
                            XmlNode connection_enc = connections_enc.ChildNodes[j];
                            if (connection_enc.Attributes != null)
                            {
                                var connectionEnc = new DSConnection();

                                connectionEnc.SrcFilter = connection_enc.Attributes["src_filter"].Value;
                                connectionEnc.SrcPin = connection_enc.Attributes["src_pin"].Value;
                                connectionEnc.DestFilter = connection_enc.Attributes["dest_filter"].Value;
                                connectionEnc.DestPin = connection_enc.Attributes["dest_pin"].Value;

                                aDevice.ConnectionsEnc.Add(connectionEnc);
                            }
                        }
                    }

                    // Same parsing as connections_enc, but the results go to ConnectionsSrc.
                    XmlNode connections_src = xnTuner.SelectSingleNode("connections_src");
                    if (connections_src != null)
                    {
                        for (int j = 0; j < connections_src.ChildNodes.Count; ++j)
                        {
                            XmlNode connection_src = connections_src.ChildNodes[j];
                            if (connection_src.Attributes != null)
                            {
                                var connectionSrc = new DSConnection();

                                connectionSrc.SrcFilter = connection_src.Attributes["src_filter"].Value;
                                connectionSrc.SrcPin = connection_src.Attributes["src_pin"].Value;
                                connectionSrc.DestFilter = connection_src.Attributes["dest_filter"].Value;
                                connectionSrc.DestPin = connection_src.Attributes["dest_pin"].Value;

                                aDevice.ConnectionsSrc.Add(connectionSrc);
                            }
                        }
                    }

                    deviceProfiles.Add(aDevice);
                }
            }
            catch
            {
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadWMInternalProfilesLocal()
        {
            // Both fields are passed by ref so SharedResources can replace the list instances and
            // not just add to them.
            SharedResources.LoadWMInternalProfiles(ref wmInternalProfileNames, ref wmInternalProfileData);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void LoadWMV8Profiles()
        {
            List<string> aprofiles;
            List<string> vprofiles;

            // The two lists are paired by index: entry i of aprofiles becomes the Name and entry i
            // of vprofiles the Description of one profile.
            SharedResources.WMV8Profiles(out aprofiles, out vprofiles);

            // If the counts differ, nothing is added, because the pairs cannot be matched.
            if (aprofiles.Count != vprofiles.Count)
            {
                return;
            }

            for (int i = 0; i < aprofiles.Count; ++i)
            {
                var profile = new DSWMV8Profile { Name = aprofiles[i], Description = vprofiles[i] };

                this.wmv8ProfileList.Add(profile);
            }

            // The IDs are assigned by position, so each fixed GUID belongs to whichever profile
            // sits at that index in the order WMV8Profiles returns them.
            if (wmv8ProfileList.Count > 0)
            {
                wmv8ProfileList[0].ID = new Guid(0xfeedbcdf, 0x3fac, 0x4c93, 0xac, 0x0d, 0x47, 0x94, 0x1e, 0xc7, 0x2c, 0x0b);
                wmv8ProfileList[1].ID = new Guid(0xaee16dfa, 0x2c14, 0x4a2f, 0xad, 0x3f, 0xa3, 0x03, 0x40, 0x31, 0x78, 0x4f);
                wmv8ProfileList[2].ID = new Guid(0xd66920c4, 0xc21f, 0x4ec8, 0xa0, 0xb4, 0x95, 0xcf, 0x2b, 0xd5, 0x7f, 0xc4);
                wmv8ProfileList[3].ID = new Guid(0x5bdb5a0e, 0x979e, 0x47d3, 0x95, 0x96, 0x73, 0xb3, 0x86, 0x39, 0x2a, 0x55);
                wmv8ProfileList[4].ID = new Guid(0xd8722c69, 0x2419, 0x4b36, 0xb4, 0xe0, 0x6e, 0x17, 0xb6, 0x05, 0x64, 0xe5);
                wmv8ProfileList[5].ID = new Guid(0x3df678d9, 0x1352, 0x4186, 0xbb, 0xf8, 0x74, 0xf0, 0xc1, 0x9b, 0x6a, 0xe2);
                wmv8ProfileList[6].ID = new Guid(0x254e8a96, 0x2612, 0x405c, 0x80, 0x39, 0xf0, 0xbf, 0x72, 0x5c, 0xed, 0x7d);
                wmv8ProfileList[7].ID = new Guid(0xa2e300b4, 0xc2d4, 0x4fc0, 0xb5, 0xdd, 0xec, 0xbd, 0x94, 0x8d, 0xc0, 0xdf);
                wmv8ProfileList[8].ID = new Guid(0xbbc75500, 0x33d2, 0x4466, 0xb8, 0x6b, 0x12, 0x2b, 0x20, 0x1c, 0xc9, 0xae);
                wmv8ProfileList[9].ID = new Guid(0x29b00c2b, 0x09a9, 0x48bd, 0xad, 0x09, 0xcd, 0xae, 0x11, 0x7d, 0x1d, 0xa7);
                wmv8ProfileList[10].ID = new Guid(0x74d01102, 0xe71a, 0x4820, 0x8f, 0x0d, 0x13, 0xd2, 0xec, 0x1e, 0x48, 0x72);
                wmv8ProfileList[11].ID = new Guid(0xc8c2985f, 0xe5d9, 0x4538, 0x9e, 0x23, 0x9b, 0x21, 0xbf, 0x78, 0xf7, 0x45);
                wmv8ProfileList[12].ID = new Guid(0x931d1bee, 0x617a, 0x4bcd, 0x99, 0x05, 0xcc, 0xd0, 0x78, 0x66, 0x83, 0xee);
                wmv8ProfileList[13].ID = new Guid(0x9227c692, 0xae62, 0x4f72, 0xa7, 0xea, 0x73, 0x60, 0x62, 0xd0, 0xe2, 0x1e);
                wmv8ProfileList[14].ID = new Guid(0xec298949, 0x639b, 0x45e2, 0x96, 0xfd, 0x4a, 0xb3, 0x2d, 0x59, 0x19, 0xc2);
                wmv8ProfileList[15].ID = new Guid(0x7ea3126d, 0xe1ba, 0x4716, 0x89, 0xaf, 0xf6, 0x5c, 0xee, 0x0c, 0x0c, 0x67);
                wmv8ProfileList[16].ID = new Guid(0x7e4cab5c, 0x35dc, 0x45bb, 0xa7, 0xc0, 0x19, 0xb2, 0x80, 0x70, 0xd0, 0xcc);
                wmv8ProfileList[17].ID = new Guid(0x60907f9f, 0xb352, 0x47e5, 0xb2, 0x10, 0x0e, 0xf1, 0xf4, 0x7e, 0x9f, 0x9d);
                wmv8ProfileList[18].ID = new Guid(0x5ee06be5, 0x492b, 0x480a, 0x8a, 0x8f, 0x12, 0xf3, 0x73, 0xec, 0xf9, 0xd4);
                wmv8ProfileList[19].ID = new Guid(0x09bb5bc4, 0x3176, 0x457f, 0x8d, 0xd6, 0x3c, 0xd9, 0x19, 0x12, 0x3e, 0x2d);
                wmv8ProfileList[20].ID = new Guid(0x1fc81930, 0x61f2, 0x436f, 0x9d, 0x33, 0x34, 0x9f, 0x2a, 0x1c, 0x0f, 0x10);
                wmv8ProfileList[21].ID = new Guid(0x407b9450, 0x8bdc, 0x4ee5, 0x88, 0xb8, 0x6f, 0x52, 0x7b, 0xd9, 0x41, 0xf2);
                wmv8ProfileList[22].ID = new Guid(0x8c45b4c7, 0x4aeb, 0x4f78, 0xa5, 0xec, 0x88, 0x42, 0x0b, 0x9d, 0xad, 0xef);
                wmv8ProfileList[23].ID = new Guid(0x6e2a6955, 0x81df, 0x4943, 0xba, 0x50, 0x68, 0xa9, 0x86, 0xa7, 0x08, 0xf6);
                wmv8ProfileList[24].ID = new Guid(0x3510a862, 0x5850, 0x4886, 0x83, 0x5f, 0xd7, 0x8e, 0xc6, 0xa6, 0x40, 0x42);
                wmv8ProfileList[25].ID = new Guid(0x0f10d9d3, 0x3b04, 0x4fb0, 0xa3, 0xd3, 0x88, 0xd4, 0xac, 0x85, 0x4a, 0xcc);
                wmv8ProfileList[26].ID = new Guid(0x048439ba, 0x309c, 0x440e, 0x9c, 0xb4, 0x3d, 0xcc, 0xa3, 0x75, 0x64, 0x23);
            }
        }

        /// <summary>
        /// Combines two shifted views of value into one byte. shift1 is reduced to 0..24 and shift2
        /// to 0..2, then the cast to byte keeps only the low 8 bits of the XOR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte MixByte(long value, byte shift1, byte shift2, byte mask)
        {
            byte result;

            try
            {
                shift1 %= 25;
                shift2 %= 3;

                // An odd shift1 masks the second term with AND, and an even one ORs it with mask.
                // Example with value 0x1234, shift1 4, shift2 1, mask 0x0F: (0x123 & 0xFF) = 0x23,
                // 0x91A | 0x0F = 0x91F, the XOR is 0x93C, and the result byte is 0x3C.
                if (shift1 % 2 != 0)
                {
                    result = (byte)(((value >> shift1) & 255L) ^ ((value >> shift2) & mask));
                }
                else
                {
                    result = (byte)(((value >> shift1) & 255L) ^ ((value >> shift2) | mask));
                }
            }
            catch
            {
                result = 0;
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static string GetChecksum(string text)
        {
            try
            {
                // The two running sums start at 86 and 175, not 0, so even an empty string gives a
                // nonzero checksum: (86 << 8) + 175 = 0x56AF, returned as "56AF".
                ushort sum1 = 86;
                ushort sum2 = 175;

                for (int i = 0; i < text.Length; i++)
                {
                    // Each char is cast to byte, so only its low 8 bits count. Subtracting 255
                    // once is enough because each sum is at most 255 before the add, so sum2 + 255
                    // and sum1 + sum2 never exceed 510. A sum of exactly 255 stays 255 and does
                    // not wrap to 0.
                    sum2 += (byte)text[i];
                    if (sum2 > 255)
                    {
                        sum2 -= 255;
                    }

                    sum1 += sum2;
                    if (sum1 > 255)
                    {
                        sum1 -= 255;
                    }
                }

                // sum1 fills the high byte and sum2 the low byte. For "A" (65): sum2 = 175 + 65 =
                // 240, sum1 = 86 + 240 = 326 - 255 = 71, checksum = 71 * 256 + 240 = 0x47F0,
                // returned as "47F0".
                ushort checksum = (ushort)((sum1 << 8) + sum2);
                // "x4" pads with leading zeros, so the result always has four characters, which is
                // the length IsKeyValid cuts from the key.
                return checksum.ToString("x4").ToUpperInvariant();
            }
            catch
            {
                return string.Empty;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        [Localizable(false)]
        private static bool IsKeyValid(string key)
        {
            try
            {
                // Dashes may appear anywhere and in any number; uppercasing with the invariant
                // culture matches the uppercase hex that GetChecksum returns, so lowercase
                // checksum digits are accepted.
                string value = key.Replace("-", string.Empty).ToUpper(CultureInfo.InvariantCulture);
                if (value.Length != 24)
                {
                    return false;
                }

                // Characters 20 to 23 are the checksum, and Remove leaves only characters 0 to 19,
                // so the checksum is computed over the first twenty characters alone.
                string checksum = value.Substring(20, 4);
                value = value.Remove(20, 4);

                return checksum == GetChecksum(value);
            }
            catch
            {
                return false;
            }
        }

        #endregion
    }
}
