/*
 * Defines the document object at the root of a workspace or the application store, a folder
 * subclass that owns document-wide security, trashcan and deletion-history state. Password values
 * across the whole object tree go through SecurityInterface, which picks a custom, current or
 * legacy interface from EncryptionMode and the document type; ChangeEncryptionMode and
 * ReEncryptPasswords walk every password property with GetAllPasswordProperties and rewrite each
 * value. The trashcan is found or created lazily and cached in _trashcan. Deleted object IDs are
 * kept in a lazily built set that is written back to the persisted DeletedObjectHistory string on
 * every change. InitializeProperties, run from the constructor, merges the folder's property
 * definitions with the document's own into static tables shared by all instances.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Xml;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Document root object; GetDocument returns the instance itself, so code that walks up to a
    /// document ends here.
    /// </summary>
    public class DallaRex : RoyalFolder
    {
        public const string ObjectTypeName = "DallaRex";
        public const string ObjectTypeFullName = "Document";
        public const string ObjectTypeShortName = "Document";

        /// <summary>
        /// Values stored in the DocumentType property; only the Application value is tested, by
        /// IsApplicationDocument.
        /// </summary>
        public const string DOCUMENT_TYPE_WORKSPACE = "Workspace";
        public const string DOCUMENT_TYPE_APPLICATION = "Application";

        public const string DEFAULT_DOCUMENT_NAME_WORKSPACE = "New Document";
        public const string DEFAULT_DOCUMENT_NAME_APPLICATION = "Application";

        /// <summary>
        /// Cache behind DeletedObjectIds; stays null until first use.
        /// </summary>
        private HashSet<Guid> _deletedObjectIds;

        /// <summary>
        /// Built once from DeletedObjectHistory on first access; after that this set is what the
        /// add and lookup methods read, and they write it back to DeletedObjectHistory through
        /// SyncDeletedObjectIds.
        /// </summary>
        private HashSet<Guid> DeletedObjectIds
        {
            get
            {
                if (_deletedObjectIds == null)
                {
                    _deletedObjectIds = CreateDeletedObjectIdsHashSet(DeletedObjectHistory);
                }
                return _deletedObjectIds;
            }
        }

        /// <summary>
        /// Set only by SetCustomSecurityInterface; SecurityInterface prefers it over the store's
        /// interfaces unless this is the application document.
        /// </summary>
        private IRoyalSecurityInterface _customSecurityInterface { get; set; }

        /// <summary>
        /// In-memory credentials, not entries in LocalProperties; each starts as an empty string,
        /// and PasswordAllowedForReuse starts true.
        /// </summary>
        public string Password { get; set; } = String.Empty;
        public string PasswordOld { get; set; } = String.Empty;
        public bool PasswordAllowedForReuse { get; set; } = true;
        public string LockdownPassword { get; set; } = string.Empty;

        #region Constructor

        public DallaRex(RoyalStore royalStore)
            : base(royalStore)
        {
            InitializeProperties();
        }

        #endregion Constructor

        #region ObjectType helper

        /// <summary>
        /// The type name, full name and short name come from the constants above, so the object
        /// type reads as "DallaRex" while the full and short names read as "Document".
        /// </summary>
        public override string ObjectType { get { return ObjectTypeName; } }
        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }
        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }

        /// <summary>
        /// Appends this type to the base chain, so a base value of A/B becomes A/B/DallaRex.
        /// </summary>
        public override string ObjectTypeHirachy { get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; } }

        #endregion ObjectType helper

        #region helper flags

        public bool IsInitialized { get; set; }
        public bool IsLoading { get; set; }

        #endregion helper flags

        #region specific document helpers

        /// <summary>
        /// True only when DocumentType equals the Application constant exactly; the default
        /// Workspace value gives false.
        /// </summary>
        public bool IsApplicationDocument { get { return DocumentType == DOCUMENT_TYPE_APPLICATION; } }
        /// <summary>
        /// Requires IsDynamic and a file name ending in .kdbx, compared without regard to case, so
        /// "Data.KDBX" also matches.
        /// </summary>
        public bool IsKeePassDocument { get { return IsDynamic && FileName != null && FileName.EndsWith(".kdbx", StringComparison.CurrentCultureIgnoreCase); } }
        /// <summary>
        /// This check and the next one require IsDynamic and a non-empty file name starting with
        /// the given prefix, ignoring case.
        /// </summary>
        public bool IsOnePasswordDocument { get { return IsDynamic && !String.IsNullOrEmpty(FileName) && FileName.StartsWith("onepassword", StringComparison.CurrentCultureIgnoreCase); } }
        public bool IsLastPassDocument { get { return IsDynamic && !String.IsNullOrEmpty(FileName) && FileName.StartsWith("lastpass", StringComparison.CurrentCultureIgnoreCase); } }
        /// <summary>
        /// Delegates to the static IsDocumentStoreFileName, which is true for any non-empty name
        /// starting with "server:" in any case, such as "SERVER:abc".
        /// </summary>
        public bool IsDocumentStoreDocument { get { return IsDocumentStoreFileName(FileName); } }
        /* end document type name helpers */

        public static bool IsDocumentStoreFileName(string fileName) { return !String.IsNullOrEmpty(fileName) && fileName.StartsWith("server:", StringComparison.CurrentCultureIgnoreCase); }


        #endregion specific document helpers

        public override bool CanAdvancedEdit
        {
            get
            {
                // disable advanced editor on application document 
                if (IsApplicationDocument)
                {
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// Unlike CanAdvancedEdit, this stays true even for the application document.
        /// </summary>
        public override bool CanEdit
        {
            get
            {
                return true;
            }
        }

    
        /// <summary>
        /// 1 = rtsz, structure encrypted
        /// 2 = rtsz, full encrypted
        /// </summary>
        public int EncryptionMode { get; internal set; }

        /// <summary>
        /// EncryptionMode values beyond the three file formats.
        /// </summary>
        public static class EncryptionModes
        {
            /// <summary>
            /// A signed document: its protected values are read only while the store signature
            /// holds.
            /// </summary>
            public const int Signed = 3;
        }

        /// <summary>
        /// Ends the upward search for the owning document: the document owns itself.
        /// </summary>
        public override DallaRex GetDocument()
        {
            return this;
        }

        /// <summary>
        /// The document's own ID comes first, followed by every object GetChildren(true, scope)
        /// returns; with the default scope, objects in the trashcan are left out.
        /// </summary>
        public Guid[] GetAllObjectIDs(ObjectScopes scope = ObjectScopes.ExcludeTrashcan)
        {
            List<Guid> allObjectIDs = new List<Guid>();
            allObjectIDs.Add(this.ID);

            foreach(RoyalBase royalObject in GetChildren(true, scope))
            {
                allObjectIDs.Add(royalObject.ID);
            }

            return allObjectIDs.ToArray();
        }

        /// <summary>
        /// FileName has the form server:[GUID]|[FolderName]|[DocumentName], and the endpoint is
        /// looked up by the GUID in the first segment.
        /// </summary>
        public RoyalManagementEndpoint GetManagementEndpointFromFileName()
        {
            if (!IsDocumentStoreDocument) return null;

            // get the endpoint belonging to the first Guid
            // pattern: [GUID]|[FolderName]|[DocumentName:optional]
            Guid ep_guid = Guid.Parse(FileName.Replace("server:", "").Split('|')[0]);
            // For "server:<guid>|Ops", Split gives "<guid>" first and Guid.Parse turns it into the
            // ID; a malformed segment makes Guid.Parse throw FormatException, and the as cast
            // yields null when the found object is not a RoyalManagementEndpoint.
            return Store.GetObjectByID(ep_guid, ObjectScopes.ExcludeTrashcan) as RoyalManagementEndpoint;
        }

        public override bool CanDelete
        {
            get
            {
                // cannot delete documents in workspace
                return false;
            }
        }

        public override bool CanDuplicate
        {
            get
            {
                // cannot duplicate documents in workspace
                return false;
            }
        }

        /// <summary>
        /// Plain auto-property with no RoyalProperty definition behind it.
        /// </summary>
        public DallaRexUserConfiguration UserConfiguration { get; set; }

        /// <summary>
        /// Every password hash and encrypted value in the document goes through the interface
        /// chosen here, so changing EncryptionMode changes which interface later reads and writes
        /// use.
        /// </summary>
        public IRoyalSecurityInterface SecurityInterface
        {
            get
            {
                // A loaded custom interface wins, except on the application document, which always
                // falls through to the store's interfaces.
                if (_customSecurityInterface != null && !IsApplicationDocument) return _customSecurityInterface;
                // Any non-zero mode, the signed value 3 included, uses the store's current
                // interface; mode 0 uses the legacy one.
                if (EncryptionMode != 0)
                {
                    return Store.SecurityInterface;
                }
                else
                {
                    return Store.SecurityInterfaceLegacy;
                }

            }
        }

        /// <summary>
        /// The check itself belongs to the chosen security interface, which receives the whole
        /// document.
        /// </summary>
        public bool VerifyPassword(string password)
        {
            return SecurityInterface.VerifyPassword(this, password);
        }

        public bool VerifyLockdownPassword(string password)
        {
            // Hashes the candidate with the stored hash as the second argument and succeeds only
            // on an exact string match; IsCurrentlyLockedDown applies the same comparison to
            // LockdownPassword.
            return SecurityInterface.GetPasswordHash(password, LockdownPasswordHash) == LockdownPasswordHash;
        }

        /// <summary>
        /// An empty Password gives an empty hash rather than a hash of the empty string; a
        /// non-empty one is hashed with an empty second argument.
        /// </summary>
        public string GeneratePasswordHash()
        {
            if (!String.IsNullOrEmpty(Password))
            {
                return SecurityInterface.GetPasswordHash(Password, String.Empty);
            }
            return String.Empty;
        }

        /// <summary>
        /// True when the document has no Password but the security interface still finds at least
        /// one encrypted value in it.
        /// </summary>
        public bool ContainsSensitiveDataButNoEncryptionPassword()
        {
            return String.IsNullOrEmpty(Password) && !String.IsNullOrEmpty(SecurityInterface.GetFirstEncryptedValue(this));
        }

        /// <summary>
        /// Get an enumerable variable with all RoyalBase elements containing at least one entry in RegisteredPasswordProperties.Values.
        /// This is almost identical to the RoyalBase.GetAllStoredPasswords, however acts on the document level.
        /// </summary>
        /// <returns>A list of tuples of which the first element is the owning object and second the password property.</returns>
        public IEnumerable<Tuple<RoyalBase, RoyalPasswordProperty>> GetAllPasswordProperties()
        {
            // Lazy iterator: the document's own registered password properties come first, then
            // those of every child, trashcan included. GetChildren is queried when enumeration
            // reaches the children, so each enumeration sees the tree as it is at that moment.
            foreach (RoyalPasswordProperty property in RegisteredPasswordProperties.Values)
            {
                yield return new Tuple<RoyalBase, RoyalPasswordProperty>(this, property);
            }

            foreach (RoyalBase child in GetChildren(true, ObjectScopes.IncludeTrashcan))
            {
                foreach (RoyalPasswordProperty property in child.RegisteredPasswordProperties.Values)
                {
                    yield return new Tuple<RoyalBase, RoyalPasswordProperty>(child, property);
                }
            }
        }

        /// <summary>
        /// Change encryption mode of document and re-encrypt all properties.
        /// </summary>
        /// <param name="newEncryptionMode">Value for new encryption mode.</param>
        public void ChangeEncryptionMode(int newEncryptionMode)
        {
            int oldEncryptionMode = this.EncryptionMode;
            if (newEncryptionMode == oldEncryptionMode) return;
            // Leaving mode 2 first requires the store signature to verify; otherwise
            // RoyalSecurityException is thrown before any value changes.
            if (oldEncryptionMode == 2 && !Store.VerifySignature()) throw new RoyalSecurityException();

            // Mode 2 is refused without a password, again before any value has been rewritten.
            if (newEncryptionMode == 2 && string.IsNullOrEmpty(Password)) throw new RoyalSecurityException("Password must not be empty when using EncryptionMode 2 (rtsz, full encrypted).");

            // need a enumerater over all password properties, that is always up to date
            foreach (Tuple<RoyalBase, RoyalPasswordProperty> ownerAndProperty in GetAllPasswordProperties())
            {
                // Values are decrypted and re-encrypted one at a time, so an exception partway
                // through leaves some values in the new mode and the rest in the old.
                RoyalBase element = ownerAndProperty.Item1;
                RoyalPasswordProperty property = ownerAndProperty.Item2;
                // do not change inherit values, this could result to have multiple different passwords
                if (!element.PropertyInheritsFromParent(property))
                {
                    // The mode is switched back for the read and forward for the write, because
                    // SecurityInterface picks its interface from EncryptionMode. Going from 0 to
                    // 1, for example, reads through the legacy interface and writes through
                    // Store.SecurityInterface.
                    this.EncryptionMode = oldEncryptionMode;
                    string value = element.GetPropertyValue<string>(property);
                    this.EncryptionMode = newEncryptionMode;
                    element.SetPropertyValue(property, value);
                }
            }

            // The mode is set explicitly here because with no owned password values the loop never
            // assigns it.
            this.EncryptionMode = newEncryptionMode;
            // The stored hash is rebuilt with the interface that belongs to the new mode.
            this.PasswordHash = GeneratePasswordHash();
        }

        /// <summary>
        /// Reads each owned password value and writes it back unchanged under the current mode and
        /// Password; inherited values are skipped, as in ChangeEncryptionMode.
        /// </summary>
        public void ReEncryptPasswords()
        {
            foreach (Tuple<RoyalBase, RoyalPasswordProperty> ownerAndProperty in GetAllPasswordProperties())
            {
                RoyalBase element = ownerAndProperty.Item1;
                RoyalPasswordProperty property = ownerAndProperty.Item2;
                // same than ChangeEncryptionMode 
                if (!element.PropertyInheritsFromParent(property))
                {
                    var value = element.GetPropertyValue<string>(property);
                    element.SetPropertyValue(property, value);
                }
            }
            // PasswordOld is updated only after every value has been rewritten, so it still holds
            // the previous password for the whole loop.
            this.PasswordOld = this.Password;
            this.PasswordHash = GeneratePasswordHash();
        }

        #region Trashcan

        /// <summary>
        /// Resolves the trashcan only once; later calls reuse _trashcan.
        /// </summary>
        public void InitTrashcan()
        {
            if (_trashcan == null)
            {
                _trashcan = GetTrashcan();
            }
        }

        /// <summary>
        /// Scans the document's children for RoyalTrash objects. The first one found is kept, any
        /// later one has its children moved into it and is then deleted, and a new one is created
        /// when none exists. With three trashcans, for example, the second and third are emptied
        /// into the first and removed.
        /// </summary>
        private RoyalTrash GetTrashcan()
        {
            RoyalTrash trashcan = null;

            foreach (RoyalBase obj in GetChildren(false, ObjectScopes.IncludeTrashcan))
            {
                if (obj is RoyalTrash)
                {
                    RoyalTrash additionalTrashcan = (RoyalTrash)obj;
                    if (trashcan != null)
                    {
                        // Found another trashcan - move all objects to first trashcan and delete additional trashcan
                        foreach (RoyalBase childOfAdditionalTrashcan in additionalTrashcan.GetChildren(false, ObjectScopes.IncludeTrashcan))
                        {
                            // Moves one child at a time, so the children of the extra trashcan end
                            // up in the kept one before that trashcan is deleted.
                            Store.MoveTo(new RoyalBase[] { childOfAdditionalTrashcan }, trashcan);
                        }
                        Store.DeleteRoyalObject(additionalTrashcan);
                    }
                    else
                    {
                        // First trashcan found.
                        trashcan = additionalTrashcan;
                    }
                }
            }

            // Creation goes through the store by type name, and the as cast yields null when the
            // result is not a RoyalTrash; that case throws instead of returning null.
            if (trashcan == null)
            {
                // No trashcan found, create new trashcan and add it to the document
                trashcan = _royalStore.CreateNewRoyalObjectByName("RoyalTrash") as RoyalTrash;
                if (trashcan == null)
                {
                    throw new Exception("Cannot create RoyalTrash object.");
                }
                // The new trashcan is named and then added as a child of the document.
                trashcan.Name = DEFAULT_FOLDER_NAME_TRASHCAN;
                Add(trashcan);
            }

            return trashcan;
        }


        /// <summary>
        /// Every read runs InitTrashcan first, so the getter never returns before the trashcan has
        /// been found or created.
        /// </summary>
        public RoyalTrash Trashcan
        {
            get
            {
                InitTrashcan();
                return _trashcan;
            }
        }

        #endregion Trashcan

        public void SetCustomSecurityInterface(Assembly loadedAssembly)
        {
            // Uses the first type in the assembly that implements IRoyalSecurityInterface and
            // creates an instance of it.
            var securityInterfacInstance = loadedAssembly.GetTypesThatImplement<IRoyalSecurityInterface>()[0].InstantiateType<IRoyalSecurityInterface>();
            // A null instance throws, leaving any earlier custom interface in place.
            if (securityInterfacInstance == null) throw new Exception("Cannot load security interface from assembly.");
            _customSecurityInterface = securityInterfacInstance;
        }

        /// <summary>
        /// The object count is counted with the trashcan included and set before the base writer
        /// runs, so the progress maximum covers every object written.
        /// </summary>
        public override void SaveRtsz(XmlWriter xmlWriter, RoyalEventArgs e)
        {
            // include trashcan to ProgressBar Maximum
            e.ObjectCount = GetChildren(true, ObjectScopes.IncludeTrashcan).Count;
            base.SaveRtsz(xmlWriter, e);
        }

        /// <summary>
        /// Entries are stored as "Key;Value" strings. The getter rebuilds a new dictionary from
        /// them on every read, so changes made to a returned dictionary are kept only when it is
        /// assigned back through the setter.
        /// </summary>
        public Dictionary<string, string> LockdownFeatures
        {
            get
            {
                Dictionary<string, string> result = new Dictionary<string, string>();
                // Null or empty entries are skipped.
                foreach (string keyValuePair in LockdownFeaturesInUse)
                {
                    if (!string.IsNullOrEmpty(keyValuePair))
                    {
                        var keyval = keyValuePair.Split(';');
                        // Takes the parts before and after the first ';', so "Export;1" becomes
                        // key "Export" and value "1". A repeated key makes Dictionary.Add throw
                        // ArgumentException.
                        result.Add(keyval[0], keyval[1]);
                    }
                }
                return result;
            }
            set
            {
                // The setter replaces the whole persisted array; each pair {"Export","1"} is
                // stored as "Export;1".
                List<string> keyValuePairStrings = new List<string>();

                foreach (KeyValuePair<string, string> keyValuePair in value)
                {
                    keyValuePairStrings.Add(string.Format("{0};{1}", keyValuePair.Key, keyValuePair.Value));
                }

                this.LockdownFeaturesInUse = keyValuePairStrings.ToArray();
            }
        }

        /// <summary>
        /// Lockdown counts as configured whenever a hash is stored; the default empty hash means it
        /// is not.
        /// </summary>
        public bool IsLockdownConfigured()
        {
            return this.LockdownPasswordHash.Length > 0;
        }

        /// <summary>
        /// Rebuilds the whole dictionary on each call and tests only whether the key is present,
        /// not its value.
        /// </summary>
        public bool IsFeatureLockdownConfigured(string feature)
        {
            return LockdownFeatures.ContainsKey(feature);
        }

        /// <summary>
        /// Locked down means a lockdown hash is stored and the current LockdownPassword does not
        /// reproduce it. When lockdown is not configured, the hash is never computed.
        /// </summary>
        public bool IsCurrentlyLockedDown()
        {
            return
                IsLockdownConfigured() &&
                SecurityInterface.GetPasswordHash(this.LockdownPassword, LockdownPasswordHash) != LockdownPasswordHash;
        }

        private void SyncDeletedObjectIds()
        {
            // Persists the set as GUIDs joined by ';', the same form that
            // CreateDeletedObjectIdsHashSet parses back.
            DeletedObjectHistory = string.Join(";", DeletedObjectIds);
        }

        public void AddDeletedObjectId(Guid id)
        {
            // Guid.Empty is ignored and never added to the history.
            if (id == Guid.Empty)
            {
                return;
            }
            // A duplicate ID leaves the set unchanged, but the history string is still rewritten.
            DeletedObjectIds.Add(id);
            SyncDeletedObjectIds();
        }

        /// <summary>
        /// Parses a ';'-separated list with the same rules as the stored history and merges it into
        /// the set; unparsable pieces are dropped.
        /// </summary>
        public void AddDeletedObjectIds(string ids)
        {
            DeletedObjectIds.UnionWith(CreateDeletedObjectIdsHashSet(ids));
            SyncDeletedObjectIds();
        }

        public bool IsObjectIdInDeletedHistory(string id)
        {
            Guid newID;
            // Text that is not a valid GUID is treated as not in the history rather than throwing.
            return Guid.TryParse(id, out newID)
                && IsObjectIdInDeletedHistory(newID);
        }

        public bool IsObjectIdInDeletedHistory(Guid id)
        {
            return DeletedObjectIds.Contains(id);
        }

        /// <summary>
        /// Null or empty input gives an empty set. For "a;;b" where a is a GUID and b is not, the
        /// empty piece is removed by the split, b fails TryParse, and only a is kept.
        /// </summary>
        private HashSet<Guid> CreateDeletedObjectIdsHashSet(string ids)
        {
            HashSet<Guid> hashSet = new HashSet<Guid>();
            if (String.IsNullOrEmpty(ids))
            {
                return hashSet;
            }

            foreach (string id in ids.Split(";".ToCharArray(), StringSplitOptions.RemoveEmptyEntries))
            {
                Guid newID;
                if (Guid.TryParse(id, out newID))
                {
                    hashSet.Add(newID);
                }
            }
            return hashSet;
        }

        #region Document Hirachy Associations

        /// <summary>
        /// Backing field for the lazily resolved trashcan; filled by InitTrashcan.
        /// </summary>
        private RoyalTrash _trashcan;

        #endregion Document Hirachy Associations

        /// <summary>
        /// These properties and the ones below read and write their values through the
        /// RoyalProperty definitions in the next region, so defaults and flags come from those
        /// definitions.
        /// </summary>
        public string DocumentType
        {
            get { return GetPropertyValue(_DocumentType); }
            set { SetPropertyValue(_DocumentType, value); }
        }

        public RoyalSaveOption SaveOption
        {
            get { return GetPropertyValue(_SaveOption); }
            set { SetPropertyValue(_SaveOption, value); }
        }

        public AutoMergeOptions AutoMergeOption
        {
            get { return GetPropertyValue(_AutoMergeOption); }
            set { SetPropertyValue(_AutoMergeOption, value); }
        }

        public string FileName
        {
            get { return GetPropertyValue(_FileName); }
            set { SetPropertyValue(_FileName, value); }
        }

        public string PasswordHash
        {
            get { return GetPropertyValue(_PasswordHash); }
            set { SetPropertyValue(_PasswordHash, value); }
        }

        public bool AutoSaveOnClose
        {
            get { return GetPropertyValue(_AutoSaveOnClose); }
            set { SetPropertyValue(_AutoSaveOnClose, value); }
        }

        public bool AutoSaveAfterChange
        {
            get { return GetPropertyValue(_AutoSaveAfterChange); }
            set { SetPropertyValue(_AutoSaveAfterChange, value); }
        }

        public bool StoreFolderExpandStateInUserConfig
        {
            get { return GetPropertyValue(_StoreFolderExpandStateInUserConfig); }
            set { SetPropertyValue(_StoreFolderExpandStateInUserConfig, value); }
        }

        public bool StoreFavoritesInUserConfig
        {
            get { return GetPropertyValue(_StoreFavoritesInUserConfig); }
            set { SetPropertyValue(_StoreFavoritesInUserConfig, value); }
        }

        public Int32 DeletedObjectRetention
        {
            get { return GetPropertyValue(_DeletedObjectRetention); }
            set { SetPropertyValue(_DeletedObjectRetention, value); }
        }

        public string DeletedObjectHistory
        {
            get { return GetPropertyValue(_DeletedObjectHistory); }
            set { SetPropertyValue(_DeletedObjectHistory, value); }
        }

        /// <summary>
        /// Plain auto-property with no RoyalProperty definition behind it.
        /// </summary>
        public bool DoNotShowEncryptionWarningAnymore { get; set; }

        public string CustomSecurityInterface
        {
            get { return GetPropertyValue(_CustomSecurityInterface); }
            set { SetPropertyValue(_CustomSecurityInterface, value); }
        }

        /// <summary>
        /// Compared by IsLockdownConfigured, VerifyLockdownPassword and IsCurrentlyLockedDown.
        /// </summary>
        public string LockdownPasswordHash
        {
            get { return GetPropertyValue(_LockdownPasswordHash); }
            set { SetPropertyValue(_LockdownPasswordHash, value); }
        }

        /// <summary>
        /// Raw "Key;Value" storage behind LockdownFeatures.
        /// </summary>
        public string[] LockdownFeaturesInUse
        {
            get { return GetPropertyValue(_LockdownFeaturesInUse); }
            set { SetPropertyValue(_LockdownFeaturesInUse, value); }
        }

        #region Property definitions

        /// <summary>
        /// The string passed to each constructor matches the key under which the definition is
        /// listed in LocalProperties; a new property needs both.
        /// </summary>
        private static readonly RoyalProperty<string> _DocumentType = new RoyalProperty<string>("DocumentType", false)
        {
            DefaultValue = DOCUMENT_TYPE_WORKSPACE,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Document Type",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<RoyalSaveOption> _SaveOption = new RoyalProperty<RoyalSaveOption>("SaveOption", false)
        {
            DefaultValue = RoyalSaveOption.AskMeBeforeSave,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Save Mode",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<AutoMergeOptions> _AutoMergeOption = new RoyalProperty<AutoMergeOptions>("AutoMergeOption", false)
        {
            DefaultValue = AutoMergeOptions.AlwaysAskToMergeFileAsSoonAsItHasChangedOutsideRoyalTS,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Auto Merge Option",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false
        };

        /// <summary>
        /// The only definition in this group with SkipIsModifiedCheck set to true.
        /// </summary>
        private static readonly RoyalProperty<string> _FileName = new RoyalProperty<string>("FileName", false)
        {
            DefaultValue = string.Empty,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "File Name",
            SortOrder = 50,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = true
        };

        /// <summary>
        /// Holds the value from GeneratePasswordHash, refreshed by ChangeEncryptionMode and
        /// ReEncryptPasswords.
        /// </summary>
        private static readonly RoyalProperty<string> _PasswordHash = new RoyalProperty<string>("PasswordHash", false)
        {
            DefaultValue = string.Empty,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Encryption",
            SortOrder = 105,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<bool> _AutoSaveOnClose = new RoyalProperty<bool>("AutoSaveOnClose", false)
        {
            DefaultValue = false,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Save Document on Close",
            SortOrder = 107,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<bool> _AutoSaveAfterChange = new RoyalProperty<bool>("AutoSaveAfterChange", false)
        {
            DefaultValue = false,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Save Document after Change",
            SortOrder = 108,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<bool> _StoreFolderExpandStateInUserConfig = new RoyalProperty<bool>("StoreFolderExpandStateInUserConfig", false)
        {
            DefaultValue = false,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Store Folder Expand State in User Configuration",
            SortOrder = 120,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<bool> _StoreFavoritesInUserConfig = new RoyalProperty<bool>("StoreFavoritesInUserConfig", false)
        {
            DefaultValue = false,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Store Favorites in User Configuration",
            SortOrder = 130,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Defaults to 30; the friendly name gives the unit as days.
        /// </summary>
        private static readonly RoyalProperty<Int32> _DeletedObjectRetention = new RoyalProperty<Int32>("DeletedObjectRetention", false)
        {
            DefaultValue = 30,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Deleted Object Retention (in Days)",
            SortOrder = 200,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Persisted form of the deleted ID set: GUIDs separated by ';'.
        /// </summary>
        private static readonly RoyalProperty<string> _DeletedObjectHistory = new RoyalProperty<string>("DeletedObjectHistory", false)
        {
            DefaultValue = string.Empty,
            Category = RoyalProperty.CATEGORY_GENERAL,
            FriendlyName = "Deleted object history",
            SortOrder = 210,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<string> _CustomSecurityInterface = new RoyalProperty<string>("CustomSecurityInterface", false)
        {
            DefaultValue = String.Empty,
            Category = RoyalProperty.CATEGORY_SECURITY,
            FriendlyName = "CustomSecurityInterface",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Empty by default, which leaves lockdown unconfigured.
        /// </summary>
        private static readonly RoyalProperty<string> _LockdownPasswordHash = new RoyalProperty<string>("LockdownPasswordHash", false)
        {
            DefaultValue = string.Empty,
            Category = RoyalProperty.CATEGORY_SECURITY,
            FriendlyName = "Lockdown Password",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false
        };

        /// <summary>
        /// The default is an empty array, so LockdownFeatures reads as an empty dictionary.
        /// </summary>
        private static readonly RoyalProperty<string[]> _LockdownFeaturesInUse = new RoyalProperty<string[]>("LockdownFeaturesInUse", false)
        {
            DefaultValue = new string[] { },
            Category = RoyalProperty.CATEGORY_SECURITY,
            FriendlyName = "LockdownFeaturesInUse",
            SortOrder = 50,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Overlaid onto the folder's table by InitializeProperties; a key that already exists
        /// there is replaced by the definition here.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            {"DocumentType", _DocumentType},
            {"SaveOption", _SaveOption},
            {"AutoMergeOption", _AutoMergeOption},
            {"FileName", _FileName},
            {"PasswordHash", _PasswordHash},
            {"AutoSaveOnClose", _AutoSaveOnClose},
            {"AutoSaveAfterChange", _AutoSaveAfterChange},
            {"StoreFolderExpandStateInUserConfig", _StoreFolderExpandStateInUserConfig},
            {"StoreFavoritesInUserConfig", _StoreFavoritesInUserConfig},
            {"DeletedObjectRetention", _DeletedObjectRetention},
            {"DeletedObjectHistory", _DeletedObjectHistory},
            {"CustomSecurityInterface", _CustomSecurityInterface},
            {"LockdownPasswordHash", _LockdownPasswordHash},
            {"LockdownFeaturesInUse", _LockdownFeaturesInUse},
        };

        /// <summary>
        /// Hides the folder's static table with one built once for this type and then shared by
        /// every document instance.
        /// </summary>
        protected new static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        #endregion Property definitions

        #region PasswordProperty definition

        /// <summary>
        /// Empty, so a document's password properties are exactly the folder's.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
        };

        /// <summary>
        /// Built on first initialization, like AllProperties, and shared by all instances.
        /// </summary>
        protected new static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        #endregion

        #region Meta Override

        /// <summary>
        /// The base initialization runs first, then RegisteredProperties and
        /// RegisteredPasswordProperties are pointed at the merged tables of this type.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            // The merged table is built only on the first call for this type; later instances
            // reuse it.
            if (AllProperties == null)
            {
                // Copies the folder's table into a new dictionary, so the overlay below does not
                // change the folder's own table.
                Dictionary<string, RoyalPropertyBase> mergedProperties = new Dictionary<string, RoyalPropertyBase>(RoyalFolder.AllProperties);

                foreach (KeyValuePair<string, RoyalPropertyBase> localPair in LocalProperties.ToList())
                {
                    mergedProperties[localPair.Key] = localPair.Value;
                }

                AllProperties = mergedProperties;
            }

            // Each instance refers to the shared dictionary rather than a copy.
            RegisteredProperties = AllProperties;

            // Merges password properties the same way; the local table is empty, so the result has
            // the same entries as the folder's.
            if (PasswordProperties == null)
            {
                Dictionary<string, RoyalPasswordProperty> mergedProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalFolder.PasswordProperties);

                foreach (KeyValuePair<string, RoyalPasswordProperty> localPair in LocalPasswordProperties.ToList())
                {
                    mergedProperties[localPair.Key] = localPair.Value;
                }

                PasswordProperties = mergedProperties;
            }

            RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion Meta
    }
}
