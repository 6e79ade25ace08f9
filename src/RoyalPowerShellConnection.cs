using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// PowerShell entry. It adds no settings or password fields of its own, so its maps match the
    /// connection's maps in content.
    /// </summary>
    public class RoyalPowerShellConnection : RoyalConnection
    {
        #region Constants

        public const string ObjectTypeName = "RoyalPowerShellConnection";
        public const string ObjectTypeFullName = "PowerShell Connection";
        public const string ObjectTypeShortName = "PowerShell";

        #endregion

        #region Local and Returned Lists

        /// <summary>
        /// This is empty, so the merged map below is only a copy of the base map. Add entries here
        /// to give this type its own settings.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>();
        /// <summary>
        /// This static field hides the base field of the same name. It is null until the first
        /// instance is built, and is then shared by every instance of this type.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        #endregion

        #region Constructors

        public RoyalPowerShellConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // The base constructor runs first. This call then replaces whatever the base
            // registered with this type's merged maps.
            InitializeProperties();
        }

        #endregion

        #region RoyalBase Overrides

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalPowerShellConnection";

        /// <summary>
        /// Sorts after performance views (1600), the type whose default comes just before the
        /// PowerShell default among the default settings.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 1700;
        /*******************************************************************/

        #endregion

        #region Method overrides

        protected override void InitializeProperties()
        {
            // The base maps must be built before they are copied below.
            base.InitializeProperties();
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);

                foreach (var prop in LocalProperties.ToList())
                {
                    // The indexer is used rather than Add, so a local entry replaces a base entry
                    // with the same key instead of throwing.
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
