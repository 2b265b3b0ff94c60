namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Runtime.InteropServices;

    using VisioForge.MediaFramework.Classes;
    using DirectShowLib;
    using VisioForge.Shared.Helpers;
    using Serilog;
    using VisioForge.Types.OutputFormat;

    /// <summary>
    ///   Low-level MP4 encoder.
    /// </summary>
    /// <seealso cref="VisioForge.Shared.Classes.DSMostSimpleBaseFilter" />
    /// <seealso cref="VisioForge.Shared.Classes.IVFAVEncoder" />
    public sealed partial class DSMP4Encoder : DSMostSimpleBaseFilter, IVFAVEncoder
    {
        /// <summary>
        ///   Clean up any resources being used.
        /// </summary>
        /// <param name="dllCache">The DLL cache.</param>
        public void Clear(System.Collections.Generic.List<IntPtr> dllCache)
        {
            // Each component gets the same three steps: Clear with the shared DLL cache, then
            // Dispose, then set the field to null. Nulling the field makes a second call to this
            // method skip that component, so Clear can run more than once. A component that was
            // never created is skipped without error.
            if (this.naDG8eCaLDd != null)
            {
                this.naDG8eCaLDd.Clear(dllCache);
                this.naDG8eCaLDd.Dispose();

                this.naDG8eCaLDd = null;
            }

            // The muxer is released second, after naDG8eCaLDd and before every per-stream encoder
            // field that follows. Keep this order if entries are added or moved.
            if (this.dsMuxer != null)
            {
                this.dsMuxer.Clear(dllCache);
                this.dsMuxer.Dispose();

                this.dsMuxer = null;
            }

            if (this.nC1G8pfiucg != null)
            {
                this.nC1G8pfiucg.Clear(dllCache);
                this.nC1G8pfiucg.Dispose();

                this.nC1G8pfiucg = null;
            }

            if (this.nwcG83GDtTn != null)
            {
                this.nwcG83GDtTn.Clear(dllCache);
                this.nwcG83GDtTn.Dispose();

                this.nwcG83GDtTn = null;
            }

            if (this.lj5G8lpYg7w != null)
            {
                this.lj5G8lpYg7w.Clear(dllCache);
                this.lj5G8lpYg7w.Dispose();

                this.lj5G8lpYg7w = null;
            }

            if (this.w6jG8vZnL54 != null)
            {
                this.w6jG8vZnL54.Clear(dllCache);
                this.w6jG8vZnL54.Dispose();

                this.w6jG8vZnL54 = null;
            }

            if (this.A06G86g9HOk != null)
            {
                this.A06G86g9HOk.Clear(dllCache);
                this.A06G86g9HOk.Dispose();

                this.A06G86g9HOk = null;
            }

            if (this.VijG8XZZSP2 != null)
            {
                this.VijG8XZZSP2.Clear(dllCache);
                this.VijG8XZZSP2.Dispose();

                this.VijG8XZZSP2 = null;
            }

            if (this.T2UG8zPUQaf != null)
            {
                this.T2UG8zPUQaf.Clear(dllCache);
                this.T2UG8zPUQaf.Dispose();

                this.T2UG8zPUQaf = null;
            }

            if (this.N35GVCRdQEM != null)
            {
                this.N35GVCRdQEM.Clear(dllCache);
                this.N35GVCRdQEM.Dispose();

                this.N35GVCRdQEM = null;
            }

            if (this.WvHG8boYGYp != null)
            {
                this.WvHG8boYGYp.Clear(dllCache);
                this.WvHG8boYGYp.Dispose();

                this.WvHG8boYGYp = null;
            }

            if (this.lyuG8jsv51I != null)
            {
                this.lyuG8jsv51I.Clear(dllCache);
                this.lyuG8jsv51I.Dispose();

                this.lyuG8jsv51I = null;
            }

            if (this.YBlG82ASXHB != null)
            {
                this.YBlG82ASXHB.Clear(dllCache);
                this.YBlG82ASXHB.Dispose();

                this.YBlG82ASXHB = null;
            }

            if (this.QiRG8yywObM != null)
            {
                this.QiRG8yywObM.Clear(dllCache);
                this.QiRG8yywObM.Dispose();

                this.QiRG8yywObM = null;
            }

            if (this.GgcG8rUBe0T != null)
            {
                this.GgcG8rUBe0T.Clear(dllCache);
                this.GgcG8rUBe0T.Dispose();

                this.GgcG8rUBe0T = null;
            }

            if (this.SICG87ALxrv != null)
            {
                this.SICG87ALxrv.Clear(dllCache);
                this.SICG87ALxrv.Dispose();

                this.SICG87ALxrv = null;
            }

            if (this.UF0G8Nfsbrk != null)
            {
                this.UF0G8Nfsbrk.Clear(dllCache);
                this.UF0G8Nfsbrk.Dispose();

                this.UF0G8Nfsbrk = null;
            }

            if (this.Vc1G80KFvDs != null)
            {
                this.Vc1G80KFvDs.Clear(dllCache);
                this.Vc1G80KFvDs.Dispose();

                this.Vc1G80KFvDs = null;
            }

            if (this.muYGVnFNv6q != null)
            {
                this.muYGVnFNv6q.Clear(dllCache);
                this.muYGVnFNv6q.Dispose();

                this.muYGVnFNv6q = null;
            }

            if (this.V7sGVP6yj6v != null)
            {
                this.V7sGVP6yj6v.Clear(dllCache);
                this.V7sGVP6yj6v.Dispose();

                this.V7sGVP6yj6v = null;
            }

            if (this.tP4GVgXsgAf != null)
            {
                this.tP4GVgXsgAf.Clear(dllCache);
                this.tP4GVgXsgAf.Dispose();

                this.tP4GVgXsgAf = null;
            }

            if (this.CHqGVfxom5v != null)
            {
                this.CHqGVfxom5v.Clear(dllCache);
                this.CHqGVfxom5v.Dispose();

                this.CHqGVfxom5v = null;
            }

            if (this.picGVD4VUfE != null)
            {
                this.picGVD4VUfE.Clear(dllCache);
                this.picGVD4VUfE.Dispose();

                this.picGVD4VUfE = null;
            }

            if (this.E5UGVsmgJbi != null)
            {
                this.E5UGVsmgJbi.Clear(dllCache);
                this.E5UGVsmgJbi.Dispose();

                this.E5UGVsmgJbi = null;
            }

            if (this.yaTGVMgIC1Z != null)
            {
                this.yaTGVMgIC1Z.Clear(dllCache);
                this.yaTGVMgIC1Z.Dispose();

                this.yaTGVMgIC1Z = null;
            }

            if (this.QvbGVc1hHL4 != null)
            {
                this.QvbGVc1hHL4.Clear(dllCache);
                this.QvbGVc1hHL4.Dispose();

                this.QvbGVc1hHL4 = null;
            }

            if (this.HynGVw1ZoZR != null)
            {
                this.HynGVw1ZoZR.Clear(dllCache);
                this.HynGVw1ZoZR.Dispose();

                this.HynGVw1ZoZR = null;
            }

            if (this.SSgGVE8o3jc != null)
            {
                this.SSgGVE8o3jc.Clear(dllCache);
                this.SSgGVE8o3jc.Dispose();

                this.SSgGVE8o3jc = null;
            }

            if (this.CRdGVKPpiAj != null)
            {
                this.CRdGVKPpiAj.Clear(dllCache);
                this.CRdGVKPpiAj.Dispose();

                this.CRdGVKPpiAj = null;
            }

            if (this.aIwGVHxtkkW != null)
            {
                this.aIwGVHxtkkW.Clear(dllCache);
                this.aIwGVHxtkkW.Dispose();

                this.aIwGVHxtkkW = null;
            }

            if (this.eueGVZTJXcP != null)
            {
                this.eueGVZTJXcP.Clear(dllCache);
                this.eueGVZTJXcP.Dispose();

                this.eueGVZTJXcP = null;
            }

            if (this.EU2GV8S5bhA != null)
            {
                this.EU2GV8S5bhA.Clear(dllCache);
                this.EU2GV8S5bhA.Dispose();

                this.EU2GV8S5bhA = null;
            }

            if (this.TraGVVUkj9V != null)
            {
                this.TraGVVUkj9V.Clear(dllCache);
                this.TraGVVUkj9V.Dispose();

                this.TraGVVUkj9V = null;
            }

            if (this.PZcGVJR8e9Y != null)
            {
                this.PZcGVJR8e9Y.Clear(dllCache);
                this.PZcGVJR8e9Y.Dispose();

                this.PZcGVJR8e9Y = null;
            }

            if (this.vU1GVG99YWJ != null)
            {
                this.vU1GVG99YWJ.Clear(dllCache);
                this.vU1GVG99YWJ.Dispose();

                this.vU1GVG99YWJ = null;
            }

            if (this.fGsGVSwlFkN != null)
            {
                this.fGsGVSwlFkN.Clear(dllCache);
                this.fGsGVSwlFkN.Dispose();

                this.fGsGVSwlFkN = null;
            }

            if (this.Be0GV5gfA7c != null)
            {
                this.Be0GV5gfA7c.Clear(dllCache);
                this.Be0GV5gfA7c.Dispose();

                this.Be0GV5gfA7c = null;
            }

            if (this.c8lGVxEIPB1 != null)
            {
                this.c8lGVxEIPB1.Clear(dllCache);
                this.c8lGVxEIPB1.Dispose();

                this.c8lGVxEIPB1 = null;
            }

            if (this.IuoGVdUv3mJ != null)
            {
                this.IuoGVdUv3mJ.Clear(dllCache);
                this.IuoGVdUv3mJ.Dispose();

                this.IuoGVdUv3mJ = null;
            }

            if (this.bHTGV1q17jr != null)
            {
                this.bHTGV1q17jr.Clear(dllCache);
                this.bHTGV1q17jr.Dispose();

                this.bHTGV1q17jr = null;
            }

            // This flag is set only after every component has been released and nulled. The object
            // then reports no usable interface until the components are built again.
            this.IntfAvailable = false;
        }

        /// <summary>
        ///   The connect audio in
        /// </summary>
        /// <param name="filterGraphSource">
        ///   The filter graph source.
        /// </param>
        /// <param name="outputPin">
        ///   The output pin.
        /// </param>
        /// <returns>
        ///   The <see cref="int"/>.
        /// </returns>
        private int ConnectAudioIn(IFilterGraph2 filterGraphSource, IPin outputPin)
        {
            // A null graph or null pin returns -1 before any pin is queried or any encoder is
            // touched.
            if (filterGraphSource == null)
            {
                return -1;
            }

            if (outputPin == null)
            {
                return -1;
            }

            WaveFormatEx pinAudioInfo;
            // The pin's audio format may be unavailable. In that case the stored channel count
            // keeps its previous value, and the AAC sample-rate check below is skipped.
            PinHelper.GetPinAudioInfo(outputPin, out pinAudioInfo);
            if (pinAudioInfo != null)
            {
                this.fXUG8mWrolm = pinAudioInfo.nChannels;
            }

            // The LAME path returns here. So the sample-rate warning below applies only to the AAC
            // encoder, and LAME input at any rate is connected without a log entry.
            if (this.Audio_Use_LAME)
            {
                return this.HynGVw1ZoZR.ConnectIn(filterGraphSource, outputPin);
            }

            // Rates above 48000 are only logged, not rejected. For example, a 96000 Hz pin still
            // goes on to the AAC encoder, and the call proceeds.
            if (pinAudioInfo != null && pinAudioInfo.nSamplesPerSec > 48000)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error(string.Format("Sample rate can be too high for AAC encoder ({0}).", pinAudioInfo.nSamplesPerSec));
                }
            }

            // This is the same encoder that ConnectAudioInX uses for index 0 when LAME is off. A
            // single-stream connection and stream 0 of a multi-stream connection therefore share
            // one encoder.
            return this.WvHG8boYGYp.ConnectIn(filterGraphSource, outputPin, false, false, null);
        }

        /// <summary>
        ///   The connect audio in x.
        /// </summary>
        /// <param name="filterGraph">
        ///   The filter graph.
        /// </param>
        /// <param name="index">
        ///   The index.
        /// </param>
        /// <param name="outputPin">
        ///   The output pin.
        /// </param>
        /// <returns>
        ///   The <see cref="int"/>.
        /// </returns>
        public int ConnectAudioInX(IFilterGraph2 filterGraph, int index, IPin outputPin)
        {
            // Null arguments return -1 before the bridge check, so no error is logged for them.
            if (filterGraph == null)
            {
                return -1;
            }

            if (outputPin == null)
            {
                return -1;
            }

            // Bridge mode accepts one audio stream only. This method is the multi-stream path, so
            // every call in bridge mode is refused, whatever the index. The graph is left
            // untouched.
            if (this.UseBridge)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error("Using bridge mode MP4 encoder support only 1 audio stream.");
                }

                return -1;
            }

            WaveFormatEx wf;
            PinHelper.GetPinAudioInfo(outputPin, out wf);
            // Each call overwrites the stored channel count. When several streams are connected,
            // the count from the last pin that reports a format is kept.
            if (wf != null)
            {
                this.fXUG8mWrolm = wf.nChannels;
            }

            if (this.Audio_Use_LAME)
            {
                DSLameEncoder encoder;
                // Indexes 0 to 7 map to eight fixed LAME encoder fields. Index 0 is the encoder
                // that ConnectAudioIn uses in LAME mode.
                switch (index)
                {
                    case 0:
                        encoder = this.HynGVw1ZoZR;
                        break;

                    case 1:
                        encoder = this.SSgGVE8o3jc;
                        break;

                    case 2:
                        encoder = this.CRdGVKPpiAj;
                        break;

                    case 3:
                        encoder = this.aIwGVHxtkkW;
                        break;

                    case 4:
                        encoder = this.eueGVZTJXcP;
                        break;

                    case 5:
                        encoder = this.EU2GV8S5bhA;
                        break;

                    case 6:
                        encoder = this.TraGVVUkj9V;
                        break;

                    case 7:
                        encoder = this.PZcGVJR8e9Y;
                        break;

                    default:
                        encoder = null;
                        break;
                }

                // An index outside 0 to 7, or an index whose encoder field is null, returns -1
                // before the graph is modified. This also covers encoders already released by
                // Clear.
                if (encoder == null)
                {
                    return -1;
                }

                encoder.ConnectIn(filterGraph, outputPin);

                // The muxer is asked for any unconnected input pin, not one tied to the index.
                // Streams therefore reach muxer inputs in the order the calls are made, not by
                // index.
                IPin muxerPin = this.dsMuxer.GetFreePin(PinDirection.Input);
                IPin encoderPin;
                encoder.GetOut(out encoderPin);

                // A failed connection is logged but does not stop the method. The encoder stays
                // connected on its input side, and the pins below are still released.
                int hr = filterGraph.Connect(encoderPin, muxerPin);
                if (hr != 0)
                {
                    if (this.Logger != null)
                    {
                        this.Logger.Error("Unable to connect mux filter to audio encoder. (Multiple)");
                    }
                }

                // Both pin references come from the muxer and the encoder and must be released on
                // every path, including a failed Connect. Either may be null when no free pin or
                // output exists, hence the null guards.
                if (muxerPin != null)
                {
                    Marshal.ReleaseComObject(muxerPin);
                    muxerPin = null;
                }

                if (encoderPin != null)
                {
                    Marshal.ReleaseComObject(encoderPin);
                    encoderPin = null;
                }

                return hr == 0 ? 0 : -1;
            }

            DSBaseFilter audioEncoder = null;
            // This switch applies the 0 to 7 mapping to the AAC encoder fields. It has no default
            // case, so any other index leaves audioEncoder null and returns -1 below.
            switch (index)
            {
                case 0:
                    audioEncoder = this.WvHG8boYGYp;
                    break;

                case 1:
                    audioEncoder = this.lyuG8jsv51I;
                    break;

                case 2:
                    audioEncoder = this.YBlG82ASXHB;
                    break;

                case 3:
                    audioEncoder = this.QiRG8yywObM;
                    break;

                case 4:
                    audioEncoder = this.GgcG8rUBe0T;
                    break;

                case 5:
                    audioEncoder = this.SICG87ALxrv;
                    break;

                case 6:
                    audioEncoder = this.UF0G8Nfsbrk;
                    break;

                case 7:
                    audioEncoder = this.Vc1G80KFvDs;
                    break;
            }

            if (audioEncoder == null)
            {
                return -1;
            }

            // Unlike the LAME path, this call passes the extra arguments used by ConnectAudioIn
            // for the AAC encoder, so both paths configure that encoder the same way.
            audioEncoder.ConnectIn(filterGraph, outputPin, false, false, null);

            IPin freeMuxerPin = this.dsMuxer.GetFreePin(PinDirection.Input);
            IPin audioEncoderPin;
            audioEncoder.GetOut(out audioEncoderPin);

            // As in the LAME path, a connection failure is only logged. Execution continues so the
            // pins are released.
            int result = filterGraph.Connect(audioEncoderPin, freeMuxerPin);
            if (result != 0)
            {
                if (this.Logger != null)
                {
                    this.Logger.Error("Unable to connect mux filter to audio encoder. (Multiple)");
                }
            }

            // The pins are released in the same order as in the LAME path: the muxer pin first,
            // then the encoder output pin.
            if (freeMuxerPin != null)
            {
                Marshal.ReleaseComObject(freeMuxerPin);
                freeMuxerPin = null;
            }

            if (audioEncoderPin != null)
            {
                Marshal.ReleaseComObject(audioEncoderPin);
                audioEncoderPin = null;
            }

            return result == 0 ? 0 : -1;
        }
    }
}
