namespace OpenClEffects.Resources
{
    using System.IO;

    /// <summary>
    /// OpenCL kernel sources of the effect pipeline. The resource file that held them is not part of the sources:
    /// each entry is read from the embedded resource OpenClEffects/Kernels/[name].cl and is empty when absent.
    /// </summary>
    internal static class VFOpenCLProcessorPipelineResources
    {
        internal static string PipelineFooter => Get("PipelineFooter");

        internal static string PipelineHeader => Get("PipelineHeader");

        internal static string PipelineToffsetBrightness => Get("PipelineToffsetBrightness");

        internal static string PipelineToffsetBrightness2 => Get("PipelineToffsetBrightness2");

        internal static string PipelineToffsetBrightnessEnd => Get("PipelineToffsetBrightnessEnd");

        internal static string PipelineToffsetContrast => Get("PipelineToffsetContrast");

        internal static string PipelineToffsetContrast2 => Get("PipelineToffsetContrast2");

        internal static string PipelineToffsetContrastEnd => Get("PipelineToffsetContrastEnd");

        internal static string PipelineToffsetGainSplit => Get("PipelineToffsetGainSplit");

        internal static string PipelineToffsetGainSplitEnd => Get("PipelineToffsetGainSplitEnd");

        internal static string PipelineToffsetGammaCorrection => Get("PipelineToffsetGammaCorrection");

        internal static string PipelineToffsetGammaCorrectionEnd => Get("PipelineToffsetGammaCorrectionEnd");

        internal static string PipelineToffsetGammaSplit => Get("PipelineToffsetGammaSplit");

        internal static string PipelineToffsetGammaSplitEnd => Get("PipelineToffsetGammaSplitEnd");

        internal static string PipelineToffsetGrayscale => Get("PipelineToffsetGrayscale");

        internal static string PipelineToffsetHDRAutoGamma => Get("PipelineToffsetHDRAutoGamma");

        internal static string PipelineToffsetHDRAutoGamma2 => Get("PipelineToffsetHDRAutoGamma2");

        internal static string PipelineToffsetHDRAutoGammaEnd => Get("PipelineToffsetHDRAutoGammaEnd");

        internal static string PipelineToffsetHDRColorTemperature => Get("PipelineToffsetHDRColorTemperature");

        internal static string PipelineToffsetHDRColorTemperature2 => Get("PipelineToffsetHDRColorTemperature2");

        internal static string PipelineToffsetHDRColorTemperatureEnd => Get("PipelineToffsetHDRColorTemperatureEnd");

        internal static string PipelineToffsetHDRSaturation => Get("PipelineToffsetHDRSaturation");

        internal static string PipelineToffsetHDRSaturation2 => Get("PipelineToffsetHDRSaturation2");

        internal static string PipelineToffsetHDRSaturationEnd => Get("PipelineToffsetHDRSaturationEnd");

        internal static string PipelineToffsetHDRTone => Get("PipelineToffsetHDRTone");

        internal static string PipelineToffsetHue => Get("PipelineToffsetHue");

        internal static string PipelineToffsetHueEnd => Get("PipelineToffsetHueEnd");

        internal static string PipelineToffsetInvert => Get("PipelineToffsetInvert");

        internal static string PipelineToffsetLuma => Get("PipelineToffsetLuma");

        internal static string PipelineToffsetLuma2 => Get("PipelineToffsetLuma2");

        internal static string PipelineToffsetLumaEnd => Get("PipelineToffsetLumaEnd");

        internal static string PipelineToffsetPalette => Get("PipelineToffsetPalette");

        internal static string PipelineToffsetPaletteEnd => Get("PipelineToffsetPaletteEnd");

        internal static string PipelineToffsetSaturation => Get("PipelineToffsetSaturation");

        internal static string PipelineToffsetSepia => Get("PipelineToffsetSepia");

        internal static string TableBrightness => Get("TableBrightness");

        internal static string TableContrast => Get("TableContrast");

        internal static string TableGainSplit => Get("TableGainSplit");

        internal static string TableGammaCorrection => Get("TableGammaCorrection");

        internal static string TableGammaSplit => Get("TableGammaSplit");

        internal static string TableGrayscale => Get("TableGrayscale");

        internal static string TableHDRAutoGamma => Get("TableHDRAutoGamma");

        internal static string TableHDRColorTemperature => Get("TableHDRColorTemperature");

        internal static string TableHDRSaturation => Get("TableHDRSaturation");

        internal static string TableHDRTone => Get("TableHDRTone");

        internal static string TableHue => Get("TableHue");

        internal static string TableInvert => Get("TableInvert");

        internal static string TableLuma => Get("TableLuma");

        internal static string TablePalette => Get("TablePalette");

        internal static string TableSaturation => Get("TableSaturation");

        internal static string TableSepia => Get("TableSepia");

        private static string Get(string name)
        {
            var assembly = typeof(VFOpenCLProcessorPipelineResources).Assembly;
            using (Stream stream = assembly.GetManifestResourceStream("VisioForge.MediaFramework.OpenClEffects.Kernels." + name + ".cl"))
            {
                if (stream == null)
                {
                    return string.Empty;
                }

                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
