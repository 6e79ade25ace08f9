/*
 * Defines a file-transfer connection type that declares its own typed settings on top of a generic
 * connection and merges them into the property registry the base class works with. Each setting is
 * a static descriptor with a default, a category, a display name and a sort order, and its
 * accessor reads or writes the value through the base's GetPropertyValue and SetPropertyValue.
 * Construction runs InitializeProperties, which builds, once per process, a merged table of base
 * and local descriptors (and a second table for password descriptors) and points each instance's
 * registry at it. The list-info overrides turn stored values into display strings, such as the
 * protocol label and whether a private key is present either on the connection or on a referenced
 * credential.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Extends RoyalConnection with the file-transfer settings below; all per-instance values live
    /// behind the base's property accessors rather than in fields of this class.
    /// </summary>
    public class RoyalFileTransferConnection : RoyalConnection
    {
        /// <summary>
        /// These three names feed the ObjectType overrides below, and ObjectTypeName is also the
        /// last segment of ObjectTypeHirachy, so renaming it changes both results.
        /// </summary>
        public const string ObjectTypeName = "RoyalFileTransferConnection";
        public const string ObjectTypeFullName = "File Transfer Connection";
        public const string ObjectTypeShortName = "File Transfer";

        /// <summary>
        /// The store is handed to the base first; InitializeProperties then swaps in this class's
        /// merged property tables, so any value read or written after construction resolves against
        /// the file-transfer descriptors.
        /// </summary>
        public RoyalFileTransferConnection(RoyalStore royalStore) : base(royalStore)
        {
            InitializeProperties();
        }

        public override string ObjectType { get { return ObjectTypeName; } }
        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }
        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }
        /// <summary>
        /// Appends this type's name to the base path, so if the base returns "A" the result is
        /// "A/RoyalFileTransferConnection".
        /// </summary>
        public override string ObjectTypeHirachy { get { return base.ObjectTypeHirachy + "/" + RoyalFileTransferConnection.ObjectTypeName; } }
        /// <summary>
        /// Port is an int, so the port column always gets a number, e.g. "21" for a new connection
        /// with the default port.
        /// </summary>
        protected override string ListInfoPortString { get { return Port.ToString(); } }
        /// <summary>
        /// Shows the PhysicalAddress setting as stored, which is an empty string on a new
        /// connection.
        /// </summary>
        protected override string ListInfoPhysicalAddressString { get { return PhysicalAddress; } }

        /// <summary>
        /// Answers whether a private key is available, first from the connection's own key settings
        /// and then from a credential it references; the answer is a bool turned into text by
        /// ToHumanReadableString.
        /// </summary>
        protected override string ListInfoHasPrivateKeyFile
        {
            get
            {
                // Mode 0 counts only a non-blank key file name and mode 1 only non-null, non-empty
                // key content; with mode 0 and a file name of "   ", or any other mode, the check
                // falls through to the credential lookup.
                if (
                        ((CredentialKeyMode == 0) && (!string.IsNullOrWhiteSpace(CredentialKeyFile))) ||
                        ((CredentialKeyMode == 1) && (CredentialKeyContent != null) && (CredentialKeyContent.Length > 0))
                   )
                {
                    return true.ToHumanReadableString();
                }

                // Stays null unless one of the two credential modes below finds a matching object,
                // which leads straight to the false result.
                RoyalCredential credential = null;

                // Only the by-ID and by-name credential modes are looked up; every other
                // CredentialMode skips the lookup and yields false unless the connection's own key
                // matched above.
                if (CredentialMode == CredentialModes.CredentialIdByID)
                {
                    // Objects in the trashcan are excluded, and the as-cast gives null when the
                    // found object is not a RoyalCredential, so a deleted or wrong-typed reference
                    // reports no key.
                    credential = Store.GetObjectByID(CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                }
                else if (CredentialMode == CredentialModes.UseFromStore)
                {
                    // The by-name path resolves through the store by CredentialName with the same
                    // trashcan exclusion, so which credential is used depends on how
                    // GetObjectByName picks among objects sharing a name.
                    credential = Store.GetObjectByName(CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                }

                if (credential != null)
                {
                    // Applies the same rule to the credential as to the connection: mode 0 needs a
                    // non-blank PrivateKeyPath, mode 1 needs non-empty PrivateKeyContent.
                    if (
                            ((credential.PrivateKeyMode == 0) && (!string.IsNullOrWhiteSpace(credential.PrivateKeyPath))) ||
                            ((credential.PrivateKeyMode == 1) && (credential.PrivateKeyContent != null) && (credential.PrivateKeyContent.Length > 0))
                       )
                    {
                        return true.ToHumanReadableString();
                    }
                }

                // Reached when neither the connection nor a resolved credential holds a usable
                // key.
                return false.ToHumanReadableString();
            }
        }

        /// <summary>
        /// Converts the stored Protocol number into a label for list display.
        /// </summary>
        protected override string ListInfoConnectionType
        {
            get
            {
                // Protocol is kept as an int, so the enum members are cast for each case; any
                // stored number that matches none of them falls through to the default.
                switch (Protocol)
                {
                    case   (int)RoyalFileTransferProtocols.FTP:           return "FTP";
                    case   (int)RoyalFileTransferProtocols.FTPS:          return "FTP with implicit SSL";
                    case   (int)RoyalFileTransferProtocols.Explicit_FTPS: return "FTP with explicit TLS/SSL";
                    case   (int)RoyalFileTransferProtocols.SFTP:          return "SFTP";
                    case   (int)RoyalFileTransferProtocols.SCP:           return "SCP";
                    // An unrecognised protocol number produces an empty column instead of
                    // throwing.
                    default: return string.Empty;
                }
            }
        }


        /// <summary>
        /// Each static descriptor is shared by every instance and carries the storage key, default,
        /// category and sort order; the key string must match the entry added to LocalProperties,
        /// which is how the descriptor enters the merged registry.
        /// </summary>
        private static readonly RoyalProperty<bool> _IgnoreCertificateAndFingerprint = new RoyalProperty<bool>("IgnoreCertificateAndFingerprint")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Ignore Certificate and Fingerprint",
            SortOrder = 10,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Reads go through GetPropertyValue with the shared descriptor and writes through
        /// SetPropertyValue, which keeps the value per instance; the same two-line pattern repeats
        /// for every setting below.
        /// </summary>
        public bool IgnoreCertificateAndFingerprint
        {
            get { return GetPropertyValue<bool>(_IgnoreCertificateAndFingerprint); }
            set { SetPropertyValue(_IgnoreCertificateAndFingerprint, value); }
        }

        /// <summary>
        /// Empty by default; it sits next to the ignore flag above in the Advanced category, sorted
        /// at 20 right after it at 10.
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
        public string Fingerprint
        {
            get { return GetPropertyValue<string>(_Fingerprint); }
            set { SetPropertyValue(_Fingerprint, value); }
        }

        /// <summary>
        /// The only boolean descriptor in this class that defaults to true; every other flag starts
        /// as false.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseLargeBuffers = new RoyalProperty<bool>("UseLargeBuffers")
        {
            DefaultValue = true,
            Category = "Advanced",
            FriendlyName = "Use large Buffers",
            SortOrder = 30,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool UseLargeBuffers
        {
            get { return GetPropertyValue<bool>(_UseLargeBuffers); }
            set { SetPropertyValue(_UseLargeBuffers, value); }
        }

        /// <summary>
        /// The three restore-time flags share the Advanced category with consecutive sort orders
        /// 40, 50 and 60, so they are listed together and in that order.
        /// </summary>
        private static readonly RoyalProperty<bool> _RestoreCreationTime = new RoyalProperty<bool>("RestoreCreationTime")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Restore Creation Time",
            SortOrder = 40,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool RestoreCreationTime
        {
            get { return GetPropertyValue<bool>(_RestoreCreationTime); }
            set { SetPropertyValue(_RestoreCreationTime, value); }
        }

        private static readonly RoyalProperty<bool> _RestoreLastAccessTime = new RoyalProperty<bool>("RestoreLastAccessTime")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Restore Last Access Time",
            SortOrder = 50,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool RestoreLastAccessTime
        {
            get { return GetPropertyValue<bool>(_RestoreLastAccessTime); }
            set { SetPropertyValue(_RestoreLastAccessTime, value); }
        }

        private static readonly RoyalProperty<bool> _RestoreLastWriteTime = new RoyalProperty<bool>("RestoreLastWriteTime")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Restore Last Write Time",
            SortOrder = 60,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool RestoreLastWriteTime
        {
            get { return GetPropertyValue<bool>(_RestoreLastWriteTime); }
            set { SetPropertyValue(_RestoreLastWriteTime, value); }
        }

        private static readonly RoyalProperty<bool> _ShowHiddenFiles = new RoyalProperty<bool>("ShowHiddenFiles")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Show Hidden Files",
            SortOrder = 70,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool ShowHiddenFiles
        {
            get { return GetPropertyValue<bool>(_ShowHiddenFiles); }
            set { SetPropertyValue(_ShowHiddenFiles, value); }
        }

        /// <summary>
        /// The SSH algorithm flags use sort orders 200 to 230, which places them after the other
        /// Advanced settings whose orders run from 10 to 70.
        /// </summary>
        private static readonly RoyalProperty<bool> _AllowInsecureSshEncryptionAlgorithms = new RoyalProperty<bool>("AllowInsecureSshEncryptionAlgorithms")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH Encryption Algorithms",
            SortOrder = 200,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool AllowInsecureSshEncryptionAlgorithms
        {
            get { return GetPropertyValue<bool>(_AllowInsecureSshEncryptionAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshEncryptionAlgorithms, value); }
        }

        private static readonly RoyalProperty<bool> _AllowInsecureSshHostKeyAlgorithms = new RoyalProperty<bool>("AllowInsecureSshHostKeyAlgorithms")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH Host Key Algorithms",
            SortOrder = 210,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool AllowInsecureSshHostKeyAlgorithms
        {
            get { return GetPropertyValue<bool>(_AllowInsecureSshHostKeyAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshHostKeyAlgorithms, value); }
        }

        private static readonly RoyalProperty<bool> _AllowInsecureSshKeyExchangeAlgorithms = new RoyalProperty<bool>("AllowInsecureSshKeyExchangeAlgorithms")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH Key Exchange Algorithms",
            SortOrder = 220,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool AllowInsecureSshKeyExchangeAlgorithms
        {
            get { return GetPropertyValue<bool>(_AllowInsecureSshKeyExchangeAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshKeyExchangeAlgorithms, value); }
        }

        private static readonly RoyalProperty<bool> _AllowInsecureSshMacAlgorithms = new RoyalProperty<bool>("AllowInsecureSshMacAlgorithms")
        {
            DefaultValue = false,
            Category = "Advanced",
            FriendlyName = "Allow Insecure SSH MAC Algorithms",
            SortOrder = 230,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool AllowInsecureSshMacAlgorithms
        {
            get { return GetPropertyValue<bool>(_AllowInsecureSshMacAlgorithms); }
            set { SetPropertyValue(_AllowInsecureSshMacAlgorithms, value); }
        }

        /// <summary>
        /// The only setting in the Display Options category, so its sort order of 10 ranks it only
        /// within that category.
        /// </summary>
        private static readonly RoyalProperty<bool> _SwapPanels = new RoyalProperty<bool>("SwapPanels")
        {
            DefaultValue = false,
            Category = "Display Options",
            FriendlyName = "Swap Panels",
            SortOrder = 10,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool SwapPanels
        {
            get { return GetPropertyValue<bool>(_SwapPanels); }
            set { SetPropertyValue(_SwapPanels, value); }
        }

        /// <summary>
        /// The only descriptor here marked IsCommonField; its default of 21 is the standard FTP
        /// port, matching the FTP default of Protocol below.
        /// </summary>
        private static readonly RoyalProperty<int> _Port = new RoyalProperty<int>("Port")
        {
            DefaultValue = 21,
            Category = "General",
            FriendlyName = "Port",
            SortOrder = 60,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public int Port
        {
            get { return GetPropertyValue<int>(_Port); }
            set { SetPropertyValue(_Port, value); }
        }

        /// <summary>
        /// Stored as an int rather than the enum so it round-trips as a plain number; the default
        /// is the FTP member cast to int, and ListInfoConnectionType maps the number back to a
        /// label.
        /// </summary>
        private static readonly RoyalProperty<int> _Protocol = new RoyalProperty<int>("Protocol")
        {
            DefaultValue = (int)RoyalFileTransferProtocols.FTP,
            Category = "General",
            FriendlyName = "Protocol",
            SortOrder = 70,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public int Protocol
        {
            get { return GetPropertyValue<int>(_Protocol); }
            set { SetPropertyValue(_Protocol, value); }
        }

        /// <summary>
        /// Defaults to false, so a new FTP connection has passive mode switched off until it is
        /// set.
        /// </summary>
        private static readonly RoyalProperty<bool> _FTPPassiveMode = new RoyalProperty<bool>("FTPPassiveMode")
        {
            DefaultValue = false,
            Category = "General",
            FriendlyName = "FTP Passive Mode",
            SortOrder = 80,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public bool FTPPassiveMode
        {
            get { return GetPropertyValue<bool>(_FTPPassiveMode); }
            set { SetPropertyValue(_FTPPassiveMode, value); }
        }

        /// <summary>
        /// Empty by default; this is the value shown by ListInfoPhysicalAddressString.
        /// </summary>
        private static readonly RoyalProperty<string> _PhysicalAddress = new RoyalProperty<string>("PhysicalAddress")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Physical Address",
            SortOrder = 90,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string PhysicalAddress
        {
            get { return GetPropertyValue<string>(_PhysicalAddress); }
            set { SetPropertyValue(_PhysicalAddress, value); }
        }

        /// <summary>
        /// Stored as a number with a default of 3; this class defines no names for its values and
        /// only passes the number through.
        /// </summary>
        private static readonly RoyalProperty<int> _InitialLocalPathMode = new RoyalProperty<int>("InitialLocalPathMode")
        {
            DefaultValue = 3,
            Category = "General",
            FriendlyName = "Initial Local Path Mode",
            SortOrder = 100,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public int InitialLocalPathMode
        {
            get { return GetPropertyValue<int>(_InitialLocalPathMode); }
            set { SetPropertyValue(_InitialLocalPathMode, value); }
        }

        /// <summary>
        /// The macOS and Windows initial local paths are two separate settings, sorted 110 and 120
        /// right after the mode at 100, and both start empty.
        /// </summary>
        private static readonly RoyalProperty<string> _InitialLocalPathMac = new RoyalProperty<string>("InitialLocalPathMac")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Initial Local Path macOS",
            SortOrder = 110,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string InitialLocalPathMac
        {
            get { return GetPropertyValue<string>(_InitialLocalPathMac); }
            set { SetPropertyValue(_InitialLocalPathMac, value); }
        }

        private static readonly RoyalProperty<string> _InitialLocalPathWin = new RoyalProperty<string>("InitialLocalPathWin")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Initial Local Path Windows",
            SortOrder = 120,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string InitialLocalPathWin
        {
            get { return GetPropertyValue<string>(_InitialLocalPathWin); }
            set { SetPropertyValue(_InitialLocalPathWin, value); }
        }

        /// <summary>
        /// Unlike the local path mode, the remote path mode defaults to 0, and InitialRemotePath
        /// beside it starts empty.
        /// </summary>
        private static readonly RoyalProperty<int> _InitialRemotePathMode = new RoyalProperty<int>("InitialRemotePathMode")
        {
            DefaultValue = 0,
            Category = "General",
            FriendlyName = "Initial Remote Path Mode",
            SortOrder = 130,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public int InitialRemotePathMode
        {
            get { return GetPropertyValue<int>(_InitialRemotePathMode); }
            set { SetPropertyValue(_InitialRemotePathMode, value); }
        }

        private static readonly RoyalProperty<string> _InitialRemotePath = new RoyalProperty<string>("InitialRemotePath")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Initial Remote Path",
            SortOrder = 140,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string InitialRemotePath
        {
            get { return GetPropertyValue<string>(_InitialRemotePath); }
            set { SetPropertyValue(_InitialRemotePath, value); }
        }

        /// <summary>
        /// Kept in its own Private Key category with the passphrase; ListInfoHasPrivateKeyFile
        /// above checks CredentialKeyFile and CredentialKeyContent rather than this setting.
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
        public string PrivateKeyPath
        {
            get { return GetPropertyValue<string>(_PrivateKeyPath); }
            set { SetPropertyValue(_PrivateKeyPath, value); }
        }

        /// <summary>
        /// Declared as RoyalPasswordProperty rather than RoyalProperty&lt;string&gt;, and therefore
        /// listed in LocalPasswordProperties as well as LocalProperties.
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
        /// <summary>
        /// Password descriptors use the non-generic GetPropertyValue and SetPropertyValue
        /// overloads, while the property still exposes a plain string.
        /// </summary>
        public string Passphrase
        {
            get { return GetPropertyValue(_Passphrase); }
            set { SetPropertyValue(_Passphrase,value); }
        }

        /// <summary>
        /// The proxy settings form one category sorted 10 to 80; the mode, port and credential mode
        /// are stored as plain numbers, with ProxyMode and ProxyCredentialMode defaulting to 0.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyMode = new RoyalProperty<int>("ProxyMode")
        {
            DefaultValue = 0,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Mode",
            SortOrder = 10,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public int ProxyMode
        {
            get { return GetPropertyValue<int>(_ProxyMode); }
            set { SetPropertyValue(_ProxyMode, value); }
        }

        private static readonly RoyalProperty<string> _ProxyServer = new RoyalProperty<string>("ProxyServer")
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Server",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string ProxyServer
        {
            get { return GetPropertyValue<string>(_ProxyServer); }
            set { SetPropertyValue(_ProxyServer, value); }
        }

        /// <summary>
        /// Defaults to 8022 independently of the main Port, so changing the connection port leaves
        /// the proxy port as it is.
        /// </summary>
        private static readonly RoyalProperty<int> _ProxyPort = new RoyalProperty<int>("ProxyPort")
        {
            DefaultValue = 8022,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Port",
            SortOrder = 30,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public int ProxyPort
        {
            get { return GetPropertyValue<int>(_ProxyPort); }
            set { SetPropertyValue(_ProxyPort, value); }
        }

        private static readonly RoyalProperty<int> _ProxyCredentialMode = new RoyalProperty<int>("ProxyCredentialMode")
        {
            DefaultValue = 0,
            Category = "Proxy Settings",
            FriendlyName = "Credential Mode",
            SortOrder = 40,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public int ProxyCredentialMode
        {
            get { return GetPropertyValue<int>(_ProxyCredentialMode); }
            set { SetPropertyValue(_ProxyCredentialMode, value); }
        }

        private static readonly RoyalProperty<string> _ProxyUserName = new RoyalProperty<string>("ProxyUserName")
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Username",
            SortOrder = 50,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string ProxyUserName
        {
            get { return GetPropertyValue<string>(_ProxyUserName); }
            set { SetPropertyValue(_ProxyUserName, value); }
        }

        /// <summary>
        /// The second password descriptor in this class, and therefore the second entry in
        /// LocalPasswordProperties.
        /// </summary>
        private static readonly RoyalPasswordProperty _ProxyPassword = new RoyalPasswordProperty("ProxyPassword")
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Proxy Password",
            SortOrder = 60,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string ProxyPassword
        {
            get { return GetPropertyValue(_ProxyPassword); }
            set { SetPropertyValue(_ProxyPassword,value); }
        }

        private static readonly RoyalProperty<string> _ProxyCredentialName = new RoyalProperty<string>("ProxyCredentialName")
        {
            DefaultValue = string.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Credential Name",
            SortOrder = 70,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public string ProxyCredentialName
        {
            get { return GetPropertyValue<string>(_ProxyCredentialName); }
            set { SetPropertyValue(_ProxyCredentialName, value); }
        }

        /// <summary>
        /// The only descriptor here flagged as an ID reference field; it defaults to Guid.Empty,
        /// while ProxyCredentialName beside it holds the name form of the reference.
        /// </summary>
        private static readonly RoyalProperty<Guid> _ProxyCredentialID = new RoyalProperty<Guid>("ProxyCredentialID")
        {
            DefaultValue = Guid.Empty,
            Category = "Proxy Settings",
            FriendlyName = "Credential ID",
            SortOrder = 80,
            IsCommonField = false,
            IsIdReferenceField = true,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        public Guid ProxyCredentialID
        {
            get { return GetPropertyValue<Guid>(_ProxyCredentialID); }
            set { SetPropertyValue(_ProxyCredentialID, value); }
        }



        /// <summary>
        /// Maps each storage key to its descriptor; it is what InitializeProperties merges over the
        /// base registry, so a new setting needs an entry here or it stays out of
        /// RegisteredProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties =
            new Dictionary<string, RoyalPropertyBase>
            {
                { "IgnoreCertificateAndFingerprint", _IgnoreCertificateAndFingerprint },
                { "Fingerprint", _Fingerprint },
                { "UseLargeBuffers", _UseLargeBuffers },
                { "RestoreCreationTime", _RestoreCreationTime },
                { "RestoreLastAccessTime", _RestoreLastAccessTime },
                { "RestoreLastWriteTime", _RestoreLastWriteTime },
                { "ShowHiddenFiles", _ShowHiddenFiles },
                { "AllowInsecureSshEncryptionAlgorithms", _AllowInsecureSshEncryptionAlgorithms },
                { "AllowInsecureSshHostKeyAlgorithms", _AllowInsecureSshHostKeyAlgorithms },
                { "AllowInsecureSshKeyExchangeAlgorithms", _AllowInsecureSshKeyExchangeAlgorithms },
                { "AllowInsecureSshMacAlgorithms", _AllowInsecureSshMacAlgorithms },
                { "SwapPanels", _SwapPanels },
                { "Port", _Port },
                { "Protocol", _Protocol },
                { "FTPPassiveMode", _FTPPassiveMode },
                { "PhysicalAddress", _PhysicalAddress },
                { "InitialLocalPathMode", _InitialLocalPathMode },
                { "InitialLocalPathMac", _InitialLocalPathMac },
                { "InitialLocalPathWin", _InitialLocalPathWin },
                { "InitialRemotePathMode", _InitialRemotePathMode },
                { "InitialRemotePath", _InitialRemotePath },
                { "PrivateKeyPath", _PrivateKeyPath },
                { "Passphrase", _Passphrase },
                { "ProxyMode", _ProxyMode },
                { "ProxyServer", _ProxyServer },
                { "ProxyPort", _ProxyPort },
                { "ProxyCredentialMode", _ProxyCredentialMode },
                { "ProxyUserName", _ProxyUserName },
                { "ProxyPassword", _ProxyPassword },
                { "ProxyCredentialName", _ProxyCredentialName },
                { "ProxyCredentialID", _ProxyCredentialID }
            };
        /// <summary>
        /// This class's own cache of the merged table, separate from RoyalConnection.AllProperties
        /// which it is built from; it is null until the first instance is initialized and then
        /// shared by all later ones.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Repeats only the two password descriptors so they can be merged into the base password
        /// registry as well.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties =
            new Dictionary<string, RoyalPasswordProperty>
            {
                { "Passphrase", _Passphrase },
                { "ProxyPassword", _ProxyPassword }
            };
        /// <summary>
        /// Cache for the merged password table, filled on first initialization just like
        /// AllProperties.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /// <summary>
        /// Builds the merged tables lazily and then registers them on this instance, so every
        /// file-transfer connection sees base and local descriptors through one dictionary.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs first so that anything the base sets up comes before the assignments below,
            // which leave RegisteredProperties and RegisteredPasswordProperties pointing at the
            // merged tables.
            base.InitializeProperties();

            // The merge happens only while the cache is null; later instances reuse the same
            // dictionary object instead of rebuilding it.
            if (AllProperties == null)
            {
                // Copies the base table, so RoyalConnection.AllProperties must already be non-null
                // here, otherwise the Dictionary copy constructor throws ArgumentNullException.
                Dictionary<string, RoyalPropertyBase> result = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);

                foreach (KeyValuePair<string, RoyalPropertyBase> Pair in LocalProperties.ToList())
                {
                    // The indexer is used instead of Add, so a local key that already exists in
                    // the base table replaces the base descriptor instead of throwing on the
                    // duplicate.
                    result[Pair.Key] = Pair.Value;
                }

                // Published only after the merge finishes, so the cached table is always the
                // complete merged result.
                AllProperties = result;
            }

            // Assigned on every construction, cached or not, so each instance registers the merged
            // set.
            RegisteredProperties = AllProperties;

            // Same lazy pattern as above, for the password descriptors only.
            if (PasswordProperties == null)
            {
                // Starts from RoyalConnection.PasswordProperties, which must likewise be non-null,
                // and then overlays Passphrase and ProxyPassword by key.
                Dictionary<string, RoyalPasswordProperty> result = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);

                foreach (KeyValuePair<string, RoyalPasswordProperty> Pair in LocalPasswordProperties.ToList())
                {
                    result[Pair.Key] = Pair.Value;
                }

                PasswordProperties = result;
            }

            // Like RegisteredProperties above, this is set on every instance so the password
            // handling sees base and local password descriptors together.
            RegisteredPasswordProperties = PasswordProperties;
        }
    }
}
