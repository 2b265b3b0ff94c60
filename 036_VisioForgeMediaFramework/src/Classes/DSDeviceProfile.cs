namespace VisioForge.MediaFramework.Classes
{
    using System.Collections.Generic;
    using System.ComponentModel;


    /// <summary>
    /// Class DSDeviceProfile - decribes TV Tuner and TV Card device profile.
    /// </summary>
    public partial class DSDeviceProfile
    {
        /// <summary>
        /// Logger.
        /// </summary>
        protected static readonly NLog.Logger Logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Gets or sets the audio encoder.
        /// </summary>
        /// <value>
        /// The audio encoder.
        /// </value>
        public string AudioEncoder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [BDA].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [BDA]; otherwise, <c>false</c>.
        /// </value>
        public bool BDA { get; set; }

        /// <summary>
        /// Gets the connections enc.
        /// </summary>
        /// <value>
        /// The connections enc.
        /// </value>
        public List<DSConnection> ConnectionsEnc { get; private set; }

        /// <summary>
        /// Gets the connections SRC.
        /// </summary>
        /// <value>
        /// The connections SRC.
        /// </value>
        public List<DSConnection> ConnectionsSrc { get; private set; }

        /// <summary>
        /// Gets or sets the crossbar.
        /// </summary>
        /// <value>
        /// The crossbar.
        /// </value>
        public string Crossbar { get; set; }

        /// <summary>
        /// Gets or sets the data.
        /// </summary>
        /// <value>
        /// The data.
        /// </value>
        public string Data { get; set; }

        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>
        /// The device.
        /// </value>
        public string Device { get; set; }

        /// <summary>
        /// Gets or sets the device ID.
        /// </summary>
        /// <value>
        /// The device ID.
        /// </value>
        public string DeviceID { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [MCE].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [MCE]; otherwise, <c>false</c>.
        /// </value>
        public bool MCE { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether [MPEG2].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [MPEG2]; otherwise, <c>false</c>.
        /// </value>
        public bool MPEG2 { get; set; }

        /// <summary>
        /// Gets or sets the mux.
        /// </summary>
        /// <value>
        /// The mux.
        /// </value>
        public string Mux { get; set; }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the official.
        /// </summary>
        /// <value>
        /// The name of the official.
        /// </value>
        public string OfficialName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DSDeviceProfile" /> is radio.
        /// </summary>
        /// <value>
        ///   <c>true</c> if radio; otherwise, <c>false</c>.
        /// </value>
        public bool Radio { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="DSDeviceProfile" /> is TV.
        /// </summary>
        /// <value>
        ///   <c>true</c> if TV; otherwise, <c>false</c>.
        /// </value>
        public bool TV { get; set; }

        /// <summary>
        /// Gets or sets the TV audio.
        /// </summary>
        /// <value>
        /// The TV audio.
        /// </value>
        public string TVAudio { get; set; }

        /// <summary>
        /// Gets or sets the TV tuner.
        /// </summary>
        /// <value>
        /// The TV tuner.
        /// </value>
        public string TVTuner { get; set; }

        /// <summary>
        /// Gets or sets the video encoder.
        /// </summary>
        /// <value>
        /// The video encoder.
        /// </value>
        public string VideoEncoder { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="DSDeviceProfile" /> class.
        /// </summary>
        public DSDeviceProfile()
        {
            // Both connection lists exist from construction on and have private setters, so
            // callers add to them rather than replace them.
            this.ConnectionsEnc = new List<DSConnection>();
            this.ConnectionsSrc = new List<DSConnection>();
        }

        /// <summary>
        /// Finalizes an instance of the <see cref="DSDeviceProfile" /> class.
        /// </summary>
        ~DSDeviceProfile()
        {
            // Runs on the finalizer thread. Only the references are dropped; a list a caller still
            // references keeps its connections.
            this.ConnectionsEnc = null;

            this.ConnectionsSrc = null;
        }

        /// <summary>
        /// Convert string to boolean.
        /// </summary>
        /// <param name="value">String value.</param>
        /// <returns>Converted value.</returns>
        [Localizable(false)]
        public static bool StringToBool(string value)
        {
            // Only the exact string "0" is false; null, "", "false" and "no" all give true.
            if (value == "0")
            {
                return false;
            }

            return true;
        }
    
        /// <summary>
        /// Name of the crossbar filter to add; the device's own name when the profile names none.
        /// </summary>
        public string GetCrossbarName()
        {
            return string.IsNullOrEmpty(this.Crossbar) ? this.Device : this.Crossbar;
        }

        /// <summary>
        /// Loads the device profiles embedded in this assembly as an XML resource named
        /// "DeviceProfiles.xml": one &lt;Profile&gt; element per device with the property values as
        /// attributes and &lt;Src&gt;/&lt;Enc&gt; children for the connections. No resource gives an empty list.
        /// </summary>
        public static List<DSDeviceProfile> LoadDeviceProfilesFromRES()
        {
            var profiles = new List<DSDeviceProfile>();
            var assembly = typeof(DSDeviceProfile).Assembly;
            string resourceName = System.Array.Find(assembly.GetManifestResourceNames(), n => n.EndsWith("DeviceProfiles.xml", System.StringComparison.OrdinalIgnoreCase));
            if (resourceName == null)
            {
                return profiles;
            }

            using (var stream = assembly.GetManifestResourceStream(resourceName))
            {
                var doc = System.Xml.Linq.XDocument.Load(stream);
                foreach (var element in doc.Root.Elements("Profile"))
                {
                    var profile = new DSDeviceProfile();
                    foreach (var attribute in element.Attributes())
                    {
                        var property = typeof(DSDeviceProfile).GetProperty(attribute.Name.LocalName);
                        if (property == null || !property.CanWrite)
                        {
                            continue;
                        }

                        property.SetValue(profile, property.PropertyType == typeof(bool) ? StringToBool(attribute.Value) : attribute.Value);
                    }

                    foreach (var connection in element.Elements())
                    {
                        var list = connection.Name.LocalName == "Src" ? profile.ConnectionsSrc : connection.Name.LocalName == "Enc" ? profile.ConnectionsEnc : null;
                        list?.Add(new DSConnection
                        {
                            SrcFilter = (string)connection.Attribute("SrcFilter"),
                            SrcPin = (string)connection.Attribute("SrcPin") ?? "%",
                            DestFilter = (string)connection.Attribute("DestFilter"),
                            DestPin = (string)connection.Attribute("DestPin") ?? "%",
                        });
                    }

                    profiles.Add(profile);
                }
            }

            return profiles;
        }
    }
}
