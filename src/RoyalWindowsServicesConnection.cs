/*
 * Defines the Windows services management object type, whose only own setting is a CIM switch that
 * is off by default. Its static descriptor is merged once with the base management tables into
 * static dictionaries that all instances share as their registered properties, and the typed
 * property reads and writes through the base with that descriptor.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace TaltaBex
{
    public class RoyalWindowsServicesConnection : RoyalManagementConnection
    {
        public const string ObjectTypeName = "RoyalWindowsServicesConnection";
        public const string ObjectTypeFullName = "Windows Services Management";
        public const string ObjectTypeShortName = "Windows Services";

        /// <summary>
        /// A separate descriptor object from the UseCIM descriptors in the processes and events
        /// classes, registered under the same key.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseCIM = new RoyalProperty<bool>("UseCIM")
        {
            DefaultValue = false,
            Category = "General",
            FriendlyName = "Use CIM",
            SortOrder = 100
        };


        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>()
            {
                {"UseCIM",_UseCIM}
            };
        /// <summary>
        /// Null until the first construction builds it; it hides the base table of the same name,
        /// so the merge below reads RoyalManagementConnection.AllProperties explicitly.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        public RoyalWindowsServicesConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Runs after the base constructor, so the instance's registered tables become this
            // class's merged dictionaries.
            InitializeProperties();
        }

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        /// <summary>
        /// Appends this type's segment to the base path, giving the base hierarchy followed by
        /// "/RoyalWindowsServicesConnection".
        /// </summary>
        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalWindowsServicesConnection";

        /// <summary>
        /// Sorts after processes and before Hyper-V (5500).
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 5400;


        /***** PROPERTIES *****************************************************/
        public bool UseCIM
        {
            get { return GetPropertyValue<bool>(_UseCIM); }
            set { SetPropertyValue(_UseCIM, value); }
        }
        /*******************************************************************/


        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

                foreach (var prop in LocalProperties.ToList())
                {
                    // The merged table is the base entries plus UseCIM, with a base entry of that
                    // key replaced rather than duplicated.
                    properties[prop.Key] = prop.Value;
                }
                AllProperties = properties;
            }
            // Shared: every instance references the same dictionary after the first build.
            RegisteredProperties = AllProperties;
            if (PasswordProperties == null)
            {
                // With LocalPasswordProperties empty, this copy of the base password table is the
                // whole result.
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
