/*
 * Defines a credential element holding a user name, password, URL, auto-fill settings and private
 * key settings, each read and written through a static property descriptor. The constructor calls
 * InitializeProperties, which builds two class-wide dictionaries the first time it runs: the base
 * class's general and password property sets with this class's descriptors laid over them. It then
 * points the instance's registered sets at those shared dictionaries. The ListInfo overrides turn
 * the stored values into human-readable strings and flags for list display. GetAssignedObjectList
 * scans the store for the objects that use this credential.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
    public class RoyalCredential : RoyalConfigElement
    {
        /// <summary>
        /// Type names returned by the ObjectType overrides below; the full and short names are the
        /// same text.
        /// </summary>
        public const String ObjectTypeName      = "RoyalCredential";
        public const String ObjectTypeFullName  = "Credential";
        public const String ObjectTypeShortName = "Credential";

        // Key of the password value in the key/value store
        private const String PasswordKey        = "Password";

        /// <summary>
        /// InitializeProperties runs after the base constructor, so the registered property sets
        /// this instance ends with are the merged dictionaries that include the credential fields.
        /// </summary>
        public RoyalCredential(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        public override String ObjectType      { get { return RoyalCredential.ObjectTypeName; } }
        public override String ObjectTypeFull  { get { return RoyalCredential.ObjectTypeFullName; } }
        public override String ObjectTypeShort { get { return RoyalCredential.ObjectTypeShortName; } }
        /// <summary>
        /// Extends the base hierarchy path by one segment, so a base path "A" becomes
        /// "A/RoyalCredential".
        /// </summary>
        public override String ObjectTypeHirachy { get { return base.ObjectTypeHirachy + "/RoyalCredential"; } }

        protected override String ListInfoURIString { get { return URL; } }
        /// <summary>
        /// Reads the "Password" entry of the key/value store, not the Password property; a missing
        /// key or a zero-length value both give the false string.
        /// </summary>
        protected override String ListInfoPassword { get { return KeyValueStoreContainsKey(PasswordKey) ? (KeyValueStoreGet(PasswordKey).Length > 0).ToHumanReadableString() : false.ToHumanReadableString(); } }
        protected override String ListInfoUserName { get { return UserName; } }
        protected override String ListInfoHasPrivateKeyFile
        {
            // The flag depends only on the field that matches the current mode, so a File-mode
            // credential with stored content but a blank path still shows false.
            get
            {
                // Only show a '+' in List if the File or Content of the selected mode is not empty
                if (PrivateKeyMode == (int)EnRoyalCredentialPrivateKeyMode.File &&
                    !String.IsNullOrWhiteSpace(PrivateKeyPath))
                    return true.ToHumanReadableString();

                // Content mode needs a non-null array with at least one byte; the default empty
                // array gives false. Any mode value other than File or Content falls through to
                // false.
                if (PrivateKeyMode == (int)EnRoyalCredentialPrivateKeyMode.Content &&
                    (PrivateKeyContent != null) && (PrivateKeyContent.Length != 0))
                    return true.ToHumanReadableString();

                return false.ToHumanReadableString();
            }
        }
        /// <summary>
        /// Counts only the mappings left after GetAutoFillMappingsWithoutEmptyMappings filters
        /// them, so an array holding nothing but empty mappings shows false.
        /// </summary>
        protected override String ListInfoHasAutoFill { get { return RoyalWebConnection.GetAutoFillMappingsWithoutEmptyMappings(AutoFillMapping).Length > 0 ? (true.ToHumanReadableString()) : false.ToHumanReadableString(); } }

        /// <summary> Helper to show assigned objects for a specific credential. </summary>
        /// <remarks>
        /// This iterates over the whole database. We can do this since there is no plugin for a credential
        /// and there is no reversed link from the credential to the object
        /// </remarks>
        public IEnumerable<RoyalBase> GetAssignedObjectList()
        {
            // Only the Where filter is deferred: the predicate runs when the caller enumerates,
            // and each new enumeration runs the whole scan again. Documents and ad-hoc objects are
            // excluded before IsCredentialAssigned is asked.
            return Store.GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.Any, null).
                            Where(o => !(o is DallaRex) &&         // Don't show any assigned documents
                                       !o.IsAdHoc &&                    // Ad-hoc objects have no connection to the database
                                       o.IsCredentialAssigned(this));    // Whether object is assigned to this credential
        }



        #region RoyalBase inherited methods
        /// <summary> See RoyalBase for a description of this API. </summary>
        public override int RoyalObjectTypeSortOrder { get { return 15000; } }

        /// <summary> A credential can be shared, but not defaultable settings or plugin overrides </summary>
        public override Boolean CanBeAssignedToAnotherObject { get { return !IsDefaultSetting && !IsAdHoc && !IsPluginOverride && !IsTrash && GetParent() != null; } }
        #endregion



        #region Public Properties
        /// <summary>
        /// Each public property below goes through its static descriptor, so the descriptor's name,
        /// category and default govern the value the accessor reads and writes.
        /// </summary>
        public String UserName
        {
            get { return GetPropertyValue<String>(_UserName); }
            set { SetPropertyValue(_UserName, value); }
        }
        /// <summary>
        /// This property uses a RoyalPasswordProperty descriptor that is also listed in
        /// LocalPasswordProperties, unlike the plain string fields.
        /// </summary>
        public String Password
        {
            get { return GetPropertyValue<String>(_Password); }
            set { SetPropertyValue(_Password, value); }
        }
        public String URL
        {
            get { return GetPropertyValue<String>(_URL); }
            set { SetPropertyValue(_URL, value); }
        }
        public String[] AutoFillMapping
        {
            get { return GetPropertyValue<String[]>(_AutoFillMapping); }
            set { SetPropertyValue(_AutoFillMapping, value); }
        }
        public Int32 AutoFillDelay
        {
            get { return GetPropertyValue<Int32>(_AutoFillDelay); }
            set { SetPropertyValue(_AutoFillDelay, value); }
        }
        public Boolean RetryAutoFillUntilSuccess
        {
            get { return GetPropertyValue<Boolean>(_RetryAutoFillUntilSuccess); }
            set { SetPropertyValue(_RetryAutoFillUntilSuccess, value); }
        }
        /// <summary>
        /// Stored as Int32 and compared against EnRoyalCredentialPrivateKeyMode values cast to int;
        /// the descriptor's default is File.
        /// </summary>
        public Int32 PrivateKeyMode
        {
            get { return GetPropertyValue<Int32>(_PrivateKeyMode); }
            set { SetPropertyValue(_PrivateKeyMode, value); }
        }
        public String PrivateKeyPath
        {
            get { return GetPropertyValue<String>(_PrivateKeyPath); }
            set { SetPropertyValue(_PrivateKeyPath, value); }
        }
        /// <summary>
        /// Raw key bytes, used for display only when PrivateKeyMode is Content.
        /// </summary>
        public Byte[] PrivateKeyContent
        {
            get { return GetPropertyValue<Byte[]>(_PrivateKeyContent); }
            set { SetPropertyValue(_PrivateKeyContent, value); }
        }
        public String Passphrase
        {
            get { return GetPropertyValue<String>(_Passphrase); }
            set { SetPropertyValue(_Passphrase, value); }
        }

        #endregion Public Properties



        #region RoyalPropertyCollection

        /// <summary> Registers the inherited properties together with the properties declared here </summary>
        protected override void InitializeProperties()
        {
            // The base call comes first so that the assignments below replace whatever
            // RegisteredProperties and RegisteredPasswordProperties the base set.
            base.InitializeProperties();

            // The static cache is built by the first instance only; later instances reuse the same
            // dictionary object.
            if (AllProperties == null)
            {
                // Copies the base class's static dictionary; this class hides that name with its
                // own field. Local entries are written through the indexer rather than Add, so a
                // name that already exists, such as a base "UserName", is replaced and does not
                // throw.
                Dictionary<String, RoyalPropertyBase> properties = new Dictionary<String, RoyalPropertyBase>(RoyalConfigElement.AllProperties);
                foreach (KeyValuePair<String, RoyalPropertyBase> property in LocalProperties.ToList())
                    properties[property.Key] = property.Value;
                AllProperties = properties;
            }
            // Assigned on every construction, so each instance shares the one merged dictionary.
            RegisteredProperties = AllProperties;

            // Same merge for password properties: the result holds the base password properties
            // plus Password and Passphrase, with local entries taking precedence.
            if (PasswordProperties == null)
            {
                Dictionary<String, RoyalPasswordProperty> passwordProperties = new Dictionary<String, RoyalPasswordProperty>(RoyalConfigElement.PasswordProperties);
                foreach (KeyValuePair<String, RoyalPasswordProperty> property in LocalPasswordProperties.ToList())
                    passwordProperties[property.Key] = property.Value;
                PasswordProperties = passwordProperties;
            }
            // Every instance points at the same shared password dictionary, just as with
            // RegisteredProperties above.
            RegisteredPasswordProperties = PasswordProperties;
        }

        /// <summary>
        /// The descriptors below carry the metadata for each public property; the string used in
        /// LocalProperties and LocalPasswordProperties is each descriptor's Name.
        /// </summary>
        private static readonly RoyalProperty<String> _UserName = new RoyalProperty<String>("UserName", false)
        {
            DefaultValue = String.Empty,
            Category = "General",
            FriendlyName = "Username",
            SortOrder = 100,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        private static readonly RoyalPasswordProperty _Password = new RoyalPasswordProperty("Password")
        {
            DefaultValue = String.Empty,
            Category = "General",
            FriendlyName = "Password",
            SortOrder = 110,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        private static readonly RoyalProperty<String> _URL = new RoyalProperty<String>("URL", false)
        {
            DefaultValue = String.Empty,
            Category = "Password Manager",
            FriendlyName = "URL",
            SortOrder = 10,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        /// <summary>
        /// The only descriptor here with IsHiddenProperty set; its default is an empty array, so
        /// ListInfoHasAutoFill shows false for a new credential.
        /// </summary>
        private static readonly RoyalProperty<String[]> _AutoFillMapping = new RoyalProperty<String[]>("AutoFillMapping", false)
        {
            DefaultValue = new String[0],
            Category = "Password Manager",
            FriendlyName = "Auto Fill Mapping",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };
        /// <summary>
        /// The default of 200 is the value AutoFillDelay returns until a value is set.
        /// </summary>
        private static readonly RoyalProperty<Int32> _AutoFillDelay = new RoyalProperty<Int32>("AutoFillDelay", false)
        {
            DefaultValue = 200,
            Category = "Password Manager",
            FriendlyName = "Auto Fill Delay",
            SortOrder = 22,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        private static readonly RoyalProperty<Boolean> _RetryAutoFillUntilSuccess = new RoyalProperty<Boolean>("RetryAutoFillUntilSuccess", false)
        {
            DefaultValue = false,
            Category = "Password Manager",
            FriendlyName = "Retry Auto Fill until success",
            SortOrder = 25,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        /// <summary>
        /// Defaults to File mode, so a new credential shows the private key flag as soon as
        /// PrivateKeyPath holds non-whitespace text.
        /// </summary>
        private static readonly RoyalProperty<Int32> _PrivateKeyMode = new RoyalProperty<Int32>("PrivateKeyMode", false)
        {
            DefaultValue = (Int32)EnRoyalCredentialPrivateKeyMode.File,
            Category = "Private Key",
            FriendlyName = "Private Key Mode",
            SortOrder = 5,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        private static readonly RoyalProperty<String> _PrivateKeyPath = new RoyalProperty<String>("PrivateKeyPath", false)
        {
            DefaultValue = String.Empty,
            Category = "Private Key",
            FriendlyName = "Key File",
            SortOrder = 10,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        /// <summary>
        /// Defaults to an empty array rather than null, which fails the Length check in
        /// ListInfoHasPrivateKeyFile.
        /// </summary>
        private static readonly RoyalProperty<Byte[]> _PrivateKeyContent = new RoyalProperty<Byte[]>("PrivateKeyContent", false)
        {
            DefaultValue = new byte[0],
            Category = "Private Key",
            FriendlyName = "Private Key Content",
            SortOrder = 15,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        /// <summary>
        /// Passphrase shares the password descriptor type with Password and is the second entry in
        /// LocalPasswordProperties.
        /// </summary>
        private static readonly RoyalPasswordProperty _Passphrase = new RoyalPasswordProperty("Passphrase")
        {
            DefaultValue = String.Empty,
            Category = "Private Key",
            FriendlyName = "Passphrase",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary> This is a dictionary for all property objects declared in this class </summary>
        /// <remarks> Inherited properties with the same name are replaced by these ones </remarks>
        private static readonly Dictionary<String, RoyalPropertyBase> LocalProperties = new Dictionary<String, RoyalPropertyBase>
        {
            { _UserName.Name, _UserName },
            { _Password.Name, _Password },
            { _URL.Name, _URL },
            { _AutoFillMapping.Name, _AutoFillMapping },
            { _AutoFillDelay.Name, _AutoFillDelay },
            { _RetryAutoFillUntilSuccess.Name, _RetryAutoFillUntilSuccess },
            { _PrivateKeyMode.Name, _PrivateKeyMode },
            { _PrivateKeyPath.Name, _PrivateKeyPath },
            { _PrivateKeyContent.Name, _PrivateKeyContent },
            { _Passphrase.Name, _Passphrase },
        };

        /// <summary>
        /// Hides the base static so this class keeps its own merged cache; it stays null until the
        /// first InitializeProperties call fills it.
        /// </summary>
        protected static new Dictionary<String, RoyalPropertyBase> AllProperties = null;

        /// <summary> This dictionary lists all RoyalProperties which contain a Password </summary>
        /// <remarks> Inherited properties with the same name are replaced by these ones </remarks>
        private static readonly Dictionary<String, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<String, RoyalPasswordProperty>
        {
            { _Password.Name, _Password },
            { _Passphrase.Name, _Passphrase }
        };

        /// <summary>
        /// Hidden static in the same way as AllProperties; null until the first instance merges the
        /// base and local password properties.
        /// </summary>
        protected static new Dictionary<String, RoyalPasswordProperty> PasswordProperties = null;
        #endregion

    }
}
