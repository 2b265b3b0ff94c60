using System;

namespace MediaInfoLib
{
    /// <summary>
    ///  Options while Open the file
    /// </summary>
    public enum InfoFileOptions
    {
        /// <summary>
        /// The values are distinct powers of two, so options can be combined with bitwise OR.
        /// </summary>
        FileOption_Nothing = 0x00    , //Nothing
        FileOption_NoRecursive = 0x01,
        FileOption_CloseAll = 0x02   , //Close all files before opening the new one(s)
        FileOption_Max = 0x04
    };

    /// <summary>
    ///  Type of Parameter
    /// </summary>
    public enum InfoKind
    {
        /// <summary>
        /// Members are numbered from 0 in declaration order, so inserting or reordering them
        /// changes the integer each one stands for.
        /// </summary>
        Name       , //Name
        Text       , //Text
        Measure    , //Measure
        Options    , // See InfoOptions
        NameText   , //Text of Name
        MeasureText, //Text of Measure
        Info       , //More info about Parameter
        HowTo        //What to do with this parameter
    };

    /// <summary>
    ///  Type of Parameters (for use in ==>Option)
    /// </summary>
    public enum InfoOptions
    {
        /// <summary>
        /// Members are numbered from 0 in declaration order; keep the order if these values are
        /// passed on as integers.
        /// </summary>
        ShowInInform   , //Trick : "IYI" = "I Y " --> "I " shouldn't be showed. Trick2 : "Y NI" = shouldn't be showed but used for internal links
        Support        , //This tag is implemented in MediaInfo (else, MediaInfo doesn't test it, the GUI shows it only as text info)
        ShowInSupported, //This tag is supported and is shown is Supported mode
        TypeOfValue      //F=Float, I=Integer, D=Date, T=Text
    };

    /// <summary>
    ///  Kind of Stream
    /// </summary>
    public enum StreamKind
    {
        /// <summary>
        /// Stream kinds are numbered from 0 in declaration order (General = 0 to Menu = 6), so
        /// reordering changes the value of every later member.
        /// </summary>
        General,
        Video,
        Audio,
        Text,
        Other,
        Image,
        Menu
    }
}
