namespace VisioForge.Types
{
    /// <summary>
    /// MP4_GDCL and MP4_Monogram both write MP4 and differ only in the muxer used.
    /// </summary>
    public enum VFDirectCaptureFormat
    {
        AVI = 0,
        DV = 1,
        MPEG_TS = 2,
        MKV = 3,
        MP4_GDCL = 4,
        MP4_Monogram = 5,
        Custom = 6,
    
        MPEG,

        MP4Monogram,

        MP4GDCL,

        DVNative,

        GDCLMP4,

        MP4,

        MP2G2,

        MPEG2_TS_LIVE555,

        // Values only the capture code uses
        None,
        Preview,
        RGB24,
        I420,
        NV12,
        UYVY,
        MJPEG,
        MPEG2,
        MPEG4,
        MP4H264,
        WMV,
        ASF,
        FLV,
        SBS,
        VCA,
        VOB,
        MPEGLayer2,
        MPEGLayer3,
        AAC,
        OGG,
        WAV,
        WMA,

        // The capture code's names for members above
        TS = MPEG_TS,
        MJPG = MJPEG
}

    public enum VFSBEOutputFormat
    {
        DV = 0,
        MSMPEG2 = 1,
        Custom = 2,

        // The capture code's names for members above
        DV_DISK = DV
    }

    public enum VFPIPType
    {
        Preview = 0,
        PreviewAndCapture = 1
    }

    public enum VFResizeFilterMode
    {
        Resize = 0,
        Rotate = 1,
    
        NearestNeighbor,

        // Values only the capture code uses
        Bilinear
}

    /// <summary>
    /// Members run from cheapest to most costly; CropOnly does no scaling, so the source is not
    /// stretched.
    /// </summary>
    public enum VFResizeMode
    {
        /// <summary>
        /// The image is cropped only to the given size. Normal (not stretched) image assumed.
        /// </summary>
        CropOnly = 0,

        /// <summary>
        /// The resize nearest neighbor filter.
        /// </summary>
        NearestNeighbor = 1,

        /// <summary>
        /// The resize bilinear filter.
        /// </summary>
        Bilinear = 2,

        /// <summary>
        /// The resize bicubic filter.
        /// </summary>
        Bicubic = 3,

        /// <summary>
        /// The resize lancroz filter.
        /// </summary>
        Lancroz = 4,

        // Values only the capture code uses
        RESIZE_MODE_STRETCH,
        RESIZE_MODE_LETTERBOX
    }

    /// <summary>
    /// Steps are quarter turns clockwise from 0; for example, value 3 is 270 degrees.
    /// </summary>
    public enum VFRotateMode
    {
        RotateNone = 0,
        Rotate90 = 1,
        Rotate180 = 2,
        Rotate270 = 3,

        // The capture code's names for members above
        Rotate0 = RotateNone,
        NoRotation = RotateNone,
        Angle90 = Rotate90,
        Angle270 = Rotate270,

        // The editor's names
        Rotate_90 = Rotate90,
        Rotate_270 = Rotate270
    }

    /// <summary>
    /// 0 draws plain text; the numeric values are passed on as they are, so keep them stable.
    /// </summary>
    public enum VFTextEffectMode
    {
        None = 0,

        /// <summary>
        /// Inner Mode.
        /// </summary>
        Inner = 1,

        /// <summary>
        /// Outer Mode.
        /// </summary>
        Outer = 2,

        /// <summary>
        /// Inner and Outer Mode.
        /// </summary>
        InnerAndOuter = 3,

        /// <summary>
        /// Embossed Text Mode.
        /// </summary>
        Embossed = 4,

        /// <summary>
        /// Outline Mode.
        /// </summary>
        Outline = 5,

        /// <summary>
        /// Outline With Fill Mode.
        /// </summary>
        FilledOutline = 6,

        /// <summary>
        /// Halo Mode.
        /// </summary>
        Halo = 7,

        // The capture code's names for members above
        NoBorder = None
    }

    /// <summary>
    /// X and Y act as bits, so XAndY = 3 = X | Y.
    /// </summary>
    public enum VFTextFlipMode
    {
        /// <summary>
        /// Do not flip.
        /// </summary>
        None = 0,

        /// <summary>
        /// Flip X.
        /// </summary>
        X = 1,

        /// <summary>
        /// Flip Y.
        /// </summary>
        Y = 2,

        /// <summary>
        /// Flip X and Y.
        /// </summary>
        XAndY = 3
    }

    public enum VFTextGradientMode
    {
        /// <summary>
        /// Horizontal.
        /// </summary>
        Horizontal = 0,

        /// <summary>
        /// Vertical.
        /// </summary>
        Vertical = 1,

        /// <summary>
        /// Forward Diagonal.
        /// </summary>
        ForwardDiagonal = 2,

        /// <summary>
        /// Backward Diagonal.
        /// </summary>
        BackwardDiagonal = 3,

        // The editor's name
        GMHorizontal = Horizontal
    }

    /// <summary>
    /// Same quarter-turn numbering as VFRotateMode, but the member names differ.
    /// </summary>
    public enum VFTextRotationMode
    {
        /// <summary>
        /// No rotation.
        /// </summary>
        RmNone = 0,

        /// <summary>
        /// 90 degrees.
        /// </summary>
        Rm90 = 1,

        /// <summary>
        /// 180 degrees.
        /// </summary>
        Rm180 = 2,

        /// <summary>
        /// 270 degrees.
        /// </summary>
        Rm270 = 3,

        // The capture code's names for members above
        None = RmNone
    }

    public enum VFTextShapeType
    {
        /// <summary>
        /// Rectangle shape type.
        /// </summary>
        Rectangle = 0,

        /// <summary>
        /// Ellipse shape type.
        /// </summary>
        Ellipse = 1,

        // The editor's name
        Square = Rectangle
    }

    /// <summary>
    /// Red, Green and Blue take the same values as in VFChromaColor, but the two enums are separate
    /// types.
    /// </summary>
    public enum VFMotionCHLColor
    {
        Red = 0,
        Green = 1,
        Blue = 2
    }

    public enum VFChromaColor
    {
        Red = 0,
        Green = 1,
        Blue = 2,

        // The capture code's names for members above
        COLOR_BLUE = Blue
    }
}
