/*
 * Defines the terminal services management object type, which adds no properties of its own. Each
 * instance reports fixed type names, a hierarchy path and a sort position. On construction it
 * points its registered property tables at static dictionaries that copy the base
 * management-connection tables once and are then shared by every instance.
 */
using System.Linq;
using System.Security.Cryptography.X509Certificates;

namespace TaltaBex
{
    public class RoyalTerminalServicesConnection : RoyalManagementConnection
    {
        public const string ObjectTypeName = "RoyalTerminalServicesConnection";
        public const string ObjectTypeFullName = "Terminal Services Management";
        public const string ObjectTypeShortName = "Terminal Services";

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>();
        /// <summary>
        /// Null until the first instance is built; it hides the base table of the same name, which
        /// is why the copy below names RoyalManagementConnection explicitly.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        public RoyalTerminalServicesConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Runs after the base constructor so the registered tables end up pointing at this
            // class's merged dictionaries.
            InitializeProperties();
        }

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalTerminalServicesConnection";

        public override int RoyalObjectTypeSortOrder => 5100;
        /*******************************************************************/

        protected override void InitializeProperties()
        {
            // The base runs first, so its setup is done before its tables are copied below.
            base.InitializeProperties();
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalManagementConnection.AllProperties);

                foreach (var prop in LocalProperties.ToList())
                {
                    // Indexer assignment lets a local entry replace a base entry of the same key
                    // instead of throwing on duplicates as Add would; with no local entries the
                    // copy equals the base table.
                    properties[prop.Key] = prop.Value;
                }
                AllProperties = properties;
            }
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
