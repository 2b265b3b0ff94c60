/*
 * Gives a menu stream the fixed type name "Menu" and a Description made only from the inherited
 * Format value.
 */
using System;
using System.Collections.Generic;

namespace VisioForge.VideoFingerPrinting.Sources.MediaInfoNET
{
    public class MediaInfo_Stream_Menu : MediaInfo_Stream
    {
        public override string StreamType
        {
            get
            {
                return "Menu";
            }
        }

        public override string Description
        {
            get
            {
                string Summary = "";


                // A non-empty Format is appended with a leading " | ", for example " | Bar".
                if (string.Compare(Format, "", false) != 0) Summary += " | " + Format;


                // " | Bar" is trimmed to "| Bar", loses its first character, and is trimmed to
                // "Bar"; an empty Summary is returned unchanged.
                if (string.Compare(Summary.Trim(), "", false) != 0) Summary = Summary.Trim().Remove(0, 1).Trim();

                return Summary;
            }
        }
    }
}
