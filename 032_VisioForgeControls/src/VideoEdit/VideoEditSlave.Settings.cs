// Public settings of VideoEditSlave that its pieces read and write and no piece declared.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using DirectShowLib;
using DirectShowLib.DES;
using VisioForge.MediaFramework;
using VisioForge.MediaFramework.AForge;
using VisioForge.MediaFramework.Classes;
using VisioForge.MediaFramework.DSP;
using VisioForge.MediaFramework.Helpers;
using VisioForge.Shared.MFP;
using VisioForge.Types;
using VisioForge.Types.OutputFormat;
using VisioForge.Types.VideoEffects;

namespace VisioForge.Controls.VideoEdit
{
    public sealed partial class VideoEditSlave
    {
        public System.Drawing.Imaging.PixelFormat Frame_CurrentFormat { get; set; }
        public int Frame_CurrentHeight { get; set; }
        public int Frame_CurrentWidth { get; set; }
        public DSH264CUDAEncoder H264_CUDA_encoder { get; set; }
        public System.Threading.Thread Trim_Thread { get; set; }
        public List<VFMFPVideoEffect> Video_Effects => this.DFo9nx7GU6;
    }
}
