using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// Secure Gateway object. Connections and folders point to it through their SecureGatewayID.
    /// It adds no settings of its own: its login is the SecureGateway* credential set it inherits
    /// from RoyalGatewayBase, which RoyalBase resolves with modes 1 (own values), 2 (by ID) and 3
    /// (by name).
    /// </summary>
    public class RoyalSecureGateway : RoyalGatewayBase
    {
        #region Constants

        /// <summary>
        /// String representation of the type name of RoyalSecureGateway.
        /// Primarily for serialization.
        /// </summary>
        public const String ObjectTypeName = "RoyalSecureGateway";

        /// <summary>
        /// String representation of the type descriptive name of RoyalSecureGateway.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeFullName = "Secure Gateway Object";

        /// <summary>
        /// String representation of the short type descriptive name of RoyalSecureGateway.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeShortName = "Secure Gateway";

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new RoyalSecureGateway.
        /// </summary>
        /// <param name="royalStore"> </param>
        public RoyalSecureGateway(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        #endregion

        #region RoyalBase Overrides

        public override String ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        public override String ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        public override String ObjectType
        {
            get { return ObjectTypeName; }
        }

        public override String ObjectTypeHirachy
        {
            get
            {
                return base.ObjectTypeHirachy + "/" + ObjectTypeName;
            }
        }

        #endregion

        #region RoyalGatewayBase Overrides

        public override Int32 RoyalObjectTypeSortOrder
        {
            get
            {
                // This is a fixed sort rank for the object type, placed right after the Royal
                // Server objects (10000).
                return 10100;
            }
        }

        #endregion

        #region Local and Returned Lists

        // Contains the propertyNames and Types for the properties. Empty: the gateway settings all
        // come from RoyalGatewayBase.
        private static readonly Dictionary<String, RoyalPropertyBase> LocalProperties =
            new Dictionary<String, RoyalPropertyBase>();

        // Contains the propertyNames and Types for the properties on this object, including inherited properties.
        protected static new Dictionary<String, RoyalPropertyBase> AllProperties = null;

        // Contains the propertyNames and Types for the Password properties on this object only
        private static readonly Dictionary<String, RoyalPasswordProperty> LocalPasswordProperties =
            new Dictionary<String, RoyalPasswordProperty>();

        // Contains the propertyNames and Types for the Password properties on the Base Object and this object.
        protected static new Dictionary<String, RoyalPasswordProperty> PasswordProperties = null;

        #endregion

        #region Method overrides

        /// <summary>
        /// The combined tables are built once per process, on first construction, and then shared
        /// by all instances. The base class call comes first so that RoyalGatewayBase.AllProperties
        /// and PasswordProperties are filled before they are copied here.
        /// </summary>
        protected override void InitializeProperties()
        {
            // set on the base class and keep it around there
            base.InitializeProperties();

            if (AllProperties == null)
            {
                var allProperties = new Dictionary<String, RoyalPropertyBase>(RoyalGatewayBase.AllProperties);
                foreach (var property in LocalProperties.ToList())
                {
                    allProperties[property.Key] = property.Value;
                }
                AllProperties = allProperties;
            }

            // set allProperties and keep it around here.
            base.RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var passwordProperties = new Dictionary<String, RoyalPasswordProperty>(RoyalGatewayBase.PasswordProperties);
                foreach (var property in LocalPasswordProperties.ToList())
                {
                    passwordProperties[property.Key] = property.Value;
                }
                PasswordProperties = passwordProperties;
            }

            base.RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion
    }
}
