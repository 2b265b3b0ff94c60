namespace VisioForge.MediaFramework.Classes
{
    using System;
    using System.Collections.Generic;

    using Serilog;

    public partial class DSDeviceProfile
    {
        /// <summary>
        /// The device profiles from the resources; a damaged profiles file is logged and gives none.
        /// </summary>
        public static List<DSDeviceProfile> LoadDeviceProfilesFromRES(ILogger logger)
        {
            try
            {
                return LoadDeviceProfilesFromRES();
            }
            catch (Exception ex)
            {
                logger?.Error("Unable to load device profiles: " + ex.Message, ex);
                return new List<DSDeviceProfile>();
            }
        }
    }
}
