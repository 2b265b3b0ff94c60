namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave : System.IDisposable
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void iqOsu7I0Ok()
        {
            if (!Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1212))
                return;

            // On 64-bit builds no stream is rerouted, so the output step later attaches the device
            // straight to each stream's own pin.
            if (GPYvpPo20eTsG4WhUXR())
            {
                g79XahrU1RJkutQxs4j(Cwrq9A2HZC, "Audio effects not available for x64 build. Please use x86 build, it will work on x64 OS too without any problems or limitations.");
                return;
            }

            // All eight blocks follow one rule. A non-null pin field means that stream exists. The
            // stream is rerouted only when the effect filter is added to the graph and its setup
            // call also succeeds. Otherwise the stream keeps its original pin and plays without
            // effects, and no message is logged.
            if (RlBJv5nsBO != null)
            {
                Bv9JHJlWTR.Name = "Audio Effects 1";
                // The blocks differ only in which helpers set up the filter. Every block uses the
                // same graph, eAG9fUyaVX, for both setup and connection.
                if (Bv9JHJlWTR.Init(eAG9fUyaVX) && jvgEiYoCoqCF6sF38P9(Bv9JHJlWTR))
                {
                    vx4y8qos4hLJRZO6SEa(Bv9JHJlWTR);
                    // The upstream pin must stay referenced until this connection is made, so it
                    // is released only afterwards.
                    LB2L6Ir7VBpuiRFkEpt(Bv9JHJlWTR, eAG9fUyaVX, RlBJv5nsBO, false, false, null);
                    // After connecting, the upstream reference is dropped and the same field takes
                    // the effect's output pin. Every later step, including the output step, then
                    // works on the processed stream.
                    xrv1JPrHl4XG4vj9lWV(RlBJv5nsBO);
                    RlBJv5nsBO = null;
                    Bv9JHJlWTR.GetOut(out RlBJv5nsBO);
                }
            }

            if (ri9JBs2KT9 != null)
            {
                weVjqEr521Fd6yZShOY(hn5JQuLQLg, "Audio Effects 2");
                if (hn5JQuLQLg.Init(eAG9fUyaVX) && jvgEiYoCoqCF6sF38P9(hn5JQuLQLg))
                {
                    vx4y8qos4hLJRZO6SEa(hn5JQuLQLg);
                    hn5JQuLQLg.ConnectIn(eAG9fUyaVX, ri9JBs2KT9, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    xrv1JPrHl4XG4vj9lWV(ri9JBs2KT9);
                    ri9JBs2KT9 = null;
                    hn5JQuLQLg.GetOut(out ri9JBs2KT9);
                }
            }

            if (AsqJwWfNie != null)
            {
                sL7JOqs1hb.Name = "Audio Effects 3";
                if (ovPkIKoq1EdU20PvRv2(sL7JOqs1hb, eAG9fUyaVX) && jvgEiYoCoqCF6sF38P9(sL7JOqs1hb))
                {
                    sL7JOqs1hb.Filters_Fill();
                    sL7JOqs1hb.ConnectIn(eAG9fUyaVX, AsqJwWfNie, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(AsqJwWfNie);
                    AsqJwWfNie = null;
                    sL7JOqs1hb.GetOut(out AsqJwWfNie);
                }
            }

            if (iMTJnDCCXX != null)
            {
                weVjqEr521Fd6yZShOY(SHqJ2jD3g0, "Audio Effects 4");
                if (ovPkIKoq1EdU20PvRv2(SHqJ2jD3g0, eAG9fUyaVX) && SHqJ2jD3g0.InitIntf())
                {
                    SHqJ2jD3g0.Filters_Fill();
                    LB2L6Ir7VBpuiRFkEpt(SHqJ2jD3g0, eAG9fUyaVX, iMTJnDCCXX, false, false, null);
                    xrv1JPrHl4XG4vj9lWV(iMTJnDCCXX);
                    iMTJnDCCXX = null;
                    SHqJ2jD3g0.GetOut(out iMTJnDCCXX);
                }
            }

            if (gwtJyhbAdJ != null)
            {
                weVjqEr521Fd6yZShOY(G5pJb5kLcw, "Audio Effects 5");
                if (G5pJb5kLcw.Init(eAG9fUyaVX) && G5pJb5kLcw.InitIntf())
                {
                    vx4y8qos4hLJRZO6SEa(G5pJb5kLcw);
                    G5pJb5kLcw.ConnectIn(eAG9fUyaVX, gwtJyhbAdJ, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    xrv1JPrHl4XG4vj9lWV(gwtJyhbAdJ);
                    gwtJyhbAdJ = null;
                    G5pJb5kLcw.GetOut(out gwtJyhbAdJ);
                }
            }

            if (N0NJo6Tn9o != null)
            {
                TkdJ7xFR7y.Name = "Audio Effects 6";
                if (ovPkIKoq1EdU20PvRv2(TkdJ7xFR7y, eAG9fUyaVX) && TkdJ7xFR7y.InitIntf())
                {
                    TkdJ7xFR7y.Filters_Fill();
                    LB2L6Ir7VBpuiRFkEpt(TkdJ7xFR7y, eAG9fUyaVX, N0NJo6Tn9o, false, false, null);
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(N0NJo6Tn9o);
                    N0NJo6Tn9o = null;
                    TkdJ7xFR7y.GetOut(out N0NJo6Tn9o);
                }
            }

            if (t2BJtvFhkI != null)
            {
                weVjqEr521Fd6yZShOY(eItJCFcx3w, "Audio Effects 7");
                if (eItJCFcx3w.Init(eAG9fUyaVX) && eItJCFcx3w.InitIntf())
                {
                    vx4y8qos4hLJRZO6SEa(eItJCFcx3w);
                    eItJCFcx3w.ConnectIn(eAG9fUyaVX, t2BJtvFhkI, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                    xrv1JPrHl4XG4vj9lWV(t2BJtvFhkI);
                    t2BJtvFhkI = null;
                    eItJCFcx3w.GetOut(out t2BJtvFhkI);
                }
            }

            if (K38JiA4kjA != null)
            {
                GoQJ0eAFvN.Name = "Audio Effects 8";
                if (ovPkIKoq1EdU20PvRv2(GoQJ0eAFvN, eAG9fUyaVX) && jvgEiYoCoqCF6sF38P9(GoQJ0eAFvN))
                {
                    GoQJ0eAFvN.Filters_Fill();
                    LB2L6Ir7VBpuiRFkEpt(GoQJ0eAFvN, eAG9fUyaVX, K38JiA4kjA, false, false, null);
                    xrv1JPrHl4XG4vj9lWV(K38JiA4kjA);
                    K38JiA4kjA = null;
                    GoQJ0eAFvN.GetOut(out K38JiA4kjA);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void mnIsHgC5eY()
        {
            if (Afxh57ORCk2mm46rjt.lb5JcSkILaLw4eC37E.D9MTB6cc7v(1216))
                return;

            // Each pin field holds the effect output when the effect step ran first, and the
            // stream's own pin otherwise. The device attaches to whichever pin is stored, so
            // effects are heard only if that step ran before this one.
            if (RlBJv5nsBO != null)
            {
                // Any output left from an earlier call is removed and disposed before a new one is
                // created. This keeps at most one output filter per stream, so repeated calls do
                // not pile up renderers in the graph.
                if (AQsJzwGHHG != null)
                {
                    YO80WfoXN0NlUB4I5GN(AQsJzwGHHG);
                    AQsJzwGHHG.Dispose();
                    AQsJzwGHHG = null;
                }

                // Each stream gets its own renderer instance, all naming the same default device
                // in the audio renderer category.
                AQsJzwGHHG = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                AQsJzwGHHG.FilterName = "Default DirectSound Device";
                XYImb1ovtLE3JwWM7JQ(AQsJzwGHHG, DirectShowLib.FilterCategory.AudioRendererCategory);

                // If initialization fails, the new output stays in the field unconnected. It is
                // disposed on the next call.
                if (BNZsetokweaNYWotUJp(AQsJzwGHHG, eAG9fUyaVX))
                {
                    wtCcUSowlyXLn3h7Wl4(AQsJzwGHHG, eAG9fUyaVX);
                    // The stream pin is not released here, because the field keeps it for later
                    // use.
                    AQsJzwGHHG.ConnectIn(eAG9fUyaVX, RlBJv5nsBO, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                }
            }

            if (ri9JBs2KT9 != null)
            {
                if (AJy9amJWkR != null)
                {
                    AJy9amJWkR.Clear();
                    AJy9amJWkR.Dispose();
                    AJy9amJWkR = null;
                }

                // Same per-stream output setup as the first stream. The field is assigned before
                // initialization, so a failed output is still disposed on the next call.
                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                output.FilterName = "Default DirectSound Device";
                XYImb1ovtLE3JwWM7JQ(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                AJy9amJWkR = output;

                if (AJy9amJWkR.Init(eAG9fUyaVX))
                {
                    AJy9amJWkR.InitIntf(eAG9fUyaVX);
                    LB2L6Ir7VBpuiRFkEpt(AJy9amJWkR, eAG9fUyaVX, ri9JBs2KT9, false, false, null);
                }
            }

            if (AsqJwWfNie != null)
            {
                if (VJu95dd0Lf != null)
                {
                    VJu95dd0Lf.Clear();
                    VJu95dd0Lf.Dispose();
                    VJu95dd0Lf = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                output.FilterName = "Default DirectSound Device";
                output.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
                VJu95dd0Lf = output;

                if (VJu95dd0Lf.Init(eAG9fUyaVX))
                {
                    wtCcUSowlyXLn3h7Wl4(VJu95dd0Lf, eAG9fUyaVX);
                    LB2L6Ir7VBpuiRFkEpt(VJu95dd0Lf, eAG9fUyaVX, AsqJwWfNie, false, false, null);
                }
            }

            if (iMTJnDCCXX != null)
            {
                if (DQD9pUsDB9 != null)
                {
                    DQD9pUsDB9.Clear();
                    rJh4XAounrV08ooErua(DQD9pUsDB9);
                    DQD9pUsDB9 = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                tdZmEjoZMubS68X0GG7(output, "Default DirectSound Device");
                output.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
                DQD9pUsDB9 = output;

                if (DQD9pUsDB9.Init(eAG9fUyaVX))
                {
                    DQD9pUsDB9.InitIntf(eAG9fUyaVX);
                    DQD9pUsDB9.ConnectIn(eAG9fUyaVX, iMTJnDCCXX, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                }
            }

            if (gwtJyhbAdJ != null)
            {
                if (xbJ9V7sPaE != null)
                {
                    xbJ9V7sPaE.Clear();
                    rJh4XAounrV08ooErua(xbJ9V7sPaE);
                    xbJ9V7sPaE = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                output.FilterName = "Default DirectSound Device";
                XYImb1ovtLE3JwWM7JQ(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                xbJ9V7sPaE = output;

                if (BNZsetokweaNYWotUJp(xbJ9V7sPaE, eAG9fUyaVX))
                {
                    wtCcUSowlyXLn3h7Wl4(xbJ9V7sPaE, eAG9fUyaVX);
                    LB2L6Ir7VBpuiRFkEpt(xbJ9V7sPaE, eAG9fUyaVX, gwtJyhbAdJ, false, false, null);
                }
            }

            if (N0NJo6Tn9o != null)
            {
                if (Ovr93a3xXc != null)
                {
                    YO80WfoXN0NlUB4I5GN(Ovr93a3xXc);
                    rJh4XAounrV08ooErua(Ovr93a3xXc);
                    Ovr93a3xXc = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                tdZmEjoZMubS68X0GG7(output, "Default DirectSound Device");
                XYImb1ovtLE3JwWM7JQ(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                Ovr93a3xXc = output;

                if (Ovr93a3xXc.Init(eAG9fUyaVX))
                {
                    Ovr93a3xXc.InitIntf(eAG9fUyaVX);
                    Ovr93a3xXc.ConnectIn(eAG9fUyaVX, N0NJo6Tn9o, false, false, (DirectShowLib.ICaptureGraphBuilder2)null);
                }
            }

            if (t2BJtvFhkI != null)
            {
                if (WRD9Nc1NUN != null)
                {
                    YO80WfoXN0NlUB4I5GN(WRD9Nc1NUN);
                    rJh4XAounrV08ooErua(WRD9Nc1NUN);
                    WRD9Nc1NUN = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                tdZmEjoZMubS68X0GG7(output, "Default DirectSound Device");
                XYImb1ovtLE3JwWM7JQ(output, DirectShowLib.FilterCategory.AudioRendererCategory);
                WRD9Nc1NUN = output;

                if (BNZsetokweaNYWotUJp(WRD9Nc1NUN, eAG9fUyaVX))
                {
                    WRD9Nc1NUN.InitIntf(eAG9fUyaVX);
                    LB2L6Ir7VBpuiRFkEpt(WRD9Nc1NUN, eAG9fUyaVX, t2BJtvFhkI, false, false, null);
                }
            }

            if (K38JiA4kjA != null)
            {
                if (NRO9DJXPKT != null)
                {
                    NRO9DJXPKT.Clear();
                    rJh4XAounrV08ooErua(NRO9DJXPKT);
                    NRO9DJXPKT = null;
                }

                VisioForge.MediaFramework.Classes.DSAudioOutput output = new VisioForge.MediaFramework.Classes.DSAudioOutput();
                tdZmEjoZMubS68X0GG7(output, "Default DirectSound Device");
                output.FilterCategory = DirectShowLib.FilterCategory.AudioRendererCategory;
                NRO9DJXPKT = output;

                if (BNZsetokweaNYWotUJp(NRO9DJXPKT, eAG9fUyaVX))
                {
                    wtCcUSowlyXLn3h7Wl4(NRO9DJXPKT, eAG9fUyaVX);
                    LB2L6Ir7VBpuiRFkEpt(NRO9DJXPKT, eAG9fUyaVX, K38JiA4kjA, false, false, null);
                }
            }
        }
    }
}
