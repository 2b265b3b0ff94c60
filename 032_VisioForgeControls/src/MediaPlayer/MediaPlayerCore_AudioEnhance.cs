namespace VisioForge.Controls.MediaPlayer
{
    public partial class MediaPlayerCore
    {
        #region Private methods

        private void AddAudioEnhancer()
        {
            DirectShowLib.IBaseFilter tempAudioSource;
            DirectShowLib.IBaseFilter tempAudioSourceR;
            DirectShowLib.IBaseFilter tempCombiner;
            DirectShowLib.IBaseFilter tempCombinerR;

            int num;
            // These three source modes always get exactly one enhancer. Every other mode takes its
            // count from KqyqiWAe9D, so a zero or negative count inserts none.
            if (Source_Mode == VisioForge.Types.VFMediaPlayerSource.Memory_DS
                || Source_Mode == VisioForge.Types.VFMediaPlayerSource.LAV
                || Source_Mode == VisioForge.Types.VFMediaPlayerSource.File_FFMPEG)
            {
                num = 1;
            }
            else
            {
                num = KqyqiWAe9D;
            }

            if (num > 0)
            {
                // The upstream filter falls back in order: the first field's Filter, then the
                // second's, then audioOutputFilter.
                if (F7EDFLThTV?.Filter != null)
                    tempAudioSource = F7EDFLThTV.Filter;
                else if (WPBDSDD8N2?.Filter != null)
                    tempAudioSource = WPBDSDD8N2.Filter;
                else
                    tempAudioSource = audioOutputFilter;

                s9Kq44dPPb = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
                {
                    Name = "Audio Enhancer 1"
                };

                // A failure on one stream is logged and the remaining streams are still attempted.
                // The new enhancer stays in its field even when Init fails.
                if (!s9Kq44dPPb.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio enhancer filter.");
                }
                else if (s9Kq44dPPb.InitIntf())
                {
                    // Stream n reads its settings from index n-1 of each array, so every array
                    // must hold at least num entries (four once num exceeds 3) or indexing throws.
                    s9Kq44dPPb.Normalize = AYQmbO2LDW[0];
                    s9Kq44dPPb.AutoGain = LSkm81fxmd[0];
                    s9Kq44dPPb.InputGains = Pghm6xJhCM[0];
                    s9Kq44dPPb.OutputGains = kYrmNfQ010[0];
                    s9Kq44dPPb.Timeshift = HK6mEsOsTn[0];

                    // Only a zero return counts as connected. Any other value, including a
                    // non-zero success code, is logged as a connection failure.
                    if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempAudioSource, null, s9Kq44dPPb.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio enhancer filter.");
                    }
                }
            }

            if (num > 1)
            {
                if (scuDtC4Od0?.Filter != null)
                    tempAudioSourceR = scuDtC4Od0.Filter;
                else if (yDpDpXt73C?.Filter != null)
                    tempAudioSourceR = yDpDpXt73C.Filter;
                else
                    tempAudioSourceR = audioOutputFilter;

                UGiqoSJZwH = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
                {
                    Name = "Audio Enhancer 2"
                };

                if (!UGiqoSJZwH.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio enhancer filter.");
                }
                else if (UGiqoSJZwH.InitIntf())
                {
                    UGiqoSJZwH.Normalize = AYQmbO2LDW[1];
                    UGiqoSJZwH.AutoGain = LSkm81fxmd[1];
                    UGiqoSJZwH.InputGains = Pghm6xJhCM[1];
                    UGiqoSJZwH.OutputGains = kYrmNfQ010[1];
                    UGiqoSJZwH.Timeshift = HK6mEsOsTn[1];

                    if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempAudioSourceR, null, UGiqoSJZwH.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio enhancer filter.");
                    }
                }
            }

            if (num > 2)
            {
                if (CBMD5ucAWZ?.Filter != null)
                    tempCombiner = CBMD5ucAWZ.Filter;
                else if (Uo2DihpvVU?.Filter != null)
                    tempCombiner = Uo2DihpvVU.Filter;
                else
                    tempCombiner = audioOutputFilter;

                b9lqBJrcco = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
                {
                    Name = "Audio Enhancer 3"
                };

                if (!b9lqBJrcco.Init(playerGraph))
                {
                    Logger?.Error("Unable to create audio enhancer filter.");
                }
                else if (b9lqBJrcco.InitIntf())
                {
                    b9lqBJrcco.Normalize = AYQmbO2LDW[2];
                    b9lqBJrcco.AutoGain = LSkm81fxmd[2];
                    b9lqBJrcco.InputGains = Pghm6xJhCM[2];
                    b9lqBJrcco.OutputGains = kYrmNfQ010[2];
                    b9lqBJrcco.Timeshift = HK6mEsOsTn[2];

                    if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempCombiner, null, b9lqBJrcco.Filter) != 0)
                    {
                        Logger?.Error("Unable to connect audio enhancer filter.");
                    }
                }
            }

            // A count above four still stops after the fourth enhancer; nothing past index 3 is
            // read.
            if (num <= 3)
            {
                return;
            }

            if (EerDb0eGdP?.Filter != null)
                tempCombinerR = EerDb0eGdP.Filter;
            else if (oOnDWeep9e?.Filter != null)
                tempCombinerR = oOnDWeep9e.Filter;
            else
                tempCombinerR = audioOutputFilter;

            h1qqSrl4MF = new VisioForge.MediaFramework.Classes.DSAudioEnhancer(Logger)
            {
                Name = "Audio Enhancer 4"
            };

            if (!h1qqSrl4MF.Init(playerGraph))
            {
                Logger?.Error("Unable to create audio enhancer filter.");
                // Returning here ends the method the same way falling through would, since the
                // fourth stream is the last step.
                return;
            }

            // An InitIntf failure is not logged here, and neither is it for the first three
            // streams, which skip their settings and connection silently.
            if (!h1qqSrl4MF.InitIntf())
            {
                return;
            }

            h1qqSrl4MF.Normalize = AYQmbO2LDW[3];
            h1qqSrl4MF.AutoGain = LSkm81fxmd[3];
            h1qqSrl4MF.InputGains = Pghm6xJhCM[3];
            h1qqSrl4MF.OutputGains = kYrmNfQ010[3];
            h1qqSrl4MF.Timeshift = HK6mEsOsTn[3];

            if (captureBuilder.RenderStream(null, DirectShowLib.MediaType.Audio, tempCombinerR, null, h1qqSrl4MF.Filter) != 0)
            {
                Logger?.Error("Unable to connect audio enhancer filter.");
            }
        }

        #endregion
    }
}
