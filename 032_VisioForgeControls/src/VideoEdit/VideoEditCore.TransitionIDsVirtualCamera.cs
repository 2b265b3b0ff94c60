/*
 * Maps transition display names to numeric transition IDs, and wires two optional components into
 * the DirectShow graph held in dsGraph: a barcode reader and a virtual camera sink. The name
 * lookup is a stateless switch. AddVirtualCameraSink runs the video chain videoOutputPin0 →
 * RGB2YUV converter → sink, then the audio chain audioOutputPin0 → sink. The fields
 * videoOutputPin0 and audioOutputPin0 hold COM pin references that the method releases and
 * replaces, so later graph-building steps pick up from whatever pin it leaves there. The audio pin
 * must already be set before the sink is built, because its presence decides whether audio is
 * connected at all.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;

using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.Interfaces;
using VisioForge.MediaFramework.Classes;

namespace VisioForge.Controls.VideoEdit
{
    /// <summary>
    /// This class provides the video edit SDK.
    /// </summary>
    public sealed partial class VideoEditCore : IDisposable, IVideoEditCore
    {
        #region Public

        /// <summary>
        /// Gets the id from name.
        /// </summary>
        /// <param name="name">Name.</param>
        /// <returns>Video Transition Identifiera</returns>
        [Localizable(false)]
        public static int Video_Transition_GetIDFromName(string name)
        {
            // The match is exact and case-sensitive. For example, "Radial, 12 o'clock" gives 201,
            // while "radial, 12 o'clock" falls to the default. A null name also reaches the
            // default, because a C# string switch treats null as matching no case label. The order
            // of the cases does not matter, since each label is unique. The cases are interleaved,
            // and the IDs form separate numeric ranges, one per family of names.
            switch (name)
            {
                case "Horizontal": return 1;
                case "Radial, left-right, top": return 211;
                case "Vertical": return 2;
                case "Radial, up-down, right": return 212;
                case "Upper left": return 3;
                case "Radial, left-right, top-bottom": return 213;
                case "Upper right": return 4;
                case "Radial, up-down, left-right": return 214;
                case "Lower right": return 5;
                case "Radial, top": return 221;
                case "Lower left": return 6;
                case "Radial, right": return 222;
                case "Four corners": return 7;
                case "Radial, bottom": return 223;
                case "Four squares": return 8;
                case "Radial, left": return 224;
                case "Barn doors, vertical": return 21;
                case "Radial, top clockwise, bottom clockwise": return 225;
                case "Barn doors, horizontal": return 22;
                case "Radial, left clockwise, right clockwise": return 226;
                case "Top center": return 23;
                case "Radial, top clockwise, bottom anticlockwise": return 227;
                case "Right center": return 24;
                case "Radial, left clockwise, right anticlockwise": return 228;
                case "Bottom center": return 25;
                case "Radial, top split": return 231;
                case "Left center": return 26;
                case "Radial, right split": return 232;
                case "Diagonal, NW to SE": return 41;
                case "Radial, bottom split": return 233;
                case "Diagonal, NE to SW": return 42;
                case "Radial, left split": return 234;
                case "Triangles, top/bottom": return 43;
                case "Radial, top-bottom split": return 235;
                case "Triangles, left/right": return 44;
                case "Radial, left-right split": return 236;
                case "Diagonal stripe, SW to NE": return 45;
                case "Radial, top-left corner": return 241;
                case "Diagonal stripe, NW to SE": return 46;
                case "Radial, bottom-left corner": return 242;
                case "Cross": return 47;
                case "Radial, bottom-right corner": return 243;
                case "Diamond Box": return 48;
                case "Radial, top-right corner": return 244;
                case "Wedge, top": return 61;
                case "Radial, top-left, bottom-right": return 245;
                case "Wedge, right": return 62;
                case "Radial, bottom-left, top-right": return 246;
                case "Wedge, bottom": return 63;
                case "Center radial, top": return 251;
                case "Wedge, left": return 64;
                case "Center radial, left": return 252;
                case "V": return 65;
                case "Center radial, bottom": return 253;
                case "V, right": return 66;
                case "Center radial, right": return 254;
                case "V, inverted": return 67;
                case "Box radial, right": return 261;
                case "V, left": return 68;
                case "Box radial, top": return 262;
                case "Sawtooth, left": return 71;
                case "Center radial, top, bottom": return 263;
                case "Sawtooth, top": return 72;
                case "Center radial, left, right": return 264;
                case "Sawtooth, vertical": return 73;
                case "Matrix, horizontal": return 301;
                case "Sawtooth, horizontal": return 74;
                case "Matrix, vertical": return 302;
                case "Box": return 101;
                case "Matrix, diagonal, top-left": return 303;
                case "Diamond": return 102;
                case "Matrix, diagonal, top-right": return 304;
                case "Triangle, up": return 103;
                case "Matrix, diagonal, bottom-right": return 305;
                case "Triangle, right": return 104;
                case "Matrix, diagonal, bottom-left": return 306;
                case "Triangle, bottom": return 105;
                case "Matrix, clockwise top-left": return 310;
                case "Triangle, left": return 106;
                case "Matrix, clockwise top-right": return 311;
                case "Arrow head, up": return 107;
                case "Matrix, clockwise bottom-right": return 312;
                case "Arrow head, right": return 108;
                case "Matrix, clockwise bottom-left": return 313;
                case "Arrow head, down": return 109;
                case "Matrix, anticlockwise top-left": return 314;
                case "Arrow head, left": return 110;
                case "Matrix, anticlockwise top-right": return 315;
                case "Pentagon, up": return 111;
                case "Matrix, anticlockwise bottom-right": return 316;
                case "Pentagon, down": return 112;
                case "Matrix, anticlockwise bottom-left": return 317;
                case "Hexagon": return 113;
                case "Matrix, vertical top-left, top-right": return 320;
                case "Hexagon, rotated": return 114;
                case "Matrix, vertical bottom-left, bottom-right": return 321;
                case "Circle": return 119;
                case "Matrix, vertical top-left, bottom-right": return 322;
                case "Oval, horizontal": return 120;
                case "Matrix, vertical bottom-left, top-right": return 323;
                case "Oval, vertical": return 121;
                case "Matrix, horizontal top-left, bottom-left": return 324;
                case "Eye, horizontal": return 122;
                case "Matrix, horizontal top-right, bottom-right": return 325;
                case "Eye, vertical": return 123;
                case "Matrix, horizontal top-left, bottom-right": return 326;
                case "Rounded rectangle, horizontal": return 124;
                case "Matrix, horizontal top-right, bottom-left": return 327;
                case "Rounded rectangle, vertical": return 125;
                case "Matrix, diagonal bottom-left, top-right": return 328;
                case "4-point star": return 127;
                case "Matrix, diagonal top-left, bottom-right": return 329;
                case "Matrix, top double spiral": return 340;
                case "6-point star": return 129;
                case "Matrix, bottom double spiral": return 341;
                case "Heart": return 130;
                case "Matrix, left double spiral": return 342;
                case "Keyhole": return 131;
                case "Matrix, right double spiral": return 343;
                case "Radial, 12 o'clock": return 201;
                case "Matrix, quad spiral, top-bottom": return 344;
                case "Radial, 3 o'clock": return 202;
                case "Matrix, quad spiral, left-right": return 345;
                case "Radial, 6 o'clock": return 203;
                case "Waterfall, left": return 350;
                case "Radial, 9 o'clock": return 204;
                case "Waterfall, right": return 351;
                case "Radial, 12 + 6 o'clock": return 205;
                case "Waterfall, horizontal, left": return 352;
                case "Radial, 3 + 9 o'clock": return 206;
                case "Waterfall, horizontal, right": return 353;
                case "Radial, 4-way": return 207;
                case "Random mask": return 409;
                // Fade-In and Fade-Out share no range with the pattern transitions. Their IDs sit
                // apart at 900 and 901.
                case "Fade-In": return 900;
                case "Fade-Out": return 901;
                // 0 is returned for any unknown, empty or null name, so callers can treat 0 as "no
                // such transition".
                default: return 0;
            }
        }

        #endregion

        #region Static Methods

        private static void LoadTrustedFilters()
        {
        }

        #endregion

        /// <summary>
        /// Add barcode reader.
        /// </summary>
        private void AddBarcodeReader()
        {
            // The enabled flag and barcode type are read once, here, when the reader is built.
            BarcodeReaderVF barcodeReaderDS = new BarcodeReaderVF();

            barcodeReaderDS.Enabled = Barcode_Reader_Enabled;
            barcodeReaderDS.BarcodeType = Barcode_Reader_Type;

            // The new reader goes into the field before the handler is attached, so
            // onBarcodeHandler is subscribed on the instance the rest of the class uses. Each call
            // makes a new reader and subscribes the handler on that instance only.
            vfBarcodeReader = barcodeReaderDS;
            vfBarcodeReader.OnBarcode += onBarcodeHandler;
        }

        /// <summary>
        /// Adds the virtual camera sink.
        /// </summary>
        [Localizable(false)]
        private void AddVirtualCameraSink()
        {
            // AudioEnabled depends on whether audioOutputPin0 is non-null at this moment. If the
            // audio pin is assigned after this call, the sink never gets audio.
            DSVirtualCameraSink vss = new DSVirtualCameraSink(coreLogger)
            {
                AudioEnabled = audioOutputPin0 != null
            };
            // The license key is set on the sink before Init, which is the first call that touches
            // the graph.
            vss.LicenseKey = Virtual_Camera_Output_LicenseKey;

            // The field is set before Init. If Init or InitIntf fails and the method returns,
            // dsVirtualCameraSink still refers to this sink.
            dsVirtualCameraSink = vss;

            // A failed Init returns without logging anything here. Both output pins are left as
            // they are, so later stages still see the original pins.
            if (!dsVirtualCameraSink.Init(dsGraph))
            {
                return;
            }

            // InitIntf runs only after Init succeeds. A failure here also returns early without
            // touching either pin.
            if (!dsVirtualCameraSink.InitIntf())
            {
                return;
            }

            // The converter sits between the current video output and the sink. The field is
            // assigned before InitCLSID, so it keeps the filter object even if adding the filter
            // to the graph fails.
            rgbToYuvFilter = new DSBaseFilter(coreLogger);
            if (!rgbToYuvFilter.InitCLSID(dsGraph, DSFilterInitInfoConsts.VFRGB2YUV))
            {
                coreLogger?.Error("Unable to add RGB2YUV filter.");
                return;
            }

            // A non-zero result means failure. In that case videoOutputPin0 stays on the original
            // pin, and the audio part below still runs.
            if (rgbToYuvFilter.ConnectIn(dsGraph, videoOutputPin0, false, false, null) != 0)
            {
                coreLogger?.Error("Unable to connect RGB2YUV filter to video output pin.");
            }
            else
            {
                // The pin just fed into the converter is released here. It will be replaced, and
                // leaving the field pointing at a connected pin would hand a used pin to later
                // stages.
                if (videoOutputPin0 != null)
                {
                    Marshal.ReleaseComObject(videoOutputPin0);
                    videoOutputPin0 = null;
                }

                // For a short time the field holds the converter's output pin, which is the pin
                // handed to the sink next.
                rgbToYuvFilter.GetOut(out videoOutputPin0);

                // If this connection fails, videoOutputPin0 keeps the converter's output pin
                // rather than a tee pin.
                if (dsVirtualCameraSink.ConnectVideoIn(dsGraph, videoOutputPin0) != 0)
                {
                    coreLogger?.Error("Unable to connect RTSP streamer to RGB2YUV filter.");
                }
                else
                {
                    // Once the sink has taken the converter's output, that pin is released. The
                    // field is then pointed at output pin 2 of videoOutputTee.
                    if (videoOutputPin0 != null)
                    {
                        Marshal.ReleaseComObject(videoOutputPin0);
                        videoOutputPin0 = null;
                    }

                    // The tee pin obtained here becomes the video output that later graph-building
                    // steps see.
                    videoOutputTee.GetOutPin(2, out videoOutputPin0);
                }
            }

            // When no audio pin was found at construction, the method ends here and audioOutputPin0 is
            // left as it is.
            if (!dsVirtualCameraSink.AudioEnabled)
            {
                return;
            }

            // A non-zero result is logged and the method returns, leaving audioOutputPin0 on the
            // pin it already had.
            if (dsVirtualCameraSink.ConnectAudioIn(dsGraph, audioOutputPin0) != 0)
            {
                coreLogger?.Error("Unable to connect virtual audio card sink to audio output pin.");
                return;
            }

            // The audio pin is released only after a successful connection and replaced with output
            // pin 2 of audioOutputTee, so AddAudioOutput still finds an audio pin.
            if (audioOutputPin0 != null)
            {
                Marshal.ReleaseComObject(audioOutputPin0);
                audioOutputPin0 = null;
            }

            // After this call, audioOutputPin0 refers to output pin 2 of audioOutputTee instead of
            // the pin the sink took.
            audioOutputTee.GetOutPin(2, out audioOutputPin0);
        }
    }
}
