using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Base of the gateway objects (management endpoints and secure gateways). It holds the login used for
    /// the secure gateway: a credential mode plus the username and password, credential ID and
    /// credential name that the mode selects from. It is a configuration element, not a
    /// RoyalObject, so the credential lookups in RoyalBase reach the gateway branches.
    /// </summary>
    public class RoyalGatewayBase : RoyalConfigElement
    {
        #region Constants

        /// <summary>
        /// String representation of the type name of RoyalGatewayBase.
        /// Primarily for serialization.
        /// </summary>
        public const String ObjectTypeName = "RoyalGatewayBase";

        /// <summary>
        /// String representation of the type descriptive name of RoyalGatewayBase.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeFullName = "Gateway";

        /// <summary>
        /// String representation of the short type descriptive name of RoyalGatewayBase.
        /// Primarily for UI/UX display.
        /// </summary>
        public const String ObjectTypeShortName = "Gateway";

        private const String SecureGatewayPasswordKey = "SecureGatewayPassword";

        #endregion

        #region Constructors

        /// <summary>
        /// Construct a new RoyalGatewayBase.
        /// </summary>
        /// <param name="royalStore"> </param>
        public RoyalGatewayBase(RoyalStore royalStore)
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

        protected override string ListInfoPassword
        {
            get
            {
                // This shows only whether a non-empty secure gateway password is stored, never the
                // password itself. A missing key counts as no password. RoyalBase reads it for
                // credential mode Manually.
                if (KeyValueStoreContainsKey(SecureGatewayPasswordKey))
                {
                    return (KeyValueStoreGet(SecureGatewayPasswordKey).Length > 0).ToHumanReadableString();
                }
                else {
                    return (false).ToHumanReadableString();
                }
            }
        }

        /// <summary>
        /// This checks only SecureGatewayCredentialID, whatever SecureGatewayCredentialMode is set
        /// to. Types that hold further credential references override it.
        /// </summary>
        public override bool IsCredentialAssigned(RoyalCredential credential)
        {
            return SecureGatewayCredentialID == credential.ID;
        }

        #endregion

        #region Royal Properties

        #region SecureGatewayCredentialMode

        /// <summary>
        /// CredentialModeEnum values are stored in an Int32 property. The default Inherit means no
        /// login of this object's own is used.
        /// </summary>
        private static readonly RoyalProperty<Int32> _SecureGatewayCredentialMode =
            new RoyalProperty<Int32>("SecureGatewayCredentialMode", false)
            {
                DefaultValue = CredentialModeEnum.Inherit,
                Category = "Secure Gateway",
                FriendlyName = "Secure Gateway Credential Mode",
                SortOrder = 50,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The credential mode to use when connecting through the secure gateway.
        /// </summary>
        public Int32 SecureGatewayCredentialMode
        {
            get { return GetPropertyValue(_SecureGatewayCredentialMode); }
            set { SetPropertyValue(_SecureGatewayCredentialMode, value); }
        }
        #endregion

        #region SecureGatewayUsername

        private static readonly RoyalProperty<String> _SecureGatewayUsername =
            new RoyalProperty<String>("SecureGatewayUsername", false)
            {
                DefaultValue = String.Empty,
                Category = "Secure Gateway",
                FriendlyName = "Secure Gateway Username",
                SortOrder = 60,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The username to use when connecting through the secure gateway.
        /// </summary>
        public String SecureGatewayUsername
        {
            get { return GetPropertyValue(_SecureGatewayUsername); }
            set { SetPropertyValue(_SecureGatewayUsername, value); }
        }
        #endregion

        #region SecureGatewayPassword

        private static readonly RoyalPasswordProperty _SecureGatewayPassword =
            new RoyalPasswordProperty(SecureGatewayPasswordKey)
            {
                DefaultValue = String.Empty,
                Category = "Secure Gateway",
                FriendlyName = "Secure Gateway Password",
                SortOrder = 70,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The password to use when connecting through the secure gateway.
        /// </summary>
        public String SecureGatewayPassword
        {
            get { return GetPropertyValue(_SecureGatewayPassword); }
            set { SetPropertyValue(_SecureGatewayPassword, value); }
        }
        #endregion

        #region SecureGatewayCredentialID

        /// <summary>
        /// IsIdReferenceField marks this value as the ID of another stored object rather than plain
        /// data. The name is also listed in RoyalIDPropertyNames.
        /// </summary>
        private static readonly RoyalProperty<Guid> _SecureGatewayCredentialID =
            new RoyalProperty<Guid>("SecureGatewayCredentialID", false)
            {
                DefaultValue = Guid.Empty,
                Category = "Secure Gateway",
                FriendlyName = "Secure Gateway Credential ID",
                SortOrder = 80,
                IsCommonField = false,
                IsIdReferenceField = true,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// The credential ID to use when looking up the credential before
        /// connecting through the secure gateway.
        /// </summary>
        public Guid SecureGatewayCredentialID
        {
            get { return GetPropertyValue(_SecureGatewayCredentialID); }
            set { SetPropertyValue(_SecureGatewayCredentialID, value); }
        }

        #endregion

        #region SecureGatewayCredentialName

        private static readonly RoyalProperty<String> _SecureGatewayCredentialName =
            new RoyalProperty<String>("SecureGatewayCredentialName", false)
            {
                DefaultValue = String.Empty,
                Category = "Secure Gateway",
                FriendlyName = "Secure Gateway Credential Name",
                SortOrder = 90,
                IsCommonField = false,
                IsIdReferenceField = false,
                IsHiddenProperty = false,
                SkipIsModifiedCheck = false,
            };

        /// <summary>
        /// Specifies the keyword used to look up credentials for connecting
        /// through the secure gateway.
        /// </summary>
        public String SecureGatewayCredentialName
        {
            get { return GetPropertyValue(_SecureGatewayCredentialName); }
            set { SetPropertyValue(_SecureGatewayCredentialName, value); }
        }
        #endregion

        #endregion

        #region Local and Returned Lists

        // Contains the propertyNames and Types for the properties
        private static readonly Dictionary<String, RoyalPropertyBase> LocalProperties =
            new Dictionary<String, RoyalPropertyBase>
                {
                    { "SecureGatewayCredentialMode", _SecureGatewayCredentialMode },
                    { "SecureGatewayUsername", _SecureGatewayUsername },
                    { SecureGatewayPasswordKey, _SecureGatewayPassword },
                    { "SecureGatewayCredentialID", _SecureGatewayCredentialID },
                    { "SecureGatewayCredentialName", _SecureGatewayCredentialName },
                };

        // Contains the propertyNames and Types for the properties on this object, including inherited properties.
        // The gateway types copy it through RoyalGatewayBase.AllProperties.
        protected static new Dictionary<String, RoyalPropertyBase> AllProperties = null;

        // Contains the propertyNames and Types for the Password properties on this object only
        private static readonly Dictionary<String, RoyalPasswordProperty> LocalPasswordProperties =
            new Dictionary<String, RoyalPasswordProperty>
                {
                    { SecureGatewayPasswordKey, _SecureGatewayPassword }
                };

        // Contains the propertyNames and Types for the Password properties on the Base Object and this object.
        protected static new Dictionary<String, RoyalPasswordProperty> PasswordProperties = null;

        #endregion

        #region Method overrides

        /// <summary>
        /// The combined tables are built once per process, on first construction, and then shared
        /// by all instances. The base class call comes first so that RoyalConfigElement.AllProperties
        /// and PasswordProperties are filled before they are copied here.
        /// </summary>
        protected override void InitializeProperties()
        {
            // set on the base class and keep it around there
            base.InitializeProperties();

            if (AllProperties == null)
            {
                var allProperties = new Dictionary<String, RoyalPropertyBase>(RoyalConfigElement.AllProperties);
                foreach (var property in LocalProperties.ToList())
                {
                    // Setting by key lets a local property replace an inherited one with the same
                    // name instead of throwing on a duplicate.
                    allProperties[property.Key] = property.Value;
                }
                AllProperties = allProperties;
            }

            // set allProperties and keep it around here.
            base.RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
            {
                var passwordProperties = new Dictionary<String, RoyalPasswordProperty>(RoyalConfigElement.PasswordProperties);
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
