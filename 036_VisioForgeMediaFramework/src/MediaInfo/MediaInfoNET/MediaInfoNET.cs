using System;

namespace VisioForge.MediaFramework.MediaInfo.MediaInfoNET
{
    /// <summary>
    /// Fill kind.
    /// </summary>
    public enum InfoKind : uint
    {
        /// <summary>
        /// Name.
        /// </summary>
        Name = 0x0,

        /// <summary>
        /// Text.
        /// </summary>
        Text = 0x1,

        /// <summary>
        /// Measurement.
        /// </summary>
        Measure = 0x2,

        /// <summary>
        /// Options.
        /// </summary>
        Options = 0x3,
        
        /// <summary>
        /// Name and text.
        /// </summary>
        NameText = 0x4,
        
        /// <summary>
        /// Measurement and text.
        /// </summary>
        MeasureText = 0x5,

        /// <summary>
        /// Info.
        /// </summary>
        Info = 0x6,

        /// <summary>
        /// How to.
        /// </summary>
        HowTo = 0x7,

        /// <summary>
        /// Max.
        /// </summary>
        Max = 0x8
    }

    /// <summary>
    /// Stream information option.
    /// </summary>
    public enum InfoOptions : uint
    {
        /// <summary>
        /// Show in info form option.
        /// </summary>
        ShowInInform = 0x0,

        /// <summary>
        /// Reserved option.
        /// </summary>
        Reserved = 0x1,

        /// <summary>
        /// Show in supported options option.
        /// </summary>
        ShowInSupported = 0x2,
        
        /// <summary>
        /// Type of value option.
        /// </summary>
        TypeOfValue = 0x3,

        /// <summary>
        /// Max.
        /// </summary>
        Max = 0x4
    }
}
