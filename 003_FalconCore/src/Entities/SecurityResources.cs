namespace Falcon.Core.Entities
{
    /// <summary>
    /// The default resource of every activity: what a licensed user may run.
    /// </summary>
    public class ActivitySecurityResource : AbstractSecurityResource
    {
        public ActivitySecurityResource()
        {
            AttributeId = 80001;
            Name = "Activity";
            Description = "Drawing and job functionality";
        }
    }

    /// <summary>
    /// The laser functions.
    /// </summary>
    public class LaserSecurityResource : AbstractSecurityResource
    {
        public LaserSecurityResource()
        {
            AttributeId = 80002;
            Name = "Laser";
            Description = "Laser functionality";
        }
    }

    /// <summary>
    /// Always enabled, with or without a licence (SecurityProvider checks for it first).
    /// </summary>
    public class UnrestrictedSecurityResource : AbstractSecurityResource
    {
        public UnrestrictedSecurityResource()
        {
            AttributeId = 0;
            Name = "Unrestricted";
            Description = "Available to every user";
        }
    }
}
