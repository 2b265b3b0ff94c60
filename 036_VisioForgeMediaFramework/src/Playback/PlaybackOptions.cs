namespace Playback
{
    /// <summary>
    /// Defines the <see cref="PlaybackOptions" />
    /// </summary>
    internal class PlaybackOptions
    {
        /// <summary>
        /// Defines the primaryValue
        /// </summary>
        private int primaryValue;

        /// <summary>
        /// Defines the secondaryValue
        /// </summary>
        private int secondaryValue;

        /// <summary>
        /// Defines the tertiaryValue
        /// </summary>
        private int tertiaryValue;

        /// <summary>
        /// Gets the primary value
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public int GetPrimaryValue()
        {
            // All three values start at zero when never set, since no constructor assigns them.
            return this.primaryValue;
        }

        /// <summary>
        /// Sets the primary value
        /// </summary>
        /// <param name="value">The value<see cref="int"/></param>
        public void SetPrimaryValue(int value)
        {
            // Any int is accepted, including negatives; nothing here limits or relates the three
            // values to each other.
            this.primaryValue = value;
        }

        /// <summary>
        /// Gets the secondary value
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public int GetSecondaryValue()
        {
            return this.secondaryValue;
        }

        /// <summary>
        /// Sets the secondary value
        /// </summary>
        /// <param name="value">The value<see cref="int"/></param>
        public void SetSecondaryValue(int value)
        {
            // Setting one value never changes the others, so the three can be updated in any
            // order.
            this.secondaryValue = value;
        }

        /// <summary>
        /// Gets the tertiary value
        /// </summary>
        /// <returns>The <see cref="int"/></returns>
        public int GetTertiaryValue()
        {
            return this.tertiaryValue;
        }

        /// <summary>
        /// Sets the tertiary value
        /// </summary>
        /// <param name="value">The value<see cref="int"/></param>
        public void SetTertiaryValue(int value)
        {
            // The class holds no lock, so a reader on another thread may see a mix of old and new
            // values while they are being set.
            this.tertiaryValue = value;
        }
    }
}
