namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;

    /// <summary>
    /// Class DSTVCountry.
    /// </summary>
    public class DSTVCountry
    {
        /// <summary>
        /// Gets or sets the analog standard.
        /// </summary>
        /// <value>
        /// The analog standard.
        /// </value>
        public string AnalogStandard { get; set; }

        /// <summary>
        /// Gets or sets the br ID.
        /// </summary>
        /// <value>
        /// The br ID.
        /// </value>
        public string BrID { get; set; }

        /// <summary>
        /// Gets or sets the cable ID.
        /// </summary>
        /// <value>
        /// The cable ID.
        /// </value>
        public string CableID { get; set; }

        /// <summary>
        /// Gets or sets the code.
        /// </summary>
        /// <value>
        /// The code.
        /// </value>
        public int Code { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Fills the and add.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="code">The code.</param>
        /// <param name="cableID">The cable ID.</param>
        /// <param name="brID">The br ID.</param>
        /// <param name="analogStandard">The analog standard.</param>
        /// <param name="list">The list.</param>
        public void FillAndAdd(string name, int code, string cableID, string brID, string analogStandard, ref List<DSTVCountry> list)
        {
            this.Name = name;
            this.Code = code;
            this.CableID = cableID;
            this.BrID = brID;
            this.AnalogStandard = analogStandard;

            // Adds this very instance, not a copy. Filling the same object twice puts one object
            // in the list twice, holding only the last values. A null list just fills the
            // properties.
            list?.Add(this);
        }
    }
}
