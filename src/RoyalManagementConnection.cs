using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// Common base of the management entries (terminal services, events, processes, services and
    /// VMware). It adds no settings or password fields of its own; it gives those types a shared
    /// step in the type hierarchy and the merged maps they copy from. It is never created on its
    /// own, so it is abstract.
    /// </summary>
    public abstract class RoyalManagementConnection : RoyalConnection
    {
        #region Constants

        public const string ObjectTypeName = "RoyalManagementConnection";
        public const string ObjectTypeFullName = "Management Connection";
        public const string ObjectTypeShortName = "Management";

        #endregion

        #region Local and Returned Lists

        /// <summary>
        /// This is empty, so the merged map below is only a copy of the connection map. Settings
        /// added here are shared by every management type.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>();
        /// <summary>
        /// This hides the connection's static map. The management types copy it through
        /// RoyalManagementConnection.AllProperties, so it must be built before their own merge runs.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();
        /// <summary>
        /// Read by the management types as RoyalManagementConnection.PasswordProperties. It is null
        /// until the first management entry is constructed.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        #endregion

        #region Constructors

        protected RoyalManagementConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // The connection constructor has registered its own maps. This call replaces them with
            // the merged maps; a derived type's override runs here and replaces them again.
            InitializeProperties();
        }

        #endregion

        #region RoyalBase Overrides

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        /// <summary>
        /// Adds "/RoyalManagementConnection" after the connection path, so every management type's
        /// path runs through this segment.
        /// </summary>
        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalManagementConnection";
        /*******************************************************************/

        #endregion

        #region Method overrides

        protected override void InitializeProperties()
        {
            // The connection maps must be built before they are copied below.
            base.InitializeProperties();
            // The merge runs only once. Later instances reuse the cached maps.
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);

                foreach (var prop in LocalProperties.ToList())
                {
                    // A local entry replaces a connection entry with the same key.
                    properties[prop.Key] = prop.Value;
                }
                AllProperties = properties;
            }
            RegisteredProperties = AllProperties;
            if (PasswordProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);

                foreach (var prop in LocalPasswordProperties.ToList())
                {
                    properties[prop.Key] = prop.Value;
                }
                PasswordProperties = properties;
            }
            RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion
    }
}
