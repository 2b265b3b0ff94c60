/*
 * Reports a chapters stream's type as "Chapters" and builds its description from Format, or
 * returns an empty string when Format is empty.
 */
using System;

namespace VisioForge.Controls.MediaInfo.MediaInfoNET
{
    public class MediaInfo_Stream_Chapters : MediaInfo_Stream
    {
        public override string StreamType
        {
            get { return "Chapters"; }
        }

        public override string Description
        {
            get
            {
                String Result = "";

                if (string.Compare(Format, "", StringComparison.CurrentCulture) != 0)
                {
                    Result += " | " + Format;
                }

                if (Result.Trim() != "")
                {
                    // Drops the leading separator, so " | X" trims to "| X" and then becomes "X".
                    Result = Result.Trim().Remove(0, 1).Trim();
                }

                return Result;
            }
        }
    }
}
