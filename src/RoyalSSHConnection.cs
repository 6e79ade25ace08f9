using System.Linq;

namespace TaltaBex
{
    /// <summary>
    /// SSH entry. On top of the connection settings it keeps the host fingerprint and its own
    /// private key file and passphrase. The credential-specific key file and passphrase (from
    /// RoyalObject) take precedence; RoyalBase falls back to PrivateKeyPath and Passphrase only when
    /// those are empty.
    /// </summary>
    public class RoyalSSHConnection : RoyalConnection
    {
        #region Constants

        public const string ObjectTypeName = "RoyalSSHConnection";
        public const string ObjectTypeFullName = "SSH Connection";
        public const string ObjectTypeShortName = "SSH";

        #endregion

        #region Royal Properties

        /// <summary>
        /// The trusted host key. Ad hoc connections copy it to and from file transfer connections,
        /// which keep the same setting under the same name.
        /// </summary>
        private static readonly RoyalProperty<string> _Fingerprint = new RoyalProperty<string>("Fingerprint")
        {
            DefaultValue = string.Empty,
            Category = "Advanced",
            FriendlyName = "Fingerprint",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Used for credential mode 2 only when CredentialKeyFile is empty.
        /// </summary>
        private static readonly RoyalProperty<string> _PrivateKeyPath = new RoyalProperty<string>("PrivateKeyPath")
        {
            DefaultValue = string.Empty,
            Category = "Private Key",
            FriendlyName = "Private Key File",
            SortOrder = 10,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Stored as a password. Used for credential mode 2 only when CredentialPassphrase is
        /// empty.
        /// </summary>
        private static readonly RoyalPasswordProperty _Passphrase = new RoyalPasswordProperty("Passphrase")
        {
            DefaultValue = string.Empty,
            Category = "Private Key",
            FriendlyName = "Passphrase",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        #endregion

        #region Local and Returned Lists

        /// <summary>
        /// Each key must equal the name passed to its property's constructor.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties =
            new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>()
            {
                {"Fingerprint",_Fingerprint},
                {"PrivateKeyPath",_PrivateKeyPath},
                {"Passphrase",_Passphrase}
            };
        /// <summary>
        /// This hides the base field. It is built once on first construction and reused by every
        /// later instance.
        /// </summary>
        protected static System.Collections.Generic.Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Only the passphrase is a password. A password property missing here would still be
        /// registered in AllProperties but left out of RegisteredPasswordProperties.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            LocalPasswordProperties = new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>()
            {
                {"Passphrase",_Passphrase}
            };
        protected static System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
            PasswordProperties = null;

        #endregion

        #region Constructors

        public RoyalSSHConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Replaces the base registration with the merged maps, which include the three SSH
            // settings.
            InitializeProperties();
        }

        #endregion

        #region RoyalBase Overrides

        /***** VIRTUAL *****************************************************/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;

        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/RoyalSSHConnection";

        /// <summary>
        /// Sorts after TeamViewer (1250) and before web (1400), the same place the SSH default
        /// takes among the default settings.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 1300;

        #endregion

        #region Properties

        /***** PROPERTIES *****************************************************/
        public string Fingerprint
        {
            get { return GetPropertyValue<string>(_Fingerprint); }
            set { SetPropertyValue(_Fingerprint, value); }
        }

        public string PrivateKeyPath
        {
            get { return GetPropertyValue<string>(_PrivateKeyPath); }
            set { SetPropertyValue(_PrivateKeyPath, value); }
        }

        public string Passphrase
        {
            get { return GetPropertyValue(_Passphrase); }
            set { SetPropertyValue(_Passphrase, value); }
        }
        /*******************************************************************/

        #endregion

        #region Method overrides

        protected override void InitializeProperties()
        {
            base.InitializeProperties();
            // The merge runs only once per type. Edits to LocalProperties made after the first
            // instance exists never reach AllProperties.
            if (AllProperties == null)
            {
                var properties =
                    new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);

                foreach (var prop in LocalProperties.ToList())
                {
                    // Local entries override base entries that share a key.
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
