namespace VisioForge.MediaFramework.MediaInfo.MediaInfoNET
{
    /// <summary>
    /// DVD chapters stream information
    /// </summary>
    public class MediaInfo_Stream_Chapters : MediaInfo_Stream
    {
        /// <summary>
        /// Gets the stream type (override).
        /// </summary>
        /// <value>
        /// The type of the stream.
        /// </value>
        public override string StreamType { get { return "Chapters"; } }
       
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
                 
                // A null Format also passes this test. The separator appended here is stripped
                // again below, so a null Format ends as an empty result.
                if (string.Compare(Format, "", false) != 0)
                    ToReturn += " | " + Format;

                // Trim turns the leading " | " into "|", Remove(0, 1) drops the pipe, and the last
                // Trim drops the space after it. For Format "X": " | X" becomes "X".
                if (string.Compare(ToReturn.Trim(), "", false) != 0)
                    ToReturn = ToReturn.Trim().Remove(0, 1).Trim();

                // Returns an empty string, not null, when there is nothing to show.
                return ToReturn;
            }
        }        
    }
}
