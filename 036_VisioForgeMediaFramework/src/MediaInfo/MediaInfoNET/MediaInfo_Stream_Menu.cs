namespace VisioForge.MediaFramework.MediaInfo.MediaInfoNET
{
    /// <summary>
    /// DVD menu stream information
    /// </summary>
    public class MediaInfo_Stream_Menu : MediaInfo_Stream
    {
        /// <summary>
        /// Gets the stream type (override).
        /// </summary>
        /// <value>
        /// The type of the stream.
        /// </value>
        public override string StreamType { get { return "Menu"; } }
       
        /// <summary>
        /// Gets the description (override).
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        public override string Description
        {
            // Gives Format alone, or an empty string when Format is empty or null. It never
            // returns null.
            get
            {
                // Other infos
                string ToReturn = "";
                 
                // A null Format also passes this test. The separator added here is removed below,
                // so the result is then empty.
                if (string.Compare(Format, "", false) != 0)
                    ToReturn += " | " + Format;

                // Strips the leading separator. For Format "X": " | X" becomes "| X", then " X",
                // then "X". A whitespace-only Format ends as "".
                if (string.Compare(ToReturn.Trim(), "", false) != 0)
                    ToReturn = ToReturn.Trim().Remove(0, 1).Trim();

                // Returns an empty string, not null, when there is nothing to show.
                return ToReturn;
            }
        }        
    }
}
