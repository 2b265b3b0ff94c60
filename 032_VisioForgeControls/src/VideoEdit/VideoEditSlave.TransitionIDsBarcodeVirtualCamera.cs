/*
 * Turns transition names into numeric IDs, builds a frame barcode reader from the current reader
 * settings, and wires a virtual camera output into the DirectShow graph held in engineFilterGraph.
 * ConnectVCS first disposes any sink and converter left from an earlier call. It then creates a
 * fresh sink and inserts an RGB-to-YUV converter between videoChainEndPin and the sink's video
 * input. Finally it connects audioOutPin0 to the sink's audio input. Along the way it moves
 * videoChainEndPin and audioOutPin0 forward and releases the COM pin references it no longer
 * holds.
 */
namespace VisioForge.Controls.VideoEdit
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using NLog;
    using DirectShowLib;
    using VisioForge.MediaFramework;
    using VisioForge.MediaFramework.Classes;
    using VisioForge.Types;
    
    /// <summary>
    /// // Slave mode
    /// </summary>
    public sealed partial class VideoEditSlave : IDisposable
    {
        /// <summary>
        /// Gets video transition type number by its name
        /// </summary>
        /// <param name="name">Name</param>
        /// <returns>Video transition type number</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        public static int Video_Transition_GetIDFromName(string name)
        {
            // The match is exact and case-sensitive, so "Circle" returns 119 but "circle" or
            // "Circle " falls through. A null name matches no case and does not throw. The IDs
            // come in separate bands with gaps, such as 1–8, 21–26 and 41–48, so they cannot be
            // treated as a contiguous index.
            switch (name)
            {
                case "Horizontal":
                    return 1;
                case "Vertical":
                    return 2;
                case "Upper left":
                    return 3;
                case "Upper right":
                    return 4;
                case "Lower right":
                    return 5;
                case "Lower left":
                    return 6;
                case "Four corners":
                    return 7;
                case "Four squares":
                    return 8;
                case "Barn doors, vertical":
                    return 21;
                case "Barn doors, horizontal":
                    return 22;
                case "Top center":
                    return 23;
                case "Right center":
                    return 24;
                case "Bottom center":
                    return 25;
                case "Left center":
                    return 26;
                case "Diagonal, NW to SE":
                    return 41;
                case "Diagonal, NE to SW":
                    return 42;
                case "Triangles, top/bottom":
                    return 43;
                case "Triangles, left/right":
                    return 44;
                case "Diagonal stripe, SW to NE":
                    return 45;
                case "Diagonal stripe, NW to SE":
                    return 46;
                case "Cross":
                    return 47;
                case "Diamond Box":
                    return 48;
                case "Wedge, top":
                    return 61;
                case "Wedge, right":
                    return 62;
                case "Wedge, bottom":
                    return 63;
                case "Wedge, left":
                    return 64;
                case "V":
                    return 65;
                case "V, right":
                    return 66;
                case "V, inverted":
                    return 67;
                case "V, left":
                    return 68;
                case "Sawtooth, left":
                    return 71;
                case "Sawtooth, top":
                    return 72;
                case "Sawtooth, vertical":
                    return 73;
                case "Sawtooth, horizontal":
                    return 74;
                case "Box":
                    return 101;
                case "Diamond":
                    return 102;
                case "Triangle, up":
                    return 103;
                case "Triangle, right":
                    return 104;
                case "Triangle, bottom":
                    return 105;
                case "Triangle, left":
                    return 106;
                case "Arrow head, up":
                    return 107;
                case "Arrow head, right":
                    return 108;
                case "Arrow head, down":
                    return 109;
                case "Arrow head, left":
                    return 110;
                case "Pentagon, up":
                    return 111;
                case "Pentagon, down":
                    return 112;
                case "Hexagon":
                    return 113;
                case "Hexagon, rotated":
                    return 114;
                case "Circle":
                    return 119;
                case "Oval, horizontal":
                    return 120;
                case "Oval, vertical":
                    return 121;
                case "Eye, horizontal":
                    return 122;
                case "Eye, vertical":
                    return 123;
                case "Rounded rectangle, horizontal":
                    return 124;
                case "Rounded rectangle, vertical":
                    return 125;
                case "4-point star":
                    return 127;
                case "6-point star":
                    return 129;
                case "Heart":
                    return 130;
                case "Keyhole":
                    return 131;
                case "Radial, 12 o'clock":
                    return 201;
                case "Radial, 3 o'clock":
                    return 202;
                case "Radial, 6 o'clock":
                    return 203;
                case "Radial, 9 o'clock":
                    return 204;
                case "Radial, 12 + 6 o'clock":
                    return 205;
                case "Radial, 3 + 9 o'clock":
                    return 206;
                case "Radial, 4-way":
                    return 207;
                case "Radial, left-right, top":
                    return 211;
                case "Radial, up-down, right":
                    return 212;
                case "Radial, left-right, top-bottom":
                    return 213;
                case "Radial, up-down, left-right":
                    return 214;
                case "Radial, top":
                    return 221;
                case "Radial, right":
                    return 222;
                case "Radial, bottom":
                    return 223;
                case "Radial, left":
                    return 224;
                case "Radial, top clockwise, bottom clockwise":
                    return 225;
                case "Radial, left clockwise, right clockwise":
                    return 226;
                case "Radial, top clockwise, bottom anticlockwise":
                    return 227;
                case "Radial, left clockwise, right anticlockwise":
                    return 228;
                case "Radial, top split":
                    return 231;
                case "Radial, right split":
                    return 232;
                case "Radial, bottom split":
                    return 233;
                case "Radial, left split":
                    return 234;
                case "Radial, top-bottom split":
                    return 235;
                case "Radial, left-right split":
                    return 236;
                case "Radial, top-left corner":
                    return 241;
                case "Radial, bottom-left corner":
                    return 242;
                case "Radial, bottom-right corner":
                    return 243;
                case "Radial, top-right corner":
                    return 244;
                case "Radial, top-left, bottom-right":
                    return 245;
                case "Radial, bottom-left, top-right":
                    return 246;
                case "Center radial, top":
                    return 251;
                case "Center radial, left":
                    return 252;
                case "Center radial, bottom":
                    return 253;
                case "Center radial, right":
                    return 254;
                case "Box radial, right":
                    return 261;
                case "Box radial, top":
                    return 262;
                case "Center radial, top, bottom":
                    return 263;
                case "Center radial, left, right":
                    return 264;
                case "Matrix, horizontal":
                    return 301;
                case "Matrix, vertical":
                    return 302;
                case "Matrix, diagonal, top-left":
                    return 303;
                case "Matrix, diagonal, top-right":
                    return 304;
                case "Matrix, diagonal, bottom-right":
                    return 305;
                case "Matrix, diagonal, bottom-left":
                    return 306;
                case "Matrix, clockwise top-left":
                    return 310;
                case "Matrix, clockwise top-right":
                    return 311;
                case "Matrix, clockwise bottom-right":
                    return 312;
                case "Matrix, clockwise bottom-left":
                    return 313;
                case "Matrix, anticlockwise top-left":
                    return 314;
                case "Matrix, anticlockwise top-right":
                    return 315;
                case "Matrix, anticlockwise bottom-right":
                    return 316;
                case "Matrix, anticlockwise bottom-left":
                    return 317;
                case "Matrix, vertical top-left, top-right":
                    return 320;
                case "Matrix, vertical bottom-left, bottom-right":
                    return 321;
                case "Matrix, vertical top-left, bottom-right":
                    return 322;
                case "Matrix, vertical bottom-left, top-right":
                    return 323;
                case "Matrix, horizontal top-left, bottom-left":
                    return 324;
                case "Matrix, horizontal top-right, bottom-right":
                    return 325;
                case "Matrix, horizontal top-left, bottom-right":
                    return 326;
                case "Matrix, horizontal top-right, bottom-left":
                    return 327;
                case "Matrix, diagonal bottom-left, top-right":
                    return 328;
                case "Matrix, diagonal top-left, bottom-right":
                    return 329;
                case "Matrix, top double spiral":
                    return 340;
                case "Matrix, bottom double spiral":
                    return 341;
                case "Matrix, left double spiral":
                    return 342;
                case "Matrix, right double spiral":
                    return 343;
                case "Matrix, quad spiral, top-bottom":
                    return 344;
                case "Matrix, quad spiral, left-right":
                    return 345;
                case "Waterfall, left":
                    return 350;
                case "Waterfall, right":
                    return 351;
                case "Waterfall, horizontal, left":
                    return 352;
                case "Waterfall, horizontal, right":
                    return 353;
                case "Random mask":
                    return 409;
                case "Fade-In":
                    return 900;
                case "Fade-Out":
                    return 901;
            } // switch
            // No case returns 0, so 0 means the name was not recognised. It covers null, empty,
            // misspelled and wrongly cased names alike.
            return 0;
        }

        /// <summary>
        /// Each call creates a new reader rather than reconfiguring an existing one.
        /// Barcode_Reader_Enabled and Barcode_Reader_Type are read at the moment of the call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void InitSlaveBarcodeReader()
        {
            // The object is fully configured in a local before it is published to the field.
            // Anything reading frameBarcodeReader never sees a reader with default settings.
            var slaveBarcodeReader = new BarcodeReaderVF();
            slaveBarcodeReader.Enabled = Barcode_Reader_Enabled;
            slaveBarcodeReader.BarcodeType = Barcode_Reader_Type;
            // The new reader replaces whatever frameBarcodeReader held before; this method does
            // not touch the previous instance.
            this.frameBarcodeReader = slaveBarcodeReader;

            // The handler is attached after the field is set, so it is bound to the instance now
            // held in frameBarcodeReader.
            frameBarcodeReader.OnBarcode += onBarcodeDetectedHandlers;
        }

        /// <summary>
        /// Sets up the virtual camera sink and its converter in the engineFilterGraph. Video goes
        /// from videoChainEndPin through the converter into the sink, and audio goes from
        /// audioOutPin0 into the sink. A failure to create the sink or the converter stops the
        /// method early. Failed pin connections are only reported through Cwrq9A2HZC.Error, and the
        /// method carries on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        [System.ComponentModel.Localizable(false)]
        private void ConnectVCS()
        {
            // Clear and then Dispose the sink from any previous run, so a repeated call starts
            // from one sink instead of adding another. Any exception from this teardown is
            // swallowed so that setup still proceeds.
            try
            {
                if (virtualCameraOutputSink != null)
                {
                    virtualCameraOutputSink.Clear();
                    virtualCameraOutputSink.Dispose();
                    virtualCameraOutputSink = null;
                }
            }
            catch
            {
            }

            // Same teardown for the converter from a previous run, again ignoring exceptions.
            try
            {
                if (rgb2YuvFilter != null)
                {
                    rgb2YuvFilter.Clear();
                    rgb2YuvFilter.Dispose();
                    rgb2YuvFilter = null;
                }
            }
            catch
            {
            }

            // A new sink object is created on every call, after the old one has been released
            // above.
            virtualCameraOutputSink = new DSVirtualCameraSink();
            // Audio is decided here from audioOutPin0, not at the audio step below. A null audio pin
            // means the sink is set up for video only.
            virtualCameraOutputSink.AudioEnabled = audioOutPin0 != null;

            // Both Init and InitIntf must succeed. On an early return the new sink stays in
            // virtualCameraOutputSink, no converter is created, and videoChainEndPin and
            // audioOutPin0 are left as they were.
            if (!virtualCameraOutputSink.Init(engineFilterGraph) || !virtualCameraOutputSink.InitIntf())
            {
                return;
            }

            // add rgb2yuv
            rgb2YuvFilter = new DSBaseFilter();

            // The converter is created from the fixed class ID in the graph. If that fails, the
            // sink created above remains with nothing connected to it, and audio is not attempted.
            if (!rgb2YuvFilter.InitCLSID(engineFilterGraph, new Guid("3BDA461E-12DB-4C24-9815-B68D1AA4D34A"))) // CLSID_RGB2YUV
            {
                Cwrq9A2HZC.Error("Unable to add RGB2YUV filter.");
                return;
            }

            // rgb2yuv input
            if (rgb2YuvFilter.ConnectIn(engineFilterGraph, videoChainEndPin, false, false, null) != 0)
            {
                // On a failed input connection, videoChainEndPin still holds the original video output
                // pin, and the audio step below still runs.
                Cwrq9A2HZC.Error("Unable to connect RGB2YUV filter to video output pin.");
            }
            else
            {
                // The converter's input now uses this pin, so the method's own COM reference is
                // released before the variable is reused for the converter's output pin.
                if (videoChainEndPin != null)
                {
                    Marshal.ReleaseComObject(videoChainEndPin);
                    videoChainEndPin = null;
                }

                // rgb2yuv output
                rgb2YuvFilter.GetOut(out videoChainEndPin);

                // If this connection fails, videoChainEndPin keeps the converter's output pin.
                if (virtualCameraOutputSink.ConnectVideoIn(engineFilterGraph, videoChainEndPin) != 0)
                {
                    // A nonzero result from ConnectVideoIn counts as failure, the same convention
                    // as ConnectIn above.
                    Cwrq9A2HZC.Error("Unable to connect RTSP streamer to RGB2YUV filter.");
                }
                else
                {
                    // After a successful connection the converter's output pin is no longer needed
                    // by this method, so its reference is dropped.
                    if (videoChainEndPin != null)
                    {
                        Marshal.ReleaseComObject(videoChainEndPin);
                    }

                    // The variable is cleared even when it was already null, so GetOutPin always
                    // writes into an empty slot.
                    videoChainEndPin = null;
                    // After a successful chain, videoChainEndPin points at output pin 2 of videoTeeFilter
                    // rather than at the converter.
                    videoTeeFilter.GetOutPin(2, out videoChainEndPin);
                }
            }

            // This step runs whether the video chain succeeded or not. It depends only on the
            // AudioEnabled flag set when the sink was created.
            if (virtualCameraOutputSink.AudioEnabled) // connect audio
            {
                // A nonzero return is failure. In that case audioOutPin0 keeps its reference and
                // no release happens.
                if (virtualCameraOutputSink.ConnectAudioIn(engineFilterGraph, audioOutPin0) != 0)
                {
                    Cwrq9A2HZC.Error("Unable to connect virtual audio card sink to audio output pin.");
                }
                else if (audioOutPin0 != null)
                {
                    // audioOutPin0 is released only after a successful connection. On failure the
                    // pin is kept, so a later call enables audio again.
                    Marshal.ReleaseComObject(audioOutPin0);
                    // Setting the field to null after release prevents a second release of the
                    // same pin on a later call.
                    audioOutPin0 = null;
                }
            }
        }
    } // end of the class
}
