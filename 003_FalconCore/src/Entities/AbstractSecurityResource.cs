/*
 * Security resources are subclasses whose constructors fix an attribute id, a name and a
 * description. Shared instances are exposed through the nested Common class. Common's fields are
 * static and assignable, and each holds one object, so every reader of, say, Common.ORD gets the
 * same instance and sees any change to its settable properties. ActivityOverride assigns
 * Common.UnatainableSecurityResource to hide an activity.
 */
using Falcon.Core.Entities.Security;

namespace Falcon.Core.Entities
{
    public abstract class AbstractSecurityResource
    {
        /// <summary>
        /// Each field is created once by a static initializer when Common is first used.
        /// </summary>
        public static class Common
        {
            public static AbstractSecurityResource Activity = new ActivitySecurityResource();
            public static AbstractSecurityResource Laser = new LaserSecurityResource();
            public static AbstractSecurityResource Unrestricted = new UnrestrictedSecurityResource();
            public static AbstractSecurityResource Internal = new InternalSecurityResource();
            /// <summary>
            /// The field is named CreateLicenseKey; its type is CreateCreateLicenseKeyResource, and
            /// its Name is CreateLicenseKeys.
            /// </summary>
            public static AbstractSecurityResource CreateLicenseKey = new CreateCreateLicenseKeyResource();
            public static AbstractSecurityResource UnatainableSecurityResource = new UnatainableSecurityResource();
            public static AbstractSecurityResource ORD = new ORDSecurityResource();
            public static AbstractSecurityResource a2020 = new a2020SecurityResource();
            public static AbstractSecurityResource Microvellum = new MicrovellumSecurityResource();
            public static AbstractSecurityResource Pool = new PoolSecurityResource();
        }
        

        public int AttributeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        /// <summary>
        /// Protected, so only subclasses, which fill the three properties, can be instantiated.
        /// </summary>
        protected AbstractSecurityResource()
        {

        }
    }

    public class ORDSecurityResource : AbstractSecurityResource
    {
        public ORDSecurityResource()
        {
            AttributeId = 88001;
            Name = "ORD";
            Description = "ORD Functionality";
        }
    }

    public class a2020SecurityResource : AbstractSecurityResource
    {
        public a2020SecurityResource()
        {
            AttributeId = 88002;
            // Name is the string 2020, not the class name's a2020 form.
            Name = "2020";
            Description = "2020 Functionality";
        }
    }

    public class MicrovellumSecurityResource : AbstractSecurityResource
    {
        public MicrovellumSecurityResource()
        {
            AttributeId = 88003;
            Name = "Microvellum";
            Description = "Microvellum Functionality";
        }
    }

    public class PoolSecurityResource : AbstractSecurityResource
    {
        public PoolSecurityResource()
        {
            AttributeId = 88101;
            Name = "Pool";
            Description = "Pool Functionality";
        }
    }

    /// <summary>
    /// ActivityOverride assigns this resource when Hide is true, to mark an activity as hidden.
    /// </summary>
    public class UnatainableSecurityResource : AbstractSecurityResource
    {
        public UnatainableSecurityResource()
        {
            AttributeId = 999999999;
            Name = "Unatainable";
            Description = "Hides functionality for the user";
        }
    }

    public class InternalSecurityResource : AbstractSecurityResource
    {
        public InternalSecurityResource()
        {
            AttributeId = 90001;
            Name = "Internal";
            Description = "Internal values";
        }
    }

    public class CreateCreateLicenseKeyResource : AbstractSecurityResource
    {
        public CreateCreateLicenseKeyResource()
        {
            AttributeId = 1000001;
            Name = "CreateLicenseKeys";
            Description = "Create License Keys";
        }
    }


}
