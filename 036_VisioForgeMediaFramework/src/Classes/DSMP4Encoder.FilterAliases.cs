namespace VisioForge.MediaFramework.Classes
{
    using DirectShowLib;

    /// <summary>
    ///   The built pieces of the MP4 encoder name the filters that DSMP4Encoder.FieldsAndProperties declares and
    ///   creates under other names; each name below reads and writes the field of the same role.
    /// </summary>
    public sealed partial class DSMP4Encoder
    {
        private bool disposed;

        // Channel count of the last audio pin connected.
        private short fXUG8mWrolm;

        // AAC VBR quality; sent to the encoder only when positive.
        private int pKWFZcj3fkf;

        // File writer and the main video encoder.
        private DSFileWriter dsFileWriter { get => this.fileWriter; set => this.fileWriter = value; }
        private DSFileWriter naDG8eCaLDd { get => this.fileWriter; set => this.fileWriter = value; }
        private DSBaseFilter dsVideoEncoder { get => this.filter1; set => this.filter1 = value; }
        private DSBaseFilter nC1G8pfiucg { get => this.filter1; set => this.filter1 = value; }
        private DSBaseFilter mAPFZo1kCHw { get => this.filter1; set => this.filter1 = value; }

        // Video encoders of the extra streams 0-6 (ConnectVideoInX).
        private DSBaseFilter nwcG83GDtTn { get => this.filter2; set => this.filter2 = value; }
        private DSBaseFilter lj5G8lpYg7w { get => this.filter3; set => this.filter3 = value; }
        private DSBaseFilter w6jG8vZnL54 { get => this.filter4; set => this.filter4 = value; }
        private DSBaseFilter A06G86g9HOk { get => this.filter5; set => this.filter5 = value; }
        private DSBaseFilter VijG8XZZSP2 { get => this.filter6; set => this.filter6 = value; }
        private DSBaseFilter T2UG8zPUQaf { get => this.filter7; set => this.filter7 = value; }
        private DSBaseFilter N35GVCRdQEM { get => this.filter8; set => this.filter8 = value; }
        private DSBaseFilter dsVideoEncoder0 => this.filter2;
        private DSBaseFilter dsVideoEncoder1 => this.filter3;
        private DSBaseFilter dsVideoEncoder2 => this.filter4;
        private DSBaseFilter dsVideoEncoder3 => this.filter5;
        private DSBaseFilter dsVideoEncoder4 => this.filter6;
        private DSBaseFilter dsVideoEncoder5 => this.filter7;
        private DSBaseFilter dsVideoEncoder6 => this.filter8;

        // AAC encoders of audio streams 1-8.
        private DSBaseFilter aacEncoder1 => this.filter9;
        private DSBaseFilter aacEncoder2 => this.filter10;
        private DSBaseFilter aacEncoder3 => this.filter11;
        private DSBaseFilter aacEncoder4 => this.filter12;
        private DSBaseFilter aacEncoder5 => this.filter13;
        private DSBaseFilter aacEncoder6 => this.filter14;
        private DSBaseFilter aacEncoder7 => this.filter15;
        private DSBaseFilter aacEncoder8 => this.filter16;
        private DSBaseFilter WvHG8boYGYp { get => this.filter9; set => this.filter9 = value; }
        private DSBaseFilter lyuG8jsv51I { get => this.filter10; set => this.filter10 = value; }
        private DSBaseFilter YBlG82ASXHB { get => this.filter11; set => this.filter11 = value; }
        private DSBaseFilter QiRG8yywObM { get => this.filter12; set => this.filter12 = value; }
        private DSBaseFilter GgcG8rUBe0T { get => this.filter13; set => this.filter13 = value; }
        private DSBaseFilter SICG87ALxrv { get => this.filter14; set => this.filter14 = value; }
        private DSBaseFilter UF0G8Nfsbrk { get => this.filter15; set => this.filter15 = value; }
        private DSBaseFilter Vc1G80KFvDs { get => this.filter16; set => this.filter16 = value; }
        private DSBaseFilter HhEFZ8B6NB8 => this.filter9;
        private DSBaseFilter KZGFZpq4Z75 => this.filter10;
        private DSBaseFilter Jq8FZkCqx3M => this.filter11;
        private DSBaseFilter pQFFZdbXyM8 => this.filter12;
        private DSBaseFilter aQCFZxWMDNV => this.filter13;
        private DSBaseFilter NA8FZE309Es => this.filter14;
        private DSBaseFilter y4NFZ3pO44d => this.filter15;
        private DSBaseFilter amuFZijjupq => this.filter16;

        // RGB to YUV converters: the main stream, then the extra streams 0-6.
        private DSBaseFilter dsRGB2YUV { get => this.filter17; set => this.filter17 = value; }
        private DSBaseFilter muYGVnFNv6q { get => this.filter17; set => this.filter17 = value; }
        private DSBaseFilter V7sGVP6yj6v { get => this.filter18; set => this.filter18 = value; }
        private DSBaseFilter tP4GVgXsgAf { get => this.filter19; set => this.filter19 = value; }
        private DSBaseFilter CHqGVfxom5v { get => this.filter20; set => this.filter20 = value; }
        private DSBaseFilter picGVD4VUfE { get => this.filter21; set => this.filter21 = value; }
        private DSBaseFilter E5UGVsmgJbi { get => this.filter22; set => this.filter22 = value; }
        private DSBaseFilter yaTGVMgIC1Z { get => this.filter23; set => this.filter23 = value; }
        private DSBaseFilter QvbGVc1hHL4 { get => this.filter24; set => this.filter24 = value; }
        private DSBaseFilter dsRGB2YUV0 => this.filter18;
        private DSBaseFilter dsRGB2YUV1 => this.filter19;
        private DSBaseFilter dsRGB2YUV2 => this.filter20;
        private DSBaseFilter dsRGB2YUV3 => this.filter21;
        private DSBaseFilter dsRGB2YUV4 => this.filter22;
        private DSBaseFilter dsRGB2YUV5 => this.filter23;
        private DSBaseFilter dsRGB2YUV6 => this.filter24;

        // LAME encoders of audio streams 1-8.
        private DSLameEncoder HynGVw1ZoZR { get => this.lameEncoder1; set => this.lameEncoder1 = value; }
        private DSLameEncoder SSgGVE8o3jc { get => this.lameEncoder2; set => this.lameEncoder2 = value; }
        private DSLameEncoder CRdGVKPpiAj { get => this.lameEncoder3; set => this.lameEncoder3 = value; }
        private DSLameEncoder aIwGVHxtkkW { get => this.lameEncoder4; set => this.lameEncoder4 = value; }
        private DSLameEncoder eueGVZTJXcP { get => this.lameEncoder5; set => this.lameEncoder5 = value; }
        private DSLameEncoder EU2GV8S5bhA { get => this.lameEncoder6; set => this.lameEncoder6 = value; }
        private DSLameEncoder TraGVVUkj9V { get => this.lameEncoder7; set => this.lameEncoder7 = value; }
        private DSLameEncoder PZcGVJR8e9Y { get => this.lameEncoder8; set => this.lameEncoder8 = value; }
        private DSLameEncoder DOjFZMarO0n => this.lameEncoder1;
        private DSLameEncoder HWNFZ645IlE => this.lameEncoder2;
        private DSLameEncoder CkdFZA262eI => this.lameEncoder3;
        private DSLameEncoder r3xFZ9GYJwB => this.lameEncoder4;
        private DSLameEncoder mqkFZGo1oY0 => this.lameEncoder5;
        private DSLameEncoder kQ8FZayXSIg => this.lameEncoder6;
        private DSLameEncoder Vu8FZ2Bbnhn => this.lameEncoder7;
        private DSLameEncoder TbUFZrBQaUP => this.lameEncoder8;

        // Resizers (resize, resize with crop).
        private DSResize dsResize { get => this.resizeFilter1; set => this.resizeFilter1 = value; }
        private DSResize vU1GVG99YWJ { get => this.resizeFilter1; set => this.resizeFilter1 = value; }
        private DSResize dsResizeCrop { get => this.resizeFilter2; set => this.resizeFilter2 = value; }
        private DSResize fGsGVSwlFkN { get => this.resizeFilter2; set => this.resizeFilter2 = value; }

        // Bridge mode: audio sink, audio source, video source, video sink, and the bridge graph.
        private DSBaseFilter Be0GV5gfA7c { get => this.filter25; set => this.filter25 = value; }
        private DSBaseFilter c8lGVxEIPB1 { get => this.filter26; set => this.filter26 = value; }
        private DSBaseFilter IuoGVdUv3mJ { get => this.filter27; set => this.filter27 = value; }
        private DSBaseFilter bHTGV1q17jr { get => this.filter28; set => this.filter28 = value; }
        private IFilterGraph2 LXyGVRnK80m { get => this.filterGraph; set => this.filterGraph = value; }
        private ICaptureGraphBuilder2 r3LGVk47EdV { get => this.captureGraphBuilder; set => this.captureGraphBuilder = value; }
        private IMediaControl mUtGVA7XOfa { get => this.mediaControl; set => this.mediaControl = value; }
        private IMediaControl z1OFtFsYpwi => this.mediaControl;

        // Live source: the muxer's live mode stays on.
        private bool iuVGVF084mi => this.live;
    }
}
