/*
 * Defines the VMware management object type with three settings of its own: whether to use HTTPS,
 * a service port and an SSH port, defaulting to true, 443 and 22. Static descriptors carry each
 * setting's default, category, display name and order, and the typed properties read and write
 * values through the base by passing those descriptors. The descriptors are merged once with the
 * base management tables into static dictionaries that every instance shares as its registered
 * properties.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace TaltaBex
{
    public class RoyalVMwareConnection : RoyalManagementConnection
    {
        public const string ObjectTypeName = "RoyalVMwareConnection";
        public const string ObjectTypeFullName = "VMware Management";
        public const string ObjectTypeShortName = "VMware";

        private static readonly RoyalProperty<bool> _UseHttps = new RoyalProperty<bool>("UseHttps")
        {
            DefaultValue = true,
            Category = "General",
            FriendlyName = "Use HTTPS",
            SortOrder = 100
        };
        private static readonly RoyalProperty<int> _ServicePort = new RoyalProperty<int>("ServicePort")
        {
            DefaultValue = 443,
            Category = "General",
            FriendlyName = "Service Port",
            SortOrder = 105
        };
        private static readonly RoyalProperty<int> _SSHPort = new RoyalProperty<int>("SSHPort")
        {
            DefaultValue = 22,
            Category = "General",
            FriendlyName = "SSH Port",
            SortOrder = 110
        };


        /// <summary>
        /// Keys repeat the names given to each descriptor, so a lookup by key reaches the same
        /// descriptor objects the typed properties use.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>()
            {
                {"UseHttps",_UseHttps},
                {"ServicePort",_ServicePort},
                {"SSHPort",_SSHPort}
            };
        /// <summary>
        /// Built lazily by InitializeProperties on first construction and reused afterwards; it
        /// hides the base table of the same name.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        public RoyalVMwareConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Called after the base constructor finishes, so this class's merged tables are what
            // the instance ends up registered with.
            InitializeProperties();
        }

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalVMwareConnection";

        public override int RoyalObjectTypeSortOrder => 5600;


        /***** PROPERTIES *****************************************************/
        public bool UseHttps
        {
            // Each accessor passes its static descriptor to the base, so all three settings share
            // the base's get and set path rather than having backing fields here.
            get { return GetPropertyValue<bool>(_UseHttps); }
            set { SetPropertyValue(_UseHttps, value); }
        }

        public int ServicePort
        {
            get { return GetPropertyValue<int>(_ServicePort); }
            set { SetPropertyValue(_ServicePort, value); }
        }

        public int SSHPort
        {
            get { return GetPropertyValue<int>(_SSHPort); }
            set { SetPropertyValue(_SSHPort, value); }
        }
        /*******************************************************************/


        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

                // Starting from a copy of the base table and writing each local entry with the
                // indexer, the result is the base entries plus UseHttps, ServicePort and SSHPort;
                // a base entry with one of those keys would be replaced, not duplicated.
                foreach (var prop in LocalProperties.ToList())
                {
                    properties[prop.Key] = prop.Value;
                }
                AllProperties = properties;
            }
            // Assigned on every construction, but after the first it is the same dictionary object
            // for every instance.
            RegisteredProperties = AllProperties;
            if (PasswordProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>(RoyalManagementConnection.PasswordProperties);

                foreach (var prop in LocalPasswordProperties.ToList())
                {
                    properties[prop.Key] = prop.Value;
                }
                PasswordProperties = properties;
            }
            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
