/*
 * Defines the base of every stored object. Each object keeps its values as strings in its own
 * key/value dictionary, keyed by property name, and reads and writes them through static
 * RoyalProperty descriptors; a descriptor carries the type, default, category, sort order and an
 * optional flag property for inheriting from the parent. A read runs GetPropertyValue, then the
 * normal or the password path, then a parsed-value cache, and may end at the parent folder. A
 * write converts the value to a string, records the value from before the change in
 * LastSavedKeyValueStore for IsModified, and stamps Modified and ModifiedBy. Temporary mode sends
 * reads and writes to a separate dictionary, so edits can be tried without touching the saved
 * store. On top of this core sit parent and document navigation through the store, copying and
 * duplication, list-row data, and resolution of the effective username, password, key and
 * passphrase from each object's credential mode.
 */
using System;
using CytaTro.Document.DallaRex.Utils;
using CytaTro.Utils;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml;

namespace TaltaBex
{
    /// <summary>
    /// Subclasses supply their own type name, capability flags and ListInfo values by overriding
    /// the virtual members, and share the property machinery, temporary mode and credential
    /// resolution. Each instance owns its key/value dictionary and its parsed-value cache. The
    /// property descriptors are static, and by default every instance's RegisteredProperties and
    /// RegisteredPasswordProperties refer to the same two static dictionaries.
    /// </summary>
    public class RoyalBase
    {
        #region --> Object Type/Key Definitions <--

        /// <summary>
        /// ObjectType returns this text in this class. The constructor stores ObjectType's value,
        /// which subclasses override, under RoyalObjectTypeKey, and SaveRtsz later uses that stored
        /// text as the XML element name.
        /// </summary>
        public const string ObjectTypeName = "RoyalBase";

        /// <summary>
        /// ObjectTypeFull and ObjectTypeShort return their own literal text rather than these two
        /// constants, so editing the constants alone does not change what those getters report.
        /// </summary>
        public const string ObjectTypeFullName = "Base Object";

        public const string ObjectTypeShortName = "Base Object";

        /// <summary>
        /// The key where we're storing the object type of this royal object
        /// </summary>
        public const string RoyalObjectTypeKey = "RoyalObjectType";

        /// <summary>
        /// The store API name of the ID property
        /// </summary>
        public const string IDKey = "ID";

        /// <summary>
        /// Name of the created store property
        /// </summary>
        public const string CreatedKey = "Created";

        /// <summary>
        /// Name of the CreatedBy store property
        /// </summary>
        public const string CreatedByKey = "CreatedBy";

        /// <summary>
        /// Name of the Modified store property
        /// </summary>
        public const string ModifiedKey = "Modified";

        /// <summary>
        /// Name of the ModifiedBy store property
        /// </summary>
        public const string ModifiedByKey = "ModifiedBy";

        /// <summary>
        /// Name of the ParentID store property
        /// </summary>
        public const string ParentIDKey = "ParentID";        

        /// <summary>
        /// Key for storing special usage of a Object
        /// </summary>
        public const string ObjectSpecialUsageKey = "ObjectSpecialUsage";        

        /// <summary>
        /// EffectiveUsernameKey, EffectivePasswordKey, EffectiveKeyFileKey and
        /// EffectivePassphraseKey are spelled exactly like the Effective properties of this class,
        /// so the reflection helper GetPropertyValue&lt;T&gt;(string) resolves them. This class has
        /// no property named EffectiveUserdomain or EffectiveUsernameWithoutDomain, so those two
        /// keys resolve only if a subclass adds such a property.
        /// </summary>
        public const string EffectiveUsernameKey = "EffectiveUsername";

        public const string EffectiveUserdomainKey = "EffectiveUserdomain";

        public const string EffectiveUsernameWithoutDomainKey = "EffectiveUsernameWithoutDomain";

        public const string EffectivePasswordKey = "EffectivePassword";
        
        public const string EffectiveKeyFileKey = "EffectiveKeyFile";
        
        public const string EffectivePassphraseKey = "EffectivePassphrase";

        /// <summary>
        /// Object is used as a template/default setting
        /// </summary>
        public const string ObjectSpecialUsageDefaultSetting = "Template";

        #endregion

        /// <summary>
        /// Cached result of the Document lookup. Null means "walk the parent chain again on the
        /// next access". The ParentID setter clears it, for this object and for its descendants,
        /// and InitRequiredFileds clears it too.
        /// </summary>
        private DallaRex _dallaRex;

        /// <summary>
        /// The authoritative storage. Every persisted value lives here as a converted string under
        /// its property name. It also holds the RoyalObjectType entry, which is not a registered
        /// property, and Save and SaveRtsz write it out entry by entry.
        /// </summary>
        private readonly Dictionary<string, string> _keyValueStore;

        /// <summary>
        /// Set once in the constructor. It serves ID lookups (GetParent, credentials), encryption
        /// and decryption, signature checks, progress events and the current user name for stamps.
        /// </summary>
        protected RoyalStore _royalStore;

        /// <summary>
        /// Maps a property name to the string it held before its first change since the last
        /// UpdateSavedToDiskStatus. It is null when nothing has been recorded. IsModified only
        /// looks at its keys, and StoreValueInKVStore removes an entry again when the value returns
        /// to the recorded string.
        /// </summary>
        public Dictionary<string, string> LastSavedKeyValueStore;

        /// <summary>
        /// Backing field of TemporaryKeyValueStore. It is created lazily by that getter, replaced
        /// by BeginTemporaryMode(true) and set to null by EndTemporaryMode(true).
        /// </summary>
        private Dictionary<string, string> _temporaryKeyValueStore;

        /// <summary>
        /// Contains all localized properties. AllProperties may extends it though. Use this for all propertywise operations.
        /// </summary>
        public Dictionary<string, RoyalPropertyBase> RegisteredProperties;

        /// <summary>
        /// Parsed values keyed by property name, so repeated reads skip string conversion. It
        /// always holds this object's own value, never an inherited one, and for password
        /// properties it holds the still-encrypted string. Any direct write to _keyValueStore must
        /// be followed by Reinitialize or ReInitializeAllProperties, or reads keep returning the
        /// old object.
        /// </summary>
        readonly ConcurrentDictionary<string, object> _cachedProperties = new ConcurrentDictionary<string, object>();

        /// <summary>
        /// Name-to-descriptor map for properties stored encrypted. InitializeProperties points it
        /// at the static PasswordProperties, and RegisterProperty adds to it.
        /// </summary>
        public Dictionary<string, RoyalPasswordProperty> RegisteredPasswordProperties;

        #region RoyalProperties
        /// <summary>
        /// ParentID is not listed in LocalProperties; the constructor registers it through
        /// RegisterProperty. Its InheritFromParentProperty must stay null: GetParent reads this
        /// property, and an inherited ParentID would have to ask a parent it cannot find yet.
        /// </summary>
        private static readonly RoyalProperty<Guid> _parentID = new RoyalProperty<Guid>(ParentIDKey)
        {
            DefaultValue = Guid.Empty, 
            Category = "Miscellaneous", 
            FriendlyName = "Parent ID", 
            SortOrder = 20,
            InheritFromParentProperty = null,
        };

        /// <summary>
        /// Sort orders inside the Changes category are Created 10, Created by 20, Modified 30 and
        /// Modified by 40. Created and CreatedBy keep SkipIsModifiedCheck false, so changing them
        /// makes IsModified() true.
        /// </summary>
        private static readonly RoyalProperty<DateTime> _Created = new RoyalProperty<DateTime>(CreatedKey)
        {
            DefaultValue = DateTime.Now,
            Category = "Changes",
            FriendlyName = CreatedKey,
            SortOrder = 10,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CreatedBy = new RoyalProperty<string>(CreatedByKey)
        {
            DefaultValue = string.Empty,
            Category = "Changes",
            FriendlyName = "Created by",
            SortOrder = 20,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Every real change in StoreValueInKVStore assigns Modified, so Modified always gets an
        /// entry in LastSavedKeyValueStore. SkipIsModifiedCheck true keeps that bookkeeping entry
        /// alone from making IsModified(false) report a change; ModifiedBy below works the same
        /// way.
        /// </summary>
        private static readonly RoyalProperty<DateTime> _Modified = new RoyalProperty<DateTime>(ModifiedKey)
        {
            DefaultValue = DateTime.Now,
            Category = "Changes",
            FriendlyName = ModifiedKey,
            SortOrder = 30,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = true,
        };

        private static readonly RoyalProperty<string> _ModifiedBy = new RoyalProperty<string>(ModifiedByKey)
        {
            DefaultValue = string.Empty,
            Category = "Changes",
            FriendlyName = "Modified by",
            SortOrder = 40,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = true,
        };

        /// <summary>
        /// Each CustomFieldNFromParent flag is passed as the second constructor argument of
        /// CustomFieldN further down. While the flag reads true and ParentID is set,
        /// PropertyInheritsFromParent sends reads of CustomFieldN to the parent. The sort orders
        /// run 215, 225, … 405 for flags 1 to 20, so they stay ahead of the fields themselves (510
        /// and up).
        /// </summary>
        private static readonly RoyalProperty<bool> _CustomField1FromParent = new RoyalProperty<bool>("CustomField1FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 1 from Parent", 
            SortOrder = 215,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField2FromParent = new RoyalProperty<bool>("CustomField2FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 2 from Parent", 
            SortOrder = 225,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField3FromParent = new RoyalProperty<bool>("CustomField3FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 3 from Parent", 
            SortOrder = 235,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField4FromParent = new RoyalProperty<bool>("CustomField4FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 4 from Parent", 
            SortOrder = 245,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField5FromParent = new RoyalProperty<bool>("CustomField5FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 5 from Parent", 
            SortOrder = 255,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField6FromParent = new RoyalProperty<bool>("CustomField6FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 6 from Parent", 
            SortOrder = 265,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField7FromParent = new RoyalProperty<bool>("CustomField7FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 7 from Parent", 
            SortOrder = 275,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField8FromParent = new RoyalProperty<bool>("CustomField8FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 8 from Parent", 
            SortOrder = 285,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField9FromParent = new RoyalProperty<bool>("CustomField9FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 9 from Parent", 
            SortOrder = 295,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField10FromParent = new RoyalProperty<bool>("CustomField10FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 10 from Parent", 
            SortOrder = 305,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField11FromParent = new RoyalProperty<bool>("CustomField11FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 11 from Parent", 
            SortOrder = 315,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField12FromParent = new RoyalProperty<bool>("CustomField12FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 12 from Parent", 
            SortOrder = 325,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField13FromParent = new RoyalProperty<bool>("CustomField13FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 13 from Parent", 
            SortOrder = 335,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField14FromParent = new RoyalProperty<bool>("CustomField14FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 14 from Parent", 
            SortOrder = 345,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField15FromParent = new RoyalProperty<bool>("CustomField15FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 15 from Parent", 
            SortOrder = 355,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField16FromParent = new RoyalProperty<bool>("CustomField16FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 16 from Parent", 
            SortOrder = 365,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField17FromParent = new RoyalProperty<bool>("CustomField17FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 17 from Parent", 
            SortOrder = 375,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField18FromParent = new RoyalProperty<bool>("CustomField18FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 18 from Parent", 
            SortOrder = 385,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField19FromParent = new RoyalProperty<bool>("CustomField19FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 19 from Parent", 
            SortOrder = 395,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _CustomField20FromParent = new RoyalProperty<bool>("CustomField20FromParent")
        {
            DefaultValue = false,
            Category = "Custom Fields", 
            FriendlyName = "Use Custom Field 20 from Parent", 
            SortOrder = 405,
            InheritFromParentProperty = null,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Static field initializers run in textual order, so each field must come after its
        /// FromParent flag. If it came first, the flag argument would still be null and inheritance
        /// for the field would stay off, because PropertyInheritsFromParent treats a null flag as
        /// "does not inherit".
        /// </summary>
        private static readonly RoyalProperty<string> _CustomField1 = new RoyalProperty<string>("CustomField1", _CustomField1FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 1", 
            SortOrder = 510,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField2 = new RoyalProperty<string>("CustomField2", _CustomField2FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 2", 
            SortOrder = 520,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField3 = new RoyalProperty<string>("CustomField3", _CustomField3FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 3", 
            SortOrder = 530,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField4 = new RoyalProperty<string>("CustomField4", _CustomField4FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 4", 
            SortOrder = 540,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField5 = new RoyalProperty<string>("CustomField5", _CustomField5FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 5", 
            SortOrder = 550,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField6 = new RoyalProperty<string>("CustomField6", _CustomField6FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 6", 
            SortOrder = 560,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField7 = new RoyalProperty<string>("CustomField7", _CustomField7FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 7", 
            SortOrder = 570,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField8 = new RoyalProperty<string>("CustomField8", _CustomField8FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 8", 
            SortOrder = 580,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField9 = new RoyalProperty<string>("CustomField9", _CustomField9FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 9", 
            SortOrder = 590,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomField10 = new RoyalProperty<string>("CustomField10", _CustomField10FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 10", 
            SortOrder = 600,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// CustomField11 through CustomField20 are RoyalPasswordProperty instances, so their stored
        /// strings pass through Store.EncryptValue on write and Store.DecryptValue on read. They
        /// also appear in LocalPasswordProperties, and their friendly names carry "(Protected)".
        /// </summary>
        private static readonly RoyalPasswordProperty _CustomField11 = new RoyalPasswordProperty("CustomField11", _CustomField11FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 11 (Protected)", 
            SortOrder = 610,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField12 = new RoyalPasswordProperty("CustomField12", _CustomField12FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 12 (Protected)", 
            SortOrder = 620,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField13 = new RoyalPasswordProperty("CustomField13", _CustomField13FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 13 (Protected)", 
            SortOrder = 630,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField14 = new RoyalPasswordProperty("CustomField14", _CustomField14FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 14 (Protected)", 
            SortOrder = 640,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField15 = new RoyalPasswordProperty("CustomField15", _CustomField15FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 15 (Protected)", 
            SortOrder = 650,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField16 = new RoyalPasswordProperty("CustomField16", _CustomField16FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 16 (Protected)", 
            SortOrder = 660,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField17 = new RoyalPasswordProperty("CustomField17", _CustomField17FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 17 (Protected)", 
            SortOrder = 670,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField18 = new RoyalPasswordProperty("CustomField18", _CustomField18FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 18 (Protected)", 
            SortOrder = 680,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField19 = new RoyalPasswordProperty("CustomField19", _CustomField19FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 19 (Protected)", 
            SortOrder = 690,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalPasswordProperty _CustomField20 = new RoyalPasswordProperty("CustomField20", _CustomField20FromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Fields", 
            FriendlyName = "Custom Field 20 (Protected)", 
            SortOrder = 700,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Flag property for CustomProperties; when it is true, CustomPropertiesList reads the
        /// parent's list.
        /// </summary>
        private static readonly RoyalProperty<bool> _CustomPropertiesFromParent = new RoyalProperty<bool>("CustomPropertiesFromParent")
        {
            DefaultValue = false,
            Category = "Custom Properties", 
            FriendlyName = "Custom Properties from Parent", 
            SortOrder = 705,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Holds the whole custom-property list as one encoded string array of XML fragments;
        /// CustomPropertiesList decodes it. Because it is a password property, that string is
        /// stored encrypted like the protected custom fields.
        /// </summary>
        private static readonly RoyalPasswordProperty _CustomProperties = new RoyalPasswordProperty("CustomProperties", _CustomPropertiesFromParent)
        {
            DefaultValue = string.Empty,
            Category = "Custom Properties", 
            FriendlyName = "Custom Properties", 
            SortOrder = 710,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Hidden raw string behind SpecialUsage. An empty string means None, "Template" means
        /// DefaultSetting, and any other text must be an ObjectSpecialUsages member name, or the
        /// SpecialUsage getter throws.
        /// </summary>
        private static readonly RoyalProperty<string> _ObjectSpecialUsage = new RoyalProperty<string>(ObjectSpecialUsageKey)
        {
            DefaultValue = string.Empty,
            Category = "General", 
            FriendlyName = "Object Special Usage",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Single-image value. GetCustomImages falls back to it as a 16-pixel image when
        /// CustomImageList is empty, and SetCustomImages keeps it in step with the list's 16-pixel
        /// entry.
        /// </summary>
        private static readonly RoyalProperty<string> _CustomImage = new RoyalProperty<string>("CustomImage")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Custom Image",
            SortOrder = 1,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Encoded list of images in several sizes. RoyalCustomImage converts it in both
        /// directions, and GetCustomImages and SetCustomImages read and write it.
        /// </summary>
        private static readonly RoyalProperty<string[]> _CustomImageList = new RoyalProperty<string[]>("CustomImageList")
        {
            DefaultValue = new string[] { },
            Category = "General",
            FriendlyName = "Custom Image List",
            SortOrder = 2,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _CustomImageName = new RoyalProperty<string>("CustomImageName")
        {
            DefaultValue = string.Empty,
            Category = "General", 
            FriendlyName = "Custom Image Name", 
            SortOrder = 3,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Hidden ordering number; InitRequiredFileds resets it to 0.
        /// </summary>
        private static readonly RoyalProperty<int> _PositionNr = new RoyalProperty<int>("PositionNr")
        {
            DefaultValue = 0,
            Category = "General", 
            FriendlyName = "Position Number", 
            SortOrder = 5,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// IsCommonField true puts Name in the result of GetAllPropertyNames(limitToCommonFields:
        /// true). Hidden properties such as CustomImage are left out of that method's results in
        /// every case.
        /// </summary>
        private static readonly RoyalProperty<string> _Name = new RoyalProperty<string>("Name")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Display Name",
            SortOrder = 10,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string> _Description = new RoyalProperty<string>("Description")
        {
            DefaultValue = string.Empty,
            Category = "General",
            FriendlyName = "Description",
            SortOrder = 20,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// The Favorite accessor bypasses this stored value whenever the document keeps favorites
        /// in its user configuration.
        /// </summary>
        private static readonly RoyalProperty<bool> _Favorite = new RoyalProperty<bool>("Favorite")
        {
            DefaultValue = false,
            Category = "General", 
            FriendlyName = "Favorite",
            SortOrder = 30,
            IsCommonField = true,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _ColorFromParent = new RoyalProperty<bool>("ColorFromParent")
        {
            DefaultValue = false,
            Category = "General", 
            FriendlyName = "Use Color from Parent", 
            SortOrder = 50,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Paired with ColorFromParent. Color is the only property in the General category that can
        /// inherit from the parent.
        /// </summary>
        private static readonly RoyalProperty<string> _Color = new RoyalProperty<string>("Color", _ColorFromParent)
        {
            DefaultValue = string.Empty,
            Category = "General", 
            FriendlyName = "Color", 
            SortOrder = 60,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };
        
        /// <summary>
        /// Writes to the ID go through KeyValueStoreSet, which tells the store's object cache about
        /// the old and new GUID once an ID is already stored.
        /// </summary>
        private static readonly RoyalProperty<Guid> _ID = new RoyalProperty<Guid>(IDKey)
        {
            DefaultValue = Guid.Empty,
            Category = "General", 
            FriendlyName = "Object ID",
            SortOrder = 200,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<string[]> _PluginOverrideKeys = new RoyalProperty<string[]>("PluginOverrideKeys")
        {
            DefaultValue = new string[] { },
            Category = "Misc", 
            FriendlyName = "Plugin Override Keys",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };

        private static readonly RoyalProperty<bool> _ConvertPasswordProperties = new RoyalProperty<bool>("ConvertPasswordProperties")
        {
            DefaultValue = false,
            Category = "Misc", 
            FriendlyName = "ConvertPasswordProperties",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };
        
        /// <summary>
        /// The NotesFromParent flag is visible in property lists, while Notes itself below is
        /// hidden.
        /// </summary>
        private static readonly RoyalProperty<bool> _NotesFromParent = new RoyalProperty<bool>("NotesFromParent")
        {
            DefaultValue = false,
            Category = "Notes", 
            FriendlyName = "Notes from Parent",
            SortOrder = 10,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Hidden from GetAllPropertyNames but still readable and writable through the Notes
        /// accessor and SetPropertyValueByName.
        /// </summary>
        private static readonly RoyalProperty<string> _Notes = new RoyalProperty<string>("Notes", _NotesFromParent)
        {
            DefaultValue = string.Empty,
            Category = "Notes", 
            FriendlyName = "Notes",
            SortOrder = 20,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = false,
        };

        /// <summary>
        /// Standard Dictionary for Allproperties for all other royal objects that do not define an properties through a subclass.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { CreatedKey, _Created },
            { CreatedByKey, _CreatedBy },
            { ModifiedKey, _Modified },
            { ModifiedByKey, _ModifiedBy },
            { "CustomField1FromParent", _CustomField1FromParent },
            { "CustomField2FromParent", _CustomField2FromParent },
            { "CustomField3FromParent", _CustomField3FromParent },
            { "CustomField4FromParent", _CustomField4FromParent },
            { "CustomField5FromParent", _CustomField5FromParent },
            { "CustomField6FromParent", _CustomField6FromParent },
            { "CustomField7FromParent", _CustomField7FromParent },
            { "CustomField8FromParent", _CustomField8FromParent },
            { "CustomField9FromParent", _CustomField9FromParent },
            { "CustomField10FromParent", _CustomField10FromParent },
            { "CustomField11FromParent", _CustomField11FromParent },
            { "CustomField12FromParent", _CustomField12FromParent },
            { "CustomField13FromParent", _CustomField13FromParent },
            { "CustomField14FromParent", _CustomField14FromParent },
            { "CustomField15FromParent", _CustomField15FromParent },
            { "CustomField16FromParent", _CustomField16FromParent },
            { "CustomField17FromParent", _CustomField17FromParent },
            { "CustomField18FromParent", _CustomField18FromParent },
            { "CustomField19FromParent", _CustomField19FromParent },
            { "CustomField20FromParent", _CustomField20FromParent },
            { "CustomField1", _CustomField1 },
            { "CustomField2", _CustomField2 },
            { "CustomField3", _CustomField3 },
            { "CustomField4", _CustomField4 },
            { "CustomField5", _CustomField5 },
            { "CustomField6", _CustomField6 },
            { "CustomField7", _CustomField7 },
            { "CustomField8", _CustomField8 },
            { "CustomField9", _CustomField9 },
            { "CustomField10", _CustomField10 },
            { "CustomField11", _CustomField11 },
            { "CustomField12", _CustomField12 },
            { "CustomField13", _CustomField13 },
            { "CustomField14", _CustomField14 },
            { "CustomField15", _CustomField15 },
            { "CustomField16", _CustomField16 },
            { "CustomField17", _CustomField17 },
            { "CustomField18", _CustomField18 },
            { "CustomField19", _CustomField19 },
            { "CustomField20", _CustomField20 },
            { "CustomPropertiesFromParent", _CustomPropertiesFromParent },
            { "CustomProperties", _CustomProperties },
            { ObjectSpecialUsageKey, _ObjectSpecialUsage },
            { "CustomImage", _CustomImage },
            { "CustomImageList", _CustomImageList },
            { "CustomImageName", _CustomImageName },
            { "PositionNr", _PositionNr },
            { "Name", _Name },
            { "Description", _Description },
            { "Favorite", _Favorite },
            { "ColorFromParent", _ColorFromParent },
            { "Color", _Color },
            { IDKey, _ID },
            { "PluginOverrideKeys", _PluginOverrideKeys },
            { "ConvertPasswordProperties", _ConvertPasswordProperties },
            { "NotesFromParent", _NotesFromParent },
            { "Notes", _Notes },
        };

        /// <summary>
        /// This dictionary can be extended with localized properties by extending classes in InitializeProperties()
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties;

        /// <summary>
        /// Standard Dictionary for AllproeprtyPasswordProperties for all other royal objects that do not define an properties through a subclass.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
            { "CustomField11", _CustomField11 },
            { "CustomField12", _CustomField12 },
            { "CustomField13", _CustomField13 },
            { "CustomField14", _CustomField14 },
            { "CustomField15", _CustomField15 },
            { "CustomField16", _CustomField16 },
            { "CustomField17", _CustomField17 },
            { "CustomField18", _CustomField18 },
            { "CustomField19", _CustomField19 },
            { "CustomField20", _CustomField20 },
            { "CustomProperties", _CustomProperties },
        };

        /// <summary>
        /// This dictionary can be extended with localized password profixed propertiesin InitializeProperties()
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties;

        #endregion
        #region Properties
        /// <summary>
        /// The DallaRex in which context this royal object resides
        /// </summary>
        public DallaRex Document
        {
            get
            {
                // Resolved lazily. An object that is itself a DallaRex is its own document; every
                // other object walks its ancestors through GetParent.
                if (_dallaRex == null)
                {
                    //Get document
                    if (this is DallaRex)
                        _dallaRex = (DallaRex)this;
                    else
                    {
                        var parentFolder = GetParent();

                        // The walk stops at the first DallaRex ancestor. If the chain ends
                        // without one, the result is null, and it is looked up again on the next
                        // access.
                        while (parentFolder != null && !(parentFolder is DallaRex))
                            parentFolder = parentFolder.GetParent();

                        _dallaRex = parentFolder as DallaRex;
                    }
                }
                return _dallaRex;
            }
        }

        /// <summary>
        /// Used for logging operations between StartTime and EndTime
        /// </summary>
        public DateTime EndTime { get; set; }

        public bool IsAdHoc { get; set; }

        public object ObjectState { get; set; }

        /// <summary>
        /// The IDentifier for this type of object
        /// </summary>
        public virtual string ObjectType
        {
            // The base constructor calls this virtual getter, so an override's value is what gets
            // stored under RoyalObjectTypeKey. Because it runs before the subclass constructor
            // body, an override must not depend on fields that constructor sets.
            get { return ObjectTypeName; }
        }

        public virtual string ObjectTypeFull
        {
            get { return "Base Object"; }
        }

        public virtual string ObjectTypeShort
        {
            get { return "Base Object"; }
        }

        public virtual string ObjectTypeHirachy
        {
            get { return ObjectTypeName; }
        }

        /// <summary>
        /// The ID from the Parent 
        /// </summary>
        public Guid ParentID
        {
            // _parentID has no inherit flag, so this always reads this object's own value, from
            // the temporary store when in temporary mode.
            get { return GetPropertyValue(_parentID); }
            set
            {
                SetPropertyValue(_parentID, value);
                // The document is found by walking parents, so a new parent can mean a new
                // document; clearing the cache forces the next Document access to walk again.
                _dallaRex = null;

                //If change the parent of this item, we should update the document link of all children
                if (this is RoyalFolder)
                {
                    // Descendants reach their document through this folder, so their cached
                    // documents are cleared too. Otherwise they would keep pointing at the old
                    // document after a move between documents.
                    foreach (var item in ((RoyalFolder)this).GetChildren(true))
                    {
                        item._dallaRex = null;
                    }
                } 
            }
        }

        public virtual int RoyalObjectTypeSortOrder
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns a <see cref="ObjectSpecialUsages"/> enum value built from the converted 
        /// <see cref="ObjectSpecialUsage"/> property string.
        /// </summary>
        public ObjectSpecialUsages SpecialUsage
        {
            get
            {
                // Example: "" returns None, and "Template" returns DefaultSetting.
                // "PluginOverride", the text the setter writes for that member, returns
                // ObjectSpecialUsages.PluginOverride through Enum.Parse. Enum.Parse without the
                // ignore-case flag is case-sensitive and throws ArgumentException for text that is
                // not a member name, and IsDefaultSetting and IsPluginOverride rethrow that.
                switch (ObjectSpecialUsage)
                {
                    case "":
                        return ObjectSpecialUsages.None;
                    case ObjectSpecialUsageDefaultSetting:
                        return ObjectSpecialUsages.DefaultSetting;
                    default:
                        return (ObjectSpecialUsages) Enum.Parse(typeof (ObjectSpecialUsages), ObjectSpecialUsage);
                }
            }
            set
            {
                // DefaultSetting is stored as "Template" rather than as its enum name, so that
                // value only round-trips through the getter's explicit case. Every other member is
                // stored under its name.
                switch (value)
                {
                    case ObjectSpecialUsages.None:
                        ObjectSpecialUsage = string.Empty;
                        break;
                    case ObjectSpecialUsages.DefaultSetting:
                        ObjectSpecialUsage = ObjectSpecialUsageDefaultSetting;
                        break;
                    default:
                        ObjectSpecialUsage = value.ToString();
                        break;
                }
            }
        }

        /// <summary>
        /// Used for logging operations until EndTime
        /// </summary>
        public DateTime StartTime { get; set; }

        /// <summary>
        /// The RoyalStore in which context this royal object resides
        /// </summary>
        public RoyalStore Store
        {
            get
            {
                return _royalStore;
            }
        }

        /// <summary>
        /// The RoyalStore in which context this royal object resides (Porperty)
        /// </summary>
        /// <returns></returns>
        [Obsolete("Deprecated on 21.10.2014: We're keeping this for Royal TSX V1 -> V2 migration")]
        public RoyalStore GetStore()
        {
            return Store;
        }

        /// <summary>
        /// If set to true, changes will not be saved to the document.
        /// </summary>
        public bool TemporaryMode { get; private set; }

        /// <summary>
        /// Gets or sets a dictionary for temporary storage of properties, that are possafied into TemporaryMode.
        /// If null, all properties, which should be saved temporaily are saved on disk instead.
        /// </summary>
        public Dictionary<string, string> TemporaryKeyValueStore
        {
            get
            {
                // Lazily created, so this getter never returns null. After EndTemporaryMode(true)
                // sets it to null, the next access starts again with an empty dictionary.
                if (_temporaryKeyValueStore == null)
                    _temporaryKeyValueStore = new Dictionary<string, string>();

                return _temporaryKeyValueStore;
            }
            set { _temporaryKeyValueStore = value; }
        }

        public virtual bool Favorite
        {
            get
            {
                DallaRex doc = GetDocument();
                // When the document keeps favorites in its user configuration, they are stored
                // there, keyed by this object's ID, and the Favorite property in the key/value
                // store is neither read nor written. The setter below takes the same branch.
                if (doc != null && doc.StoreFavoritesInUserConfig && doc.UserConfiguration != null)
                {
                    return doc.UserConfiguration.IsFavorite(ID);
                }
                return GetPropertyValue(_Favorite);
            }
            set
            {
                DallaRex doc = GetDocument();
                if (doc != null && doc.StoreFavoritesInUserConfig && doc.UserConfiguration != null)
                {
                    doc.UserConfiguration.SetFavorite(ID, value);
                    return;
                }
                SetPropertyValue(_Favorite, value);
            }
        }

        public virtual bool HasChildren
        {
            get { return false; }
        }

        public virtual bool HasSibling
        {
            get { return false; }
        }

        public bool HasCustomImage
        {
            get
            {
                // True when an image name or single image is set, or when any list entry is
                // non-blank; entries that are only whitespace do not count.
                if ((! string.IsNullOrWhiteSpace(CustomImageName)) || (! string.IsNullOrWhiteSpace(CustomImage)))
                {
                    return true;
                }

                if (CustomImageList != null)
                {
                    foreach (var urlStr in CustomImageList)
                    {
                        if (!string.IsNullOrWhiteSpace(urlStr))
                        {
                            return true;
                        }
                    }
                }

                return false;
            }
        }

        /// <summary>
        /// Capability flags default to false here (CanRename is the exception) and subclasses
        /// override them. CanBeMoved combines CanEdit with the special-usage and parent checks
        /// below.
        /// </summary>
        public virtual bool CanAddConnection
        {
            get { return false; }
        }

        public virtual bool CanAddFolder
        {
            get { return false; }
        }

        public virtual bool CanAddConfigElement
        {
            get { return false; }
        }

        public virtual bool CanAdvancedEdit
        {
            get { return false; }
        }

        public virtual bool CanConnect
        {
            get { return false; }
        }

        public virtual bool CanDelete
        {
            get { return false; }
        }

        public virtual bool CanDuplicate
        {
            get { return false; }
        }

        public virtual bool CanEdit
        {
            get { return false; }
        }

        public virtual bool CanHaveChildren
        {
            get { return false; }
        }

        public virtual bool CanRename
        {
            get { return true; }
        }

        public virtual bool CanSort
        {
            get { return false; }
        }   

        public virtual bool CanRefresh()
        {
            return false;
        }

        public virtual bool IsTrash
        {
            get { return false; }
        }

        public virtual bool IsConnected { get; set; }

        /// <summary>
        /// Goes through SpecialUsage, so an ObjectSpecialUsage text that is not an enum member name
        /// makes this throw as well.
        /// </summary>
        public virtual bool IsDefaultSetting
        {
            get { return SpecialUsage == ObjectSpecialUsages.DefaultSetting; }
        }

        /// <summary>
        /// True if this Object is used by a plugin as Override Keys only
        /// </summary>
        public virtual bool IsPluginOverride
        {
            get { return SpecialUsage == ObjectSpecialUsages.PluginOverride; }
        }

        public bool IsDynamicObject
        {
            get
            {
                // Only the object itself, when it is a dynamic folder, and its direct parent are
                // checked. Example: an item directly in a dynamic folder is dynamic; an item in a
                // normal subfolder of a dynamic folder is not, unless that subfolder is dynamic
                // itself.
                if (this is RoyalFolder && ((RoyalFolder) this).IsDynamic)
                {
                    return true;
                }
                var parent = GetParent();
                if (parent != null && parent.IsDynamic)
                {
                    return true;
                }

                return false;
            }
        }

        public bool CanBeMoved
        {
            get
            {
                // All conditions must hold: an editable object that is not a template, not
                // dynamic, has a resolvable parent, is not a document, and is not the store's ad
                // hoc folder. GetParent is evaluated before the last two tests, so an object
                // without a parent returns false before Store is consulted.
                return CanEdit && !IsDefaultSetting && !IsDynamicObject
                    && GetParent() != null
                    && !(this is DallaRex)
                    && this != Store.AdHocFolder;
            }
        }

        public bool CanSetFavorite
        {
            get
            {
                // Documents, to-do items, dynamic objects, templates, trash folders and plugin
                // override objects cannot become favorites; everything else can.
                if (this is DallaRex || this is RoyalToDo || this.IsDynamicObject || IsDefaultSetting || IsTrash || IsPluginOverride)
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
        }

        public virtual bool CanBeAssignedToAnotherObject
        {
            get { return false; }
        }

        /// <summary>
        /// Default refuses every assignment; subclasses that accept assigned objects override this
        /// together with AssignObject and CanBeAssignedToAnotherObject.
        /// </summary>
        public virtual bool CanAssignObject(RoyalBase objectToBeAssigned)
        {
            return false;
        }

        public virtual bool AssignObject(RoyalBase objectToBeAssigned)
        {
            return false;
        }

        #endregion
        #region Constructor 
        /// <summary>
        /// Called from sub classes to initialize objects. Required filds aren't set and have to be set by calling
        /// InitRequiredFields. Some fields using static objects and their initialization have to be overridden 
        /// respectively should assign these static classes in the constructor. E.g."RegisteredProperties = LocalProperties"
        /// </summary>
        /// <param name="royalStore">The RoyalStore that this object will be associated with</param>
        public RoyalBase(RoyalStore royalStore)
        {
            // The store is needed before anything else, because InitRequiredFileds and every stamp
            // read the current user through it.
            _royalStore = royalStore;
            _keyValueStore = new Dictionary<string, string>();
            // ObjectType is virtual, so a subclass instance writes its own type name here. This
            // key is written straight into the dictionary; it never becomes a registered property.
            _keyValueStore[RoyalObjectTypeKey] = ObjectType;

            // RegisteredProperties is null until InitializeProperties runs, so this call must come
            // before RegisterProperty, or the ContainsKey call there would throw.
            InitializeProperties();

            // Adds ParentID to the registered dictionary. That dictionary is the shared static one
            // by default, so the ContainsKey check makes every constructor after the first one
            // skip the add.
            RegisterProperty(_parentID);
        }
         
        /// <summary>
        /// This should be called in constructors of subclasses. In this case we have to shadow properties 
        /// - see DallaRex. BaseClass property fields are not initialized with their subclass refs in this case...
        /// </summary>
        public virtual void InitRequiredFileds()
        {
            // Setting the ID while none is stored yet skips the store cache update in
            // KeyValueStoreSet, because there is no old GUID to replace.
            ID = Guid.NewGuid();
            Name = string.Empty;
            // Chained assignment gives Created and Modified the same timestamp, and CreatedBy and
            // ModifiedBy the same user name, on a new object.
            Created = Modified = DateTime.Now;
            CreatedBy = ModifiedBy = _royalStore.CurrentUserName;
            PositionNr = 0;
            // The property writes above call Document in StoreValueInKVStore, which may cache a
            // document; clearing it makes the next access walk the parent chain again.
            _dallaRex = null;
        }
        #endregion
        #region Property Management 

        /// <summary>
        /// This is the typed getter for a property
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="property"></param>
        /// <returns></returns>
        public T GetPropertyValue<T>(RoyalProperty<T> property)
        {
            // This is an unboxing or reference cast, so the stored object must be exactly a T;
            // KeyValueStringConverter produces values of property.Type for that reason.
            return (T)GetPropertyValue((RoyalPropertyBase)property);
        }

        /// <summary>
        /// This is the untyped getter for a property
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public object GetPropertyValue(RoyalPropertyBase property)
        {
            // Dispatches on the descriptor's PropertyInfo flag rather than on the descriptor's
            // class; the password path adds the signature check and decryption around the normal
            // path.
            if (property.GetPropertyInfo().IsPasswordProperty)
            {
                return GetPasswordPropertyValue(property);
            }
            else
            {
                return GetNormalPropertyValue(property);
            }
        }

        public string GetPropertyString(RoyalPropertyBase property)
        {
            // Uses the full getter, so inheritance and decryption apply before the value is turned
            // back into its string form.
            return KeyValueStringConverter.ObjectToString(GetPropertyValue(property), property.Type);
        }

        /// <summary>
        /// Implements the property retrieval logic for normal properties.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        private object GetNormalPropertyValue(RoyalPropertyBase property)
        {
            // Outside temporary mode, reads go to the saved key/value store and the cache.
            if (!TemporaryMode)
            {
                return GetValueInKVStoreOrDefault(property);
            }
            else
            {
                // In temporary mode an inheriting property starts from the converter's default for
                // the type, not from the descriptor's DefaultValue; that value is returned when
                // neither a temporary value nor a parent exists.
                object value = KeyValueStringConverter.GetDefault(property.Type);

                // For an inheriting property a temporary value wins, then the parent's value; the
                // saved local value is never used in this branch.
                if (PropertyInheritsFromParent(property))
                {
                    if (TemporaryKeyValueStore.ContainsKey(property.Name))
                    {
                        value = KeyValueStringConverter.StringToObject(TemporaryKeyValueStore[property.Name], property.Type);
                    }
                    else if (ParentID != Guid.Empty)
                    {
                        // The parent answers through its own GetPropertyValue, so its own
                        // temporary mode and inheritance rules decide the result.
                        value = GetParent().GetPropertyValue(property);
                    }
                }
                else
                {
                    if (TemporaryKeyValueStore.ContainsKey(property.Name))
                    {
                        value = KeyValueStringConverter.StringToObject(TemporaryKeyValueStore[property.Name], property.Type);
                    }
                    else
                    {
                        // A non-inheriting property without a temporary value falls back to the
                        // saved value, so temporary mode only overlays the keys that were actually
                        // set.
                        return GetValueInKVStoreOrDefault(property);                        
                    }
                }

                return value;
            }
        } 

        /// <summary>
        /// Implements the property retrieval logic for password properties.
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        private string GetPasswordPropertyValue(RoyalPropertyBase property)
        {
            // For signed documents, the store signature is checked before any protected value is
            // read. A mismatch throws RoyalSecurityException instead of returning data. This runs
            // even when the value would be inherited. An object not yet in a document has no
            // signature to check.
            if (GetDocument() != null && GetDocument().EncryptionMode == DallaRex.EncryptionModes.Signed)
            {
                //Signed documents must not decrypt any value when the underlying store content signature doesn't match
                if(!Store.VerifySignature())
                    throw new RoyalSecurityException();
            }

            // Inherited password values are decrypted by the parent, so the value is never
            // decrypted twice.
            if (PropertyInheritsFromParent(property) && ParentID != Guid.Empty)
            {
                return (string)GetParent().GetPropertyValue(property);
            }
            
            // In temporary mode this returns the temporary string, which SetPasswordPropertyValue
            // also stored encrypted, so both modes hand encrypted text to the decryptor.
            var encryptedValue = (string)GetNormalPropertyValue(property);
            // Both fields start as the stored text, so when the store's decrypt handler leaves
            // DecryptedValue unchanged, the stored string comes back as it is.
            var eventArgs = new RoyalEventArgs(this) { EncryptedValue = encryptedValue, DecryptedValue = encryptedValue };
            Store.DecryptValue(eventArgs);
            return eventArgs.DecryptedValue;
        }

        /// <summary>
        /// Get the value, which is stored in key value store.
        /// If the Value is not stored there, return the default value.
        /// </summary>        
        private object GetValueInKVStoreOrDefault(RoyalPropertyBase property)
        {
            object value = null;
            // A cache hit skips both the key lookup and the string conversion; on a miss the
            // stored string is parsed, and a missing key yields the descriptor's default.
            if (!_cachedProperties.TryGetValue(property.Name, out value))
            {
                if (KeyValueStoreContainsKey(property.Name))
                {
                    string stringValue = KeyValueStoreGet(property.Name);

                    // Conversion uses the descriptor's type, so a Guid property stored as "…-…"
                    // comes back as a Guid object, which is what the typed getter's cast expects.
                    value = KeyValueStringConverter.StringToObject(stringValue, property.Type);
                }
                else
                {
                    value = property.DefaultValue;
                }
            }

            // The cache holds this object's own value, never a parent's inherited one.
            // Reinitialize or ForcedSetKVStoreValue is needed to drop it after the store is
            // changed directly.
            _cachedProperties[property.Name] = value;

            //Check for inherited Properties
            if (PropertyInheritsFromParent(property) && ParentID != Guid.Empty)
            {
                // Example: this object stores Color "red", ColorFromParent is true and the
                // parent's Color is "blue". The result is "blue", while the cache keeps "red" for
                // the moment the flag is cleared.
                var parentFolder = GetParent();
                if (parentFolder != null)
                    value = parentFolder.GetPropertyValue(property);
            }

            return value;
        }

        /// <summary>
        /// This is the typed setter for a property
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param>
        public void SetPropertyValue(RoyalPropertyBase property, object value)
        {
            // Password properties are encrypted first and then stored through the same normal
            // path, so tracking, caching and temporary mode behave alike for both kinds.
            if (property.GetPropertyInfo().IsPasswordProperty)
            {
                SetPasswordPropertyValue(property, value);
            }
            else
            {
                SetNormalPropertyValue(property, value);
            }
        }

        /// <summary>
        /// Implements the logic to set normal properties.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param> 
        private void SetNormalPropertyValue(RoyalPropertyBase property, object value)
        {
            if (!TemporaryMode)
            {
                // changed decides whether anything is written; equal decides whether the write
                // counts as a modification.
                bool changed = false;

                // Check if we already have a value
                var oldValue = GetValueInKVStoreOrDefault(property);
                // oldValue comes from GetValueInKVStoreOrDefault, so it is the parent's value when
                // the property inherits. The == compares object references and holds when the
                // returned object is the descriptor's DefaultValue instance itself, as happens
                // while nothing is stored. Example: Name has never been set and gets string.Empty;
                // changed and equal are both true, so "" is written explicitly but Modified is not
                // stamped.
                if (oldValue == property.DefaultValue)
                {
                    changed = true;
                }

                //Check, if both values are equal
                bool equal = Equals(oldValue, value);
                // Equals(object, object) handles nulls and boxed values, so 5 versus 5 or "a"
                // versus "a" count as equal and leave changed as it was.
                if (!equal)
                {
                    changed = true;
                }

                // Get string value and store it in KVPair
                if (changed)
                {
                    // The value is written as a string and the parsed object goes into the cache,
                    // so the next read does not have to parse it again.
                    string stringValue = KeyValueStringConverter.ObjectToString(value, property.Type);
                    StoreValueInKVStore(property, stringValue, equal);
                    _cachedProperties[property.Name] = value;
                }
            }
            else
            {
                // Temporary writes skip the change tracking, the cache and the Modified stamp;
                // they only live in TemporaryKeyValueStore.
                string stringValue = KeyValueStringConverter.ObjectToString(value, property.Type);

                TemporaryKeyValueStore[property.Name] = stringValue;
            }
        }

        /// <summary>
        /// Implements the logic to set password properties.
        /// </summary>
        /// <param name="property"></param>
        /// <param name="value"></param> 
        private void SetPasswordPropertyValue(RoyalPropertyBase property, object value)
        {
            // Both fields start as the plain text, so a store encrypt handler that does nothing
            // leaves the value stored as plain text.
            var eventArgs = new RoyalEventArgs(this) {DecryptedValue = value.ToString(), EncryptedValue = value.ToString()};
            Store.EncryptValue(eventArgs);
            // When the EncryptValue handler sets Cancel, the call returns without storing
            // anything, and the old value stays.
            if (eventArgs.Cancel)
            {
                //Can only be cancelled by the caller intentionally, the Document instance won't cancel anything
                return;
            }
            // From here on only the encrypted string is handled, so the cache and
            // LastSavedKeyValueStore never hold plain text for this property.
            value = eventArgs.EncryptedValue;

            // Get string value and store it in KVPair
            SetNormalPropertyValue(property, value);
        }

        public void ForcedSetKVStoreValue(RoyalPropertyBase property, string value)
        {
            // The string is stored exactly as given, with no conversion or encryption. isEqual
            // false means Modified is stamped whenever a document is present and not loading.
            StoreValueInKVStore(property, value, false);
            object cachedObject;
            // Dropping the cached object makes the next read parse the new string.
            _cachedProperties.TryRemove(property.Name, out cachedObject);
        }

        private void StoreValueInKVStore(RoyalPropertyBase property, string stringValue, bool isEqual)
        {
            //Keep a backup of the original value while not loading
            if (Document != null && !Document.IsLoading)
            {
                //Always save the value as a "last value", see #2807
                if (LastSavedKeyValueStore == null || !LastSavedKeyValueStore.ContainsKey(property.Name))
                {
                    // Records what was stored before this first change, or the string form of the
                    // default when nothing was stored. Example: Name is stored as "A"; setting "B"
                    // records Name → "A", and setting "A" again removes the entry below, so
                    // IsModified no longer sees Name.
                    var originalValue = KeyValueStoreContainsKey(property.Name)
                                    ? KeyValueStoreGet(property.Name)
                                    : KeyValueStringConverter.ObjectToString(property.DefaultValue, property.Type);

                    //Make property dirty to save it (with the backup value)
                    if (LastSavedKeyValueStore == null)
                        LastSavedKeyValueStore = new Dictionary<string, string>();

                    // Add is reached only when the key is absent, so it cannot collide; later
                    // changes keep the first recorded value until UpdateSavedToDiskStatus clears
                    // the dictionary.
                    LastSavedKeyValueStore.Add(property.Name, originalValue);
                }
                else
                {
                    //#2895 - Modified is changing on roll back of a change
                    if (LastSavedKeyValueStore[property.Name] == stringValue)
                    {
                        // A change back to the recorded string undoes the tracking, so a rollback
                        // does not leave the object marked as modified.
                        LastSavedKeyValueStore.Remove(property.Name);
                    }
                }
            }

            //Set value
            KeyValueStoreSet(property.Name, stringValue);

            //Set modified status
            if (isEqual || Document == null || Document.IsLoading)
                return;

            // Excluding Modified and ModifiedBy ends the recursion: the two assignments below
            // reach this method again for those keys, and without the test each would stamp again
            // forever. IsExpanded changes are kept from stamping as well.
            if (property.Name != ModifiedKey && property.Name != ModifiedByKey && property.Name != "IsExpanded")
            {
                Modified = DateTime.Now;
                ModifiedBy = Store.CurrentUserName;
            }
        }

        /// <summary>
        /// Is there some different value stored than the default value of the property?
        /// </summary>
        /// <param name="propertyName">Name of the property to querry</param>
        /// <returns>True, if there is no value in the KVStore and the default value shouild be used</returns>
        public bool PropertyHasDefaultValue(string propertyName)
        {
            // The name must be registered; the dictionary indexer throws KeyNotFoundException for
            // an unknown name.
            return PropertyHasDefaultValue(RegisteredProperties[propertyName]);            
        }

        /// <summary>
        /// Is there some different value stored than the default value of the property?
        /// </summary>
        /// <param name="property">Property to querry</param>
        /// <returns>True, if there is no value in the KVStore and the default value shouild be used</returns>
        public bool PropertyHasDefaultValue(RoyalPropertyBase property)
        {            
            // An inheriting property reports the parent's state, so "default" means that nothing
            // is set anywhere up the chain where inheritance applies.
            if (PropertyInheritsFromParent(property) && ParentID != Guid.Empty)
            {
                return GetParent().PropertyHasDefaultValue(property);
            }

            // In temporary mode only the temporary dictionary is checked, so a saved value does
            // not count while in that mode.
            if (TemporaryMode)
            {
                return !TemporaryKeyValueStore.ContainsKey(property.Name);
            }
            // Any stored string counts, even one equal to the default, which
            // SetNormalPropertyValue can write explicitly.
            return !KeyValueStoreContainsKey(property.Name);
        }        

        /// <summary>
        /// Does the property just inherit the value from its parent by resolving the value from
        /// parent boolean property?
        /// </summary>
        /// <param name="property"></param>
        /// <returns></returns>
        public bool PropertyInheritsFromParent(RoyalPropertyBase property)
        {
            // The flag is read through GetPropertyValue, so it follows temporary mode and the
            // cache too. Flags carry no flag of their own, so this never recurses further than one
            // step.
            return property.InheritFromParentProperty == null ? false : GetPropertyValue(property.InheritFromParentProperty); 
        }

        /// <summary>
        /// Removes the cached value of the given property, so it is read again from the store.
        /// </summary>
        /// <param name="property"></param>
        public virtual void Reinitialize(RoyalPropertyBase property)
        {
            // Only the parsed copy is removed; the stored string stays, and the next read parses
            // it again.
            object value;
            _cachedProperties.TryRemove(property.Name, out value);
        }

        #endregion
        #region Image Management
        public List<RoyalCustomImage> GetCustomImages()
        {
            // Example: an empty list with CustomImage set yields one 16-pixel image built from
            // CustomImage; a non-empty list ignores CustomImage entirely.
            List<RoyalCustomImage> customImages = RoyalCustomImage.CustomImageListFromStringArray(CustomImageList);
            if (customImages.Count <= 0 && !string.IsNullOrEmpty(CustomImage))
            {
                customImages.Add(new RoyalCustomImage(CustomImage, 16));
            }
            return customImages;
        }

        public RoyalCustomImage GetCustomImage(int size = 16)
        {
            List<RoyalCustomImage> imageList = GetCustomImages();
            RoyalCustomImage customImage = null;

            if (imageList != null && imageList.Any())
            {
                // Returns null when no image has exactly the requested size; nothing is scaled
                // from other sizes.
                customImage = imageList.FirstOrDefault(i => i.Size == size);
            }

            return customImage;
        }

        public void SetCustomImages(IEnumerable<RoyalCustomImage> imageList)
        {
            // The list is written first, and then CustomImage is kept in step for readers of the
            // single-image value.
            CustomImageList = RoyalCustomImage.CustomImageListToStringArray(imageList);

            if (imageList != null && imageList.Any())
            {
                RoyalCustomImage largeImage = imageList.FirstOrDefault(i => i.Size == 16);

                // If the list has images but none of size 16, CustomImage keeps its previous
                // value.
                if (largeImage != null)
                {
                    CustomImage = largeImage.ImageData;
                }
            }
            else
            {
                // An empty or null list clears the single image too, so HasCustomImage turns false
                // unless CustomImageName is set.
                CustomImage = string.Empty;
            }
        }

        public void SetCustomImage(RoyalCustomImage image)
        {
            var imageList = new List<RoyalCustomImage>();
            // A null image or blank image data becomes an empty list, which clears both image
            // values.
            if (image != null && (!string.IsNullOrWhiteSpace(image.ImageData)))
            {
                imageList.Add(image);
            }
            SetCustomImages(imageList);
        }

        public void SetCustomImage(string imageData)
        {
            RoyalCustomImage customImage = null;
            if (!string.IsNullOrWhiteSpace(imageData))
            {
                // Plain image data is treated as a 16-pixel image, matching what GetCustomImages
                // assumes for CustomImage.
                customImage = new RoyalCustomImage(imageData, 16);
            }
            SetCustomImage(customImage);
        }

        #endregion
        #region Custom properties

        /// <summary>
        /// Get a list of all custom properties, which are stored in the <see cref="CustomProperties"/> property.
        /// </summary>
        /// <returns></returns>
        public List<CytaTro.Utils.RoyalCustomProperty> CustomPropertiesList
        {
            get
            {
                var propertyList = new List<CytaTro.Utils.RoyalCustomProperty>();

                // CustomProperties is a password property, so this reads the decrypted (or
                // inherited) text before decoding it into XML fragments.
                var propertyXmls = KeyValueStringConverter.DecodeStringToStringArray(CustomProperties);

                if (propertyXmls != null)
                {
                    foreach (string propertyXml in propertyXmls)
                    {
                        if (!string.IsNullOrEmpty(propertyXml))
                        {
                            // Empty fragments are skipped, so an empty stored string gives an
                            // empty list rather than one blank entry.
                            propertyList.Add(CytaTro.Utils.RoyalCustomProperty.FromXML(propertyXml));
                        }
                    }
                }
                return propertyList;
            }
            set
            {
                // Each item is serialized to XML, the array is encoded into one string, and the
                // setter of CustomProperties then encrypts and stores it.
                var stringList = new List<string>();
                foreach (var item in value)
                {
                    stringList.Add(item.ToXML());
                }
                CustomProperties = KeyValueStringConverter.EncodeStringArrayToString(stringList.ToArray());
            }
        }

        #endregion
        #region Property Creation 

        public DateTime Created
        {
            // Every accessor in this region is a thin wrapper around GetPropertyValue and
            // SetPropertyValue with its static descriptor, so inheritance, temporary mode, caching
            // and change tracking all apply to it.
            get { return GetPropertyValue(_Created); }
            set { SetPropertyValue(_Created, value); }
        }

        public string CreatedBy
        {
            get { return GetPropertyValue(_CreatedBy); }
            set { SetPropertyValue(_CreatedBy, value); }
        }

        public DateTime Modified
        {
            get { return GetPropertyValue(_Modified); }
            set { SetPropertyValue(_Modified, value); }
        }

        public string ModifiedBy
        {
            get { return GetPropertyValue(_ModifiedBy); }
            set { SetPropertyValue(_ModifiedBy, value); }
        }

        #region CustomField Properties

        /// <summary>
        /// Setting a FromParent flag changes what the matching field returns, without touching the
        /// field's own stored value, which comes back as soon as the flag is cleared.
        /// </summary>
        public bool CustomField1FromParent
        {
            get { return GetPropertyValue(_CustomField1FromParent); }
            set { SetPropertyValue(_CustomField1FromParent, value); }
        }

        public bool CustomField2FromParent
        {
            get { return GetPropertyValue(_CustomField2FromParent); }
            set { SetPropertyValue(_CustomField2FromParent, value); }
        }

        public bool CustomField3FromParent
        {
            get { return GetPropertyValue(_CustomField3FromParent); }
            set { SetPropertyValue(_CustomField3FromParent, value); }
        }

        public bool CustomField4FromParent
        {
            get { return GetPropertyValue(_CustomField4FromParent); }
            set { SetPropertyValue(_CustomField4FromParent, value); }
        }

        public bool CustomField5FromParent
        {
            get { return GetPropertyValue(_CustomField5FromParent); }
            set { SetPropertyValue(_CustomField5FromParent, value); }
        }

        public bool CustomField6FromParent
        {
            get { return GetPropertyValue(_CustomField6FromParent); }
            set { SetPropertyValue(_CustomField6FromParent, value); }
        }

        public bool CustomField7FromParent
        {
            get { return GetPropertyValue(_CustomField7FromParent); }
            set { SetPropertyValue(_CustomField7FromParent, value); }
        }

        public bool CustomField8FromParent
        {
            get { return GetPropertyValue(_CustomField8FromParent); }
            set { SetPropertyValue(_CustomField8FromParent, value); }
        }

        public bool CustomField9FromParent
        {
            get { return GetPropertyValue(_CustomField9FromParent); }
            set { SetPropertyValue(_CustomField9FromParent, value); }
        }

        public bool CustomField10FromParent
        {
            get { return GetPropertyValue(_CustomField10FromParent); }
            set { SetPropertyValue(_CustomField10FromParent, value); }
        }

        public bool CustomField11FromParent
        {
            get { return GetPropertyValue(_CustomField11FromParent); }
            set { SetPropertyValue(_CustomField11FromParent, value); }
        }

        public bool CustomField12FromParent
        {
            get { return GetPropertyValue(_CustomField12FromParent); }
            set { SetPropertyValue(_CustomField12FromParent, value); }
        }

        public bool CustomField13FromParent
        {
            get { return GetPropertyValue(_CustomField13FromParent); }
            set { SetPropertyValue(_CustomField13FromParent, value); }
        }

        public bool CustomField14FromParent
        {
            get { return GetPropertyValue(_CustomField14FromParent); }
            set { SetPropertyValue(_CustomField14FromParent, value); }
        }

        public bool CustomField15FromParent
        {
            get { return GetPropertyValue(_CustomField15FromParent); }
            set { SetPropertyValue(_CustomField15FromParent, value); }
        }

        public bool CustomField16FromParent
        {
            get { return GetPropertyValue(_CustomField16FromParent); }
            set { SetPropertyValue(_CustomField16FromParent, value); }
        }

        public bool CustomField17FromParent
        {
            get { return GetPropertyValue(_CustomField17FromParent); }
            set { SetPropertyValue(_CustomField17FromParent, value); }
        }

        public bool CustomField18FromParent
        {
            get { return GetPropertyValue(_CustomField18FromParent); }
            set { SetPropertyValue(_CustomField18FromParent, value); }
        }

        public bool CustomField19FromParent
        {
            get { return GetPropertyValue(_CustomField19FromParent); }
            set { SetPropertyValue(_CustomField19FromParent, value); }
        }

        public bool CustomField20FromParent
        {
            get { return GetPropertyValue(_CustomField20FromParent); }
            set { SetPropertyValue(_CustomField20FromParent, value); }
        }

        public string CustomField1
        {
            get { return GetPropertyValue(_CustomField1); }
            set { SetPropertyValue(_CustomField1, value); }
        }

        public string CustomField2
        {
            get { return GetPropertyValue(_CustomField2); }
            set { SetPropertyValue(_CustomField2, value); }
        }

        public string CustomField3
        {
            get { return GetPropertyValue(_CustomField3); }
            set { SetPropertyValue(_CustomField3, value); }
        }

        public string CustomField4
        {
            get { return GetPropertyValue(_CustomField4); }
            set { SetPropertyValue(_CustomField4, value); }
        }

        public string CustomField5
        {
            get { return GetPropertyValue(_CustomField5); }
            set { SetPropertyValue(_CustomField5, value); }
        }

        public string CustomField6
        {
            get { return GetPropertyValue(_CustomField6); }
            set { SetPropertyValue(_CustomField6, value); }
        }

        public string CustomField7
        {
            get { return GetPropertyValue(_CustomField7); }
            set { SetPropertyValue(_CustomField7, value); }
        }

        public string CustomField8
        {
            get { return GetPropertyValue(_CustomField8); }
            set { SetPropertyValue(_CustomField8, value); }
        }

        public string CustomField9
        {
            get { return GetPropertyValue(_CustomField9); }
            set { SetPropertyValue(_CustomField9, value); }
        }

        public string CustomField10
        {
            get { return GetPropertyValue(_CustomField10); }
            set { SetPropertyValue(_CustomField10, value); }
        }

        /// <summary>
        /// CustomField11 to CustomField20 go through the password path: reading decrypts and, in a
        /// signed document, first verifies the store signature, so it can throw
        /// RoyalSecurityException; writing encrypts and can be cancelled by the encrypt handler.
        /// </summary>
        public string CustomField11
        {
            get { return GetPropertyValue(_CustomField11); }
            set { SetPropertyValue(_CustomField11, value); }
        }

        public string CustomField12
        {
            get { return GetPropertyValue(_CustomField12); }
            set { SetPropertyValue(_CustomField12, value); }
        }

        public string CustomField13
        {
            get { return GetPropertyValue(_CustomField13); }
            set { SetPropertyValue(_CustomField13, value); }
        }

        public string CustomField14
        {
            get { return GetPropertyValue(_CustomField14); }
            set { SetPropertyValue(_CustomField14, value); }
        }

        public string CustomField15
        {
            get { return GetPropertyValue(_CustomField15); }
            set { SetPropertyValue(_CustomField15, value); }
        }

        public string CustomField16
        {
            get { return GetPropertyValue(_CustomField16); }
            set { SetPropertyValue(_CustomField16, value); }
        }

        public string CustomField17
        {
            get { return GetPropertyValue(_CustomField17); }
            set { SetPropertyValue(_CustomField17, value); }
        }

        public string CustomField18
        {
            get { return GetPropertyValue(_CustomField18); }
            set { SetPropertyValue(_CustomField18, value); }
        }

        public string CustomField19
        {
            get { return GetPropertyValue(_CustomField19); }
            set { SetPropertyValue(_CustomField19, value); }
        }

        public string CustomField20
        {
            get { return GetPropertyValue(_CustomField20); }
            set { SetPropertyValue(_CustomField20, value); }
        }

        public bool CustomPropertiesFromParent
        {
            get { return GetPropertyValue(_CustomPropertiesFromParent); }
            set { SetPropertyValue(_CustomPropertiesFromParent, value); }
        }

        public string CustomProperties
        {
            // Holds the encoded, encrypted list; use CustomPropertiesList for the item view.
            get { return GetPropertyValue(_CustomProperties); }
            set { SetPropertyValue(_CustomProperties, value); }
        }

        #endregion

        public string ObjectSpecialUsage
        {
            // Raw text; SpecialUsage maps it to and from the enum.
            get { return GetPropertyValue(_ObjectSpecialUsage); }
            set { SetPropertyValue(_ObjectSpecialUsage, value); }
        }

        public string CustomImage
        {
            get { return GetPropertyValue(_CustomImage); }
            set { SetPropertyValue(_CustomImage, value); }
        }

        public string[] CustomImageList
        {
            get { return GetPropertyValue(_CustomImageList); }
            set { SetPropertyValue(_CustomImageList, value); }
        }

        public string CustomImageName
        {
            get { return GetPropertyValue(_CustomImageName); }
            set { SetPropertyValue(_CustomImageName, value); }
        }

        public int PositionNr
        {
            get { return GetPropertyValue(_PositionNr); }
            set { SetPropertyValue(_PositionNr, value); }
        }

        public string Name
        {
            get { return GetPropertyValue(_Name); }
            set { SetPropertyValue(_Name, value); }
        }

        public string Description
        {
            get { return GetPropertyValue(_Description); }
            set { SetPropertyValue(_Description, value); }
        }

        public bool ColorFromParent
        {
            get { return GetPropertyValue(_ColorFromParent); }
            set { SetPropertyValue(_ColorFromParent, value); }
        }
        
        public string Color
        {
            get { return GetPropertyValue(_Color); }
            set { SetPropertyValue(_Color, value); }
        }

        /// <summary>
        /// The Identifier of Royalbase
        /// </summary>
        public Guid ID
        {
            // Setting a new ID goes through KeyValueStoreSet, which tells the store's object
            // cache, so lookups by the new GUID keep working.
            get { return GetPropertyValue(_ID); }
            set { SetPropertyValue(_ID, value); }
        }

        public string[] PluginOverrideKeys
        {
            get { return GetPropertyValue(_PluginOverrideKeys); }
            set { SetPropertyValue(_PluginOverrideKeys, value); }
        }

        public bool ConvertPasswordProperties
        {
            get { return GetPropertyValue(_ConvertPasswordProperties); }
            set { SetPropertyValue(_ConvertPasswordProperties, value); }
        }

        public bool NotesFromParent
        {
            get { return GetPropertyValue(_NotesFromParent); }
            set { SetPropertyValue(_NotesFromParent, value); }
        }

        public string Notes
        {
            get { return GetPropertyValue(_Notes); }
            set { SetPropertyValue(_Notes, value); }
        }

        protected virtual void InitializeProperties()
        {
            // A subclass can assign AllProperties or PasswordProperties before calling this
            // method; the null checks then keep its dictionaries. Because the fields are static on
            // this class, the first assignment holds for every class that uses this method.
            if (AllProperties == null)
                AllProperties = LocalProperties;

            // RegisteredProperties refers to the same dictionary object, not a copy, so
            // RegisterProperty adds to the shared static dictionary.
            RegisteredProperties = AllProperties;

            if (PasswordProperties == null)
                PasswordProperties = LocalPasswordProperties;

            RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion
        #region KVStore Management 
        /// <summary>
        /// Gets all categories of the registered properties
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllCategories()
        {
            var categories = new List<string>();
            // Where is evaluated lazily, so categories.Contains sees the entries already added in
            // this loop; each category is added once, in order of first appearance. Example:
            // General, Changes, General yields [General, Changes].
            foreach (var item in RegisteredProperties.Values.Where(p => !categories.Contains(p.Category))) 
            {
                categories.Add(item.Category);
            }
            return categories;
        }

        public List<PropertyInfo> GetAllPasswordPropertyNamesUnsorted()
        {
            var results = new List<PropertyInfo>();
            // Hidden password properties are skipped, and the result keeps dictionary order, with
            // no sort.
            foreach (RoyalPropertyBase property in RegisteredProperties.Values)
            {
                if (property.IsHiddenProperty)
                    continue;
                var propertyInfo = property.GetPropertyInfo();
                if (propertyInfo.IsPasswordProperty)
                    results.Add(propertyInfo);
            }
            return results;
        }

        /// <summary>
        /// Get all Properties as PropertyInfo instances
        /// </summary>
        /// <param name="categoryFilter">Optional category filter</param>
        /// <param name="limitToCommonFields"></param>
        public List<PropertyInfo> GetAllPropertyNames(string categoryFilter = "", bool limitToCommonFields = false)
        {
            // PropertyInfo here is the descriptor type returned by GetPropertyInfo, not
            // System.Reflection.PropertyInfo; the reflection helpers below spell that one out.
            var results = new List<PropertyInfo>();
            foreach (RoyalPropertyBase property in RegisteredProperties.Values)
            {
                // The filters are applied in order: common-field limit, then hidden, then
                // category. An empty categoryFilter keeps every category.
                if (limitToCommonFields && !property.IsCommonField)
                    continue;
                if (property.IsHiddenProperty)
                    continue;
                if (categoryFilter != "" && property.Category != categoryFilter)
                    continue;
                results.Add(property.GetPropertyInfo());
            }
            // Sorted with the descriptor's comparison, so callers get a stable display order no
            // matter how the dictionary enumerates.
            results.Sort(PropertyInfo.CompareFunction);
            return results;
        }

        public int GetNumberOfAttributes()
        {
            // Counts raw entries, including the RoyalObjectType entry and any unregistered key, so
            // it can differ from the number of registered properties.
            return _keyValueStore.Count;
        }

        public string GetPropertyIsThereAValueByName(string name)
        {
            // Unknown names throw KeyNotFoundException from the indexer.
            RoyalPropertyBase p = RegisteredProperties[name];
            // An inheriting property reports whether the parent has a value, following the same
            // rule up the chain.
            if (PropertyInheritsFromParent(p) && ParentID != Guid.Empty)
            {
                return GetParent().GetPropertyIsThereAValueByName(p.Name);
            }
            // Only a non-empty stored string counts; the answer is the human-readable text of the
            // bool, not a bool.
            if (KeyValueStoreContainsKey(p.Name) && KeyValueStoreGet(p.Name).Length > 0)
            {
                return true.ToHumanReadableString();
            }
            return false.ToHumanReadableString();
        }

        public string GetPropertyValueByName(string name)
        {
            return GetPropertyValueByName(name, true);
        }

        public string GetPropertyValueByName(string name, bool includePasswordProperties)
        {
            RoyalPropertyBase p = RegisteredProperties[name];
            // The test is on the descriptor class, so protected values can be withheld from
            // callers that pass false.
            if (p is RoyalPasswordProperty && !includePasswordProperties)
            {
                return null;
            }
            return GetPropertyString(p);    
        }

        public bool IsModified()
        {
            return IsModified(false);
        }

        public virtual bool IsModified(bool includeSkippedProperties)
        {
            // True as soon as one recorded key counts. Skipped properties such as Modified only
            // count when includeSkippedProperties is true, and every recorded key must be
            // registered, or the indexer throws.
            if (LastSavedKeyValueStore != null)
            {
                foreach (string key in LastSavedKeyValueStore.Keys)
                {
                    if (includeSkippedProperties || !RegisteredProperties[key].SkipIsModifiedCheck)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public void KeyValueStoreAdd(string key, string value)
        {
            // Writes straight into the dictionary: no tracking, no stamp, no cache update;
            // Dictionary.Add throws ArgumentException if the key already exists.
            _keyValueStore.Add(key, value);
        }

        [Obsolete]
        public void KeyValueStoreChangeID(Guid id)
        {
            // Writes the ID directly, without the store cache update that KeyValueStoreSet makes,
            // and then drops the cached ID so the next read sees the new value.
            _keyValueStore[IDKey] = id.ToString();
            Reinitialize(RegisteredProperties[IDKey]);
        }

        public bool KeyValueStoreContainsKey(string key)
        {
            // Raw key test; inheritance and temporary mode are not considered.
            return _keyValueStore.ContainsKey(key);
        }

        public string KeyValueStoreGet(string key)
        {
            // Throws KeyNotFoundException when the key is absent; callers check with
            // KeyValueStoreContainsKey first.
            return _keyValueStore[key];
        }

        public Dictionary<string, string>.KeyCollection KeyValueStoreGetKeys()
        {
            return _keyValueStore.Keys;
        }

        public void KeyValueStoreSet(string key, string value)
        {
            // Changing the ID also has to move this object's entry in the store's object cache.
            // Both the old and the new text must parse as GUIDs, or new Guid throws
            // FormatException before anything is written.
            if (key == IDKey)
            {
                if (_keyValueStore.ContainsKey(IDKey))
                {
                    // The old GUID is read before it is overwritten, so the store can move its
                    // cache entry from the old ID to the new one.
                    var currentGuid = new Guid(_keyValueStore[IDKey]);
                    var newGuid = new Guid(value);

                    //Update Store Object cache
                    _royalStore.RoyalObjectCacheUpdateID(currentGuid, newGuid);
                }
            }
            _keyValueStore[key] = value;
        }

        public void RegisterProperty(RoyalPropertyBase property)
        {
            // A name that is already registered is left alone, so repeated constructor calls do
            // not throw.
            if (!RegisteredProperties.ContainsKey(property.Name))
                RegisteredProperties.Add(property.Name, property);

            var pProperty = property as RoyalPasswordProperty;
            if (pProperty != null)
            {
                // Password descriptors are added with Add, which throws ArgumentException if the
                // name is already present.
                RegisteredPasswordProperties.Add(pProperty.Name, pProperty);
            }
        }

        public void ReInitializeAllProperties()
        {
            // Clears the cache for every registered property; after copying raw values this makes
            // every read parse the new strings.
            foreach (RoyalPropertyBase p in RegisteredProperties.Values)
            {
                Reinitialize(p);
            }
        }

        internal virtual void Save(List<DocumentKeyValuePair> kvpList)
        {
            // Produces one pair per raw entry, including RoyalObjectType, each tagged with the
            // current ID as text.
            kvpList.AddRange(_keyValueStore.Select(kvp => new DocumentKeyValuePair
            {
                ObjectID = ID.ToString(),
                Key = kvp.Key,
                Value = kvp.Value
            }));
        }

        public virtual void SaveRtsz(XmlWriter xmlWriter, RoyalEventArgs e)
        {
            // Progress is raised once per object, before its element is written.
            e.Progress++;
            e.ProgressState = ProgressStates.Progress;
            Store.RaiseDocumentProgress(e);

            // The element name is the stored type text, so it must be a valid XML name, or the
            // XmlWriter throws.
            xmlWriter.WriteStartElement(_keyValueStore[RoyalObjectTypeKey]);

            // The type entry is left out of the child elements because it already names the
            // element.
            foreach (KeyValuePair<string, string> kvp in _keyValueStore.Where(kvp => kvp.Key != RoyalObjectTypeKey))
            {
                xmlWriter.WriteElementString(kvp.Key, kvp.Value);
            }

            xmlWriter.WriteEndElement();
        }

        public bool SetPropertyValueByName(string name, string value)
        {
            // Any failure returns false: an unknown name, a string the converter cannot parse, or
            // an exception from the setter or the encrypt handler.
            try
            {
                RoyalPropertyBase p = RegisteredProperties[name];
                SetPropertyValue(p, KeyValueStringConverter.StringToObject(value, p.Type));
                return true;
            }
            catch
            {
                return false;
            }
        }

        [Obsolete("Use UpdateSavedToDiskStatus")]
        public void ClearSavedToDiskStatus()
        {
            UpdateSavedToDiskStatus();
        }

        public virtual void UpdateSavedToDiskStatus()
        {
            // Forgets every recorded pre-change value, so IsModified turns false until the next
            // real change.
            LastSavedKeyValueStore = null;
        }

        /// <summary>
        /// Begins temporary mode in which all changes to this objects will not be saved to the document.
        /// Please call EndTemporaryMode to finish.
        /// </summary>
        /// <param name="initKeyValueStore">If true, additional storage is allocated for storing the changes temporarily</param>
        public void BeginTemporaryMode(bool initKeyValueStore = false)
        {
            // The flag is a single bool, so a nested Begin/End pair ends temporary mode for the
            // caller as well.
            TemporaryMode = true;
            // Without true, values from an earlier temporary session are still in
            // TemporaryKeyValueStore and are read again.
            if (initKeyValueStore)
            {
                TemporaryKeyValueStore = new Dictionary<string, string>();
            }
        }

        /// <summary>
        /// Ends temporary mode.
        /// </summary>
        /// <param name="clearKeyValueStore">If true, the TemporaryKeyValueStore element is deallocated.</param>
        public void EndTemporaryMode(bool clearKeyValueStore = false)
        {
            TemporaryMode = false;
            // Without true, the temporary values stay and show up again the next time temporary
            // mode begins.
            if (clearKeyValueStore)
                TemporaryKeyValueStore = null;
        }

        /// <summary>
        /// Sets the specified string value to the TemporaryKeyValueStore.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        public void SetTemporaryValue(string key, string value)
        {
            // Stores the raw string under the key with no conversion or encryption; reads in
            // temporary mode parse it with the property's type.
            TemporaryKeyValueStore[key] = value;
        }

        /// <summary>
        /// Sets the specified string values to the TemporaryKeyValueStore.
        /// </summary>
        /// <param name="keyValues"></param>
        public void SetTemporaryValues(Dictionary<string, string> keyValues)
        {
            // Copies entry by entry, so keys not present in keyValues keep their temporary values.
            foreach (var key in keyValues.Keys)
            {
                SetTemporaryValue(key, keyValues[key]);
            }
        }

        /// <summary>
        /// This action will be called in TemporaryMode.
        /// </summary>
        public void TemporaryAction(Action action)
        {
            // Temporary mode is ended on both paths, and the exception is rethrown unchanged. The
            // temporary dictionary is kept, so values set inside the action survive the call.
            try
            {
                BeginTemporaryMode();
                action();
            }
            catch (Exception)
            {
                EndTemporaryMode();
                throw;
            }
            EndTemporaryMode();
        }

        /// <summary>
        /// Gets the value that was generated by the function, that will be called in TemporaryMode.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="getterFunction"></param>
        /// <returns></returns>
        public T TemporaryGet<T>(Func<T> getterFunction)
        {
            // Same pattern as TemporaryAction; the value is produced while temporary mode is on
            // and returned after it has ended.
            T value;
            try
            {
                BeginTemporaryMode();
                value = getterFunction();
            }
            catch (Exception)
            {
                EndTemporaryMode();
                throw;
            }
            EndTemporaryMode();
            return value;
        }
        
        /// <summary>
        /// This method should be overridden in subclasses, that are not part of the TaltaBex
        /// and knows about DallaRex.
        /// </summary>
        /// <returns></returns>
        public virtual DallaRex GetDocument()
        {
            // Subclasses override this to supply their document directly; here it is the cached
            // parent walk.
            return Document;
        }

        
        public Guid GetNextObjectID()
        {
            // Example: the parent's children are [A, B, C]. For B this returns C; for C the loop
            // ends without a later child and returns Guid.Empty, as it does for an object without
            // a parent.
            if (ParentID == Guid.Empty)
                return Guid.Empty;
            List<RoyalBase> children = GetParent().GetChildren(false);
            bool foundSelf = false;
            foreach (RoyalBase child in children)
            {
                if (foundSelf)
                    return child.ID;
                if (child.ID == ID)
                    foundSelf = true;
            }
            return Guid.Empty;
        }

        public RoyalFolder GetParent()
        {
            // Parents are looked up by ID including the trashcan, so items inside the trash still
            // find their folder. An object that is not a RoyalFolder makes the cast throw
            // InvalidCastException.
            return (RoyalFolder) _royalStore.GetObjectByID(GetPropertyValue(_parentID), ObjectScopes.IncludeTrashcan);
        }

        /// <summary>
        /// Gets the Parent folders of this object
        /// </summary>
        /// <returns>List of royal folders with the first item as the papa</returns>
        public List<RoyalFolder> GetParentsRecursive()
        {
            // The nearest parent comes first and the top-most ancestor last.
            var parents = new List<RoyalFolder>();
            
            var self = this;
            RoyalFolder parentFolder;

            while((parentFolder = self.GetParent()) != null)
            {
                parents.Add(parentFolder);
                self = parentFolder;
            }

            return parents;
        }

        public Guid GetPrevObjectID()
        {
            if (ParentID == Guid.Empty)
                return Guid.Empty;
            List<RoyalBase> children = GetParent().GetChildren(false);
            Guid prev = Guid.Empty;
            foreach (RoyalBase child in children)
            {
                if (child.ID == ID)
                    return prev;
                prev = child.ID;
            }
            return Guid.Empty;
        }

        /// <summary>
        /// Used to determine if an object (this object being the start) is in a given folder.
        /// </summary>
        /// <param name="folder">folder to check in</param>
        /// <returns>true if in folder or in a child folder</returns>
        public bool IsInFolder(RoyalFolder folder)
        {
            // Only ancestors are compared, so a folder is not reported as being inside itself.
            var self = this;
            RoyalFolder parentFolder;

            while ((parentFolder = self.GetParent()) != null)
            {
                self = parentFolder;

                if (folder == self)
                    return true;
            }

            return false;
        }


        /// <summary>
        /// Checks if an item is within the trash
        /// </summary>
        /// <returns></returns>
        public bool IsInTrash()
        {
            // The trash folder itself is not "in the trash"; everything else is tested against its
            // document's trashcan.
            if (IsTrash) return false;

            var doc = GetDocument();
            return doc != null && IsInFolder(doc.Trashcan);
        }

        public List<RoyalLink> GetLinks(ObjectScopes objectScope = ObjectScopes.IncludeTrashcan)
        {
            // The store finds the links that target this object; by default links inside the
            // trashcan count too.
            return Store.GetLinksToObject(this, objectScope);
        }

        public void CopyAllPropertiesToObject(ref RoyalBase targetObject)
        {
            // Raw strings are copied with no conversion, encryption or change tracking. ID,
            // ParentID and ObjectSpecialUsage keep the target's own values, and keys found only in
            // the target stay as they are.
            foreach (var kv in _keyValueStore)
            {
                if (kv.Key == IDKey || kv.Key == ParentIDKey || kv.Key == ObjectSpecialUsageKey) //Never copy ObjectSpecial and ParentID
                    continue;

                if(targetObject._keyValueStore.ContainsKey(kv.Key))
                    targetObject._keyValueStore[kv.Key] = kv.Value;
                else
                    targetObject._keyValueStore.Add(kv.Key,kv.Value);
            }

            // The target's cache still holds its old parsed values, so it must be cleared after
            // the raw copy.
            targetObject.ReInitializeAllProperties();
        }

        public void CopyAllPropertiesToObjectForMerge(ref RoyalBase targetObject)
        {
            //Copy all property values (including specials like ObjSpecUse and ParentID)
            foreach (var kv in _keyValueStore.Where(kv => kv.Key != IDKey))
            {
                // Everything except the ID is taken from this object, including ParentID and
                // ObjectSpecialUsage, so the target moves to this object's parent.
                if (targetObject._keyValueStore.ContainsKey(kv.Key))
                    targetObject._keyValueStore[kv.Key] = kv.Value;
                else
                    targetObject._keyValueStore.Add(kv.Key, kv.Value);
            }

            //Remove Orphan values
            var orphanKeyList = new List<string>();
            // Keys are collected first and removed after the loop, because removing from a
            // Dictionary while enumerating its keys throws InvalidOperationException. A key is
            // kept only if this object has it too, so the target's ID stays as long as this object
            // stores an ID.
            foreach (var key in targetObject._keyValueStore.Keys)
            {
                if (!_keyValueStore.ContainsKey(key))
                    orphanKeyList.Add(key);
            }

            foreach (var key in orphanKeyList)
            {
                targetObject._keyValueStore.Remove(key);
            }

            // After the merge the target holds new raw strings, so its parsed cache is dropped.
            targetObject.ReInitializeAllProperties();
        }

        public virtual RoyalBase DuplicateObject(bool inculdeContainingObjects = true)
        {
            // The store builds an empty object of the same type by its type name, and the raw
            // values are copied onto it.
            RoyalBase newObj = _royalStore.CreateNewRoyalObjectByName(ObjectType);
            CopyAllPropertiesToObject(ref newObj);
            // The copy keeps ParentID empty, so GiveNewIdentity gives it a fresh ID, no parent, no
            // special usage and a new Modified stamp.
            newObj.GiveNewIdentity();
            newObj.Created = DateTime.Now;
            newObj.CreatedBy = _royalStore.CurrentUser.Login;
            // The duplicate is added to the document's trashcan before it is returned.
            GetDocument().Trashcan.Add(newObj, Guid.Empty, true, false);
            return newObj;
        }

        public virtual void GiveNewIDAfterMove(DallaRex sourceDoc, bool fixReferenceIds, IEnumerable<RoyalBase> objectReferences, Guid newParentID, out HashSet<DallaRex> docsToSave)
        {
            // Starts as an empty set, so callers get an empty result when references are not
            // fixed.
            docsToSave = new HashSet<DallaRex>();

            Guid oldObjKey = ID;
            Guid newObjKey = Guid.NewGuid();

            ID = newObjKey;
            // Going through the ParentID setter also clears the cached documents of this object
            // and of its descendants, if it is a folder.
            ParentID = newParentID;

            //Add deleted ID only in source document
            sourceDoc.AddDeletedObjectId(oldObjKey);

            if (fixReferenceIds)
            {
                // Objects that referenced the old ID are pointed at the new one, and the store
                // reports which documents changed and must be saved.
                docsToSave = Store.FixObjectsAfterMove(objectReferences, oldObjKey, newObjKey);
            }
        }

        private void GiveNewIdentity()
        {
            // The ID is replaced first, so the following writes already belong to the new
            // identity.
            ID = Guid.NewGuid();
            ParentID = Guid.Empty;
            ObjectSpecialUsage = String.Empty;
            Modified = DateTime.Now;
            ModifiedBy = _royalStore.CurrentUser.Login;
        }

        #endregion
        #region Reflection
        private System.Reflection.PropertyInfo GetPropertyInfo(string propertyName)
        {
            // Looks up a public property of the runtime type by name, so subclass properties can
            // be found as well.
            return GetType().GetProperty(propertyName);
        }

        public T GetPropertyValue<T>(string propertyName, T defaultValue = default(T))
        {
            System.Reflection.PropertyInfo propertyInfo = GetPropertyInfo(propertyName);
            try
            {
                // Example: GetPropertyValue<string>("Name") returns Name;
                // GetPropertyValue<int>("Name") fails the cast and returns 0; an unknown name
                // returns defaultValue.
                if (propertyInfo != null && propertyInfo.CanRead)
                    return (T)propertyInfo.GetValue(this, null);
            }
            catch (Exception)
            {
            }

            return defaultValue;
        }

        public T GetTempPropertyValue<T>(string propertyName, T defaultValue = default(T)) 
        {
            // Reads inside temporary mode, so temporary values win over saved ones.
            return TemporaryGet(() => GetPropertyValue(propertyName, defaultValue));
        }

        public bool SetPropertyValue(string propertyName, object aValue)
        {
            System.Reflection.PropertyInfo propertyInfo = GetPropertyInfo(propertyName);
            try
            {
                // Returns true only when a public writable property exists and its setter did not
                // throw; every failure returns false.
                if (propertyInfo != null && propertyInfo.CanWrite)
                {
                    propertyInfo.SetValue(this, aValue, null);
                    return true;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }

        public void SetTempPropertyValue(string propertyName, object aValue)
        {
            // Writes inside temporary mode, so the value lands in TemporaryKeyValueStore rather
            // than in the saved store.
            TemporaryAction(() => SetPropertyValue(propertyName, aValue));
        }

        public void TransferPropertyValueToTempStore(string propertyName)
        {
            // Reads the current value through reflection and writes it back in temporary mode,
            // copying it into the temporary store. Temporary mode is off afterwards, even if it
            // was on before the call.
            SetTempPropertyValue(propertyName, GetPropertyValue<object>(propertyName, null));
        }
        #endregion
	    #region RoyalObjectStore.VerifyChanges Helpers
		public DisplayRow GetDisplayRow()
        {
            // A new row is filled by the virtual method, so subclasses decide the type-specific
            // columns.
            var newRow = new DisplayRow();
            FillInDisplayRowDataForList(ref newRow);
            return newRow;
        }

        internal virtual void FillInDisplayRowDataForList(ref DisplayRow newRow)
        {
            // Most text columns come from ListInfo members, which return empty strings here and
            // are overridden per type.
            newRow.Name = Name;
            newRow.URI = ListInfoURIString;
            newRow.Port = ListInfoPortString;
            newRow.PhysicalAddress = ListInfoPhysicalAddressString;
            newRow.Description = Description;
            newRow.ObjectType = ListInfoObjectType;
            newRow.IsConnected = ListInfoConnectedState;
            // GetParent is a store lookup by ID and is called again for each column that needs it.
            newRow.ParentFolder = (GetParent() == null) ? string.Empty : GetParent().Name;
            newRow.Path = (GetParent() == null) ? string.Empty : GetParent().ListInfoPath;
            // Credential columns come from the Effective properties, which resolve the object's
            // credential mode.
            newRow.UserName = EffectiveUsername;
            newRow.HasPassword = EffectiveHasPassword;
            newRow.HasPrivateKeyFile = ListInfoHasPrivateKeyFile;
            newRow.AutomaticLogon = ListInfoAutomaticLogon;

            newRow.ConnectTaskName = ListInfoConnectTask;
            newRow.DisconnectTaskName = ListInfoDisconnectTask;
            
            newRow.UseConnectTaskFromParent = ListInfoUseConnectTaskFromParent;
            newRow.UseDisconnectTaskFromParent = ListInfoUseDisconnectTaskFromParent;
            newRow.UseCredentialFromParent = ListInfoUseCredentialFromParent;
            newRow.UseKeySequenceFromParent = ListInfoUseKeySequenceFromParent;

            newRow.HasKeySequenceTask = ListInfoHasKeySequenceTask;
            newRow.KeySequenceTaskName = ListInfoKeySequenceTaskName;

            newRow.IsDefault = ListInfoIsDefault;

            newRow.IsTemplate = ListInfoIsTemplate;

            newRow.HasCustomIcon = ListInfoHasCustomIcon;

            newRow.HasAutoFill = ListInfoHasAutoFill;

            newRow.Plugin = ListInfoPluginId;

            newRow.ConnectionWindowMode = ListInfoConnectionWindowMode;

            newRow.HasManagementEndpoint = ListInfoHasManagementEndpoint;
            newRow.ManagementEndpointName = ListInfoManagementEndpointName;

            newRow.HasSecureGatway = ListInfoHasSecureGateway;
            newRow.SecureGatewayName = ListInfoSecureGatewayName;
            newRow.SecureGatewayUsage = ListInfoSecureGatewayUsage;

            // Only custom fields 1 to 10 go into the row; fields 11 to 20 are protected and are
            // left out.
            newRow.CustomField1 = CustomField1;
            newRow.CustomField2 = CustomField2;
            newRow.CustomField3 = CustomField3;
            newRow.CustomField4 = CustomField4;
            newRow.CustomField5 = CustomField5;
            newRow.CustomField6 = CustomField6;
            newRow.CustomField7 = CustomField7;
            newRow.CustomField8 = CustomField8;
            newRow.CustomField9 = CustomField9;
            newRow.CustomField10 = CustomField10;

            newRow.CreatedBy = CreatedBy;
            newRow.Created = Created;
            newRow.ModifiedBy = ModifiedBy;
            newRow.Modified = Modified;

            // The ID goes into the row as text.
            newRow.ID = ID.ToString();
            
            newRow.IsFavorite = ListInfoIsFavorite;
            newRow.UsePluginDashboardSettings = ListInfoUsePluginDashboardSettings;
            newRow.ConnectionType = ListInfoConnectionType;        
        }

        /// <summary>
        /// The ListInfo defaults below return empty text and are overridden by subclasses;
        /// ListInfoObjectType, ListInfoHasCustomIcon and ListInfoIsFavorite compute real values
        /// here.
        /// </summary>
        protected virtual string ListInfoURIString
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoPortString
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoPhysicalAddressString
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoConnectedState
        {
            get { return string.Empty; }
        }
       
        protected virtual string ListInfoDisconnectTask
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoConnectTask
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoKeySequenceTaskName
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoUseConnectTaskFromParent
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoUseDisconnectTaskFromParent
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoHasKeySequenceTask
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoUseKeySequenceFromParent
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoAutomaticLogon
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoPassword
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoHasPrivateKeyFile
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoHasPrivateKeyContent
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoUserName
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoObjectType
        {
            // Defaults to the full type name, so every object shows a type column.
            get { return ObjectTypeFull; }
        }

        protected virtual string ListInfoUseCredentialFromParent
        {
            get { return string.Empty; }
        }

        protected virtual string ListInfoIsDefault { get { return string.Empty; } }

        protected virtual  string ListInfoIsTemplate { get { return string.Empty; } }

        /// <summary>
        /// Human-readable form of HasCustomImage.
        /// </summary>
        protected virtual string ListInfoHasCustomIcon { get { return HasCustomImage.ToHumanReadableString(); } }

        protected virtual  string ListInfoPluginId { get { return string.Empty; } }

        protected virtual  string ListInfoHasManagementEndpoint { get { return string.Empty; } }

        protected virtual  string ListInfoManagementEndpointName { get { return string.Empty; } }

        protected virtual  string ListInfoHasSecureGateway { get { return string.Empty; } }

        protected virtual  string ListInfoSecureGatewayName { get { return string.Empty; } }

        protected virtual  string ListInfoSecureGatewayUsage { get { return string.Empty; } }

        protected virtual  string ListInfoHasAutoFill { get { return string.Empty; } }

        protected virtual string ListInfoIsFavorite
        {
            // Reads the Favorite accessor, so it follows the user-configuration setting when the
            // document uses one.
            get { return Favorite.ToHumanReadableString(); }
        }

        protected virtual string ListInfoConnectionWindowMode { get { return string.Empty; } }

        protected virtual string ListInfoUsePluginDashboardSettings { get { return string.Empty; } }

        protected virtual string ListInfoConnectionType { get { return string.Empty; } }

        public string ListInfoPath
        {
            // Example: a document "Doc" holding folder "Servers" holding "Web" gives
            // "Doc/Servers/Web"; an object without a parent gives just its own name.
            get { return GetParent() == null ? Name : GetParent().ListInfoPath + "/" + Name; }
        }
        #endregion
        #region Effective Connection Data

        #region GetEffectiveCredential() Helper functions

        public CredentialInfo GetEffectiveCredential(bool forceCallback = false, string credentialSearchName = "")
        {
            // Default result: empty fields and a false last argument. It is returned when nothing
            // resolves.
            var retval = new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, false);
            var eventArgs = new RoyalEventArgs(this) { SelectedCredential = Guid.Empty, CredentialIDs = new List<Guid>() };

            // A non-empty credentialSearchName skips the object's own settings and goes straight
            // to the name search.
            if (credentialSearchName == string.Empty)
            {
                #region Try to get credential from current object
                // The type tests run in this order and the first match wins, so the more specific
                // connection types are checked before RoyalConnection and RoyalObject.
                if (this is RoyalSSHConnection)
                {
                    var sshConnection = (RoyalSSHConnection)this;
                    switch (sshConnection.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: //Use SSH Credentials
                            // An empty credential key file falls back to the connection's
                            // PrivateKeyPath, and the passphrase falls back the same way.
                            var keyFileToUse = sshConnection.CredentialKeyFile;
                            if (string.IsNullOrEmpty(keyFileToUse))
                            {
                                keyFileToUse = sshConnection.PrivateKeyPath;
                            }

                            var passPhraseToUse = sshConnection.CredentialPassphrase;
                            if (string.IsNullOrEmpty(passPhraseToUse))
                            {
                                passPhraseToUse = sshConnection.Passphrase;
                            }

                            // Key mode 0 returns the key file path and no key content; mode 1
                            // returns the key content and an empty path; any other mode returns
                            // neither.
                            return new CredentialInfo(
                                GetUsernameForConnection(sshConnection.CredentialUsername),
                                sshConnection.CredentialPassword,
                                sshConnection.CredentialKeyMode == 0 ? keyFileToUse : string.Empty,
                                sshConnection.CredentialKeyMode == 1 ? sshConnection.CredentialKeyContent : null,
                                passPhraseToUse,
                                Guid.Empty, false);

                        case CredentialModes.UseFromDocument: //Use saved Credentials
                            // The referenced credential is looked up outside the trashcan; if it
                            // is missing, the break leads to the empty default.
                            var savedCred = Store.GetObjectByID(sshConnection.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                var retCredInfo = new CredentialInfo(savedCred);
                                retCredInfo.Username = GetUsernameForConnection(retCredInfo.Username); //Strip Domain from username
                                return retCredInfo;
                            }
                            break;

                        case CredentialModes.UseFromStore: //Use advanced Credentials
                            // Only the name is recorded here; the search after this block does the
                            // lookup.
                            credentialSearchName = sshConnection.CredentialName;
                            break;
                    }
                }
                else if (this is RoyalFileTransferConnection)
                {
                    // Same resolution as for SSH, using the file transfer connection's own key
                    // path and passphrase as fallbacks.
                    var ftpConnection = (RoyalFileTransferConnection)this;
                    switch (ftpConnection.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: //Use SSH Credentials
                            var keyFileToUse = ftpConnection.CredentialKeyFile;
                            if (string.IsNullOrEmpty(keyFileToUse))
                            {
                                keyFileToUse = ftpConnection.PrivateKeyPath;
                            }

                            var passPhraseToUse = ftpConnection.CredentialPassphrase;
                            if (string.IsNullOrEmpty(passPhraseToUse))
                            {
                                passPhraseToUse = ftpConnection.Passphrase;
                            }

                            return new CredentialInfo(
                                GetUsernameForConnection(ftpConnection.CredentialUsername),
                                ftpConnection.CredentialPassword,
                                ftpConnection.CredentialKeyMode == 0 ? keyFileToUse : string.Empty,
                                ftpConnection.CredentialKeyMode == 1 ? ftpConnection.CredentialKeyContent : null,
                                passPhraseToUse,
                                Guid.Empty,
                                false);

                        case CredentialModes.UseFromDocument: //Use saved Credentials
                            var savedCred = Store.GetObjectByID(ftpConnection.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                var retCredInfo = new CredentialInfo(savedCred);
                                retCredInfo.Username = GetUsernameForConnection(retCredInfo.Username); //Strip Domain from username
                                return retCredInfo;
                            }
                            break;

                        case CredentialModes.UseFromStore: //Use advanced Credentials
                            credentialSearchName = ftpConnection.CredentialName;
                            break;
                    }
                }
                else if (this is RoyalConnection)
                {
                    var conn = (RoyalConnection)this;
                    switch (conn.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: //Use own Credentials
                            // Plain connections use their credential key file and passphrase with
                            // no fallback.
                            return new CredentialInfo(
                                GetUsernameForConnection(conn.CredentialUsername),
                                conn.CredentialPassword,
                                conn.CredentialKeyMode == 0 ? conn.CredentialKeyFile : string.Empty,
                                conn.CredentialKeyMode == 1 ? conn.CredentialKeyContent : null,
                                conn.CredentialPassphrase,
                                Guid.Empty,
                                false);

                        case CredentialModes.UseFromDocument: //Use saved Credentials
                            var savedCred = Store.GetObjectByID(conn.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                // For RoyalConnection and its subclasses, the credential's
                                // username goes through GetUsernameForConnection, which can strip
                                // the domain.
                                var retCredInfo = new CredentialInfo(savedCred);
                                retCredInfo.Username = GetUsernameForConnection(retCredInfo.Username); //Strip Domain from username
                                return retCredInfo;
                            }
                            break;

                        case CredentialModes.UseFromStore: //Use advanced credentials
                            credentialSearchName = conn.CredentialName;
                            break;
                    }
                }
                else if (this is RoyalObject)
                {
                    var pluginObj = (RoyalObject)this;
                    switch (pluginObj.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: //Use own Credentials
                            // For other RoyalObject types the username is returned as stored, with
                            // no domain handling.
                            return new CredentialInfo(
                                pluginObj.CredentialUsername,
                                pluginObj.CredentialPassword,
                                pluginObj.CredentialKeyMode == 0 ? pluginObj.CredentialKeyFile : string.Empty,
                                pluginObj.CredentialKeyMode == 1 ? pluginObj.CredentialKeyContent : null,
                                pluginObj.CredentialPassphrase,
                                Guid.Empty,
                                false);

                        case CredentialModes.UseFromDocument: //Use saved Credentials
                            var savedCred = Store.GetObjectByID(pluginObj.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return new CredentialInfo(savedCred);
                            }
                            break;

                        case CredentialModes.UseFromStore: //Use advanced credentials
                            credentialSearchName = pluginObj.CredentialName;
                            break;
                    }
                }
                else if (this is RoyalCommandTask)
                {
                    var task = (RoyalCommandTask)this;
                    switch (task.CredentialMode)
                    {
                        // Manually entered task credentials are kept in retval; the search name
                        // stays empty, so retval is returned right after this block.
                        case CredentialModes.UseSpecified: retval = new CredentialInfo(task.CredentialUsername, task.CredentialPassword, string.Empty, null, string.Empty, Guid.Empty, false); break;
                        case CredentialModes.UseFromDocument:
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return new CredentialInfo(savedCred);
                            }
                            break;
                        case CredentialModes.UseFromStore: credentialSearchName = task.CredentialName; break;
                    }
                }
                else if (this is RoyalKeySequenceTask)
                {
                    var task = (RoyalKeySequenceTask)this;
                    switch (task.CredentialMode)
                    {
                        // Key sequence tasks, management endpoints and secure gateways use
                        // CredentialModeEnum: Manually, Automatically (by ID) and ByNameKeyword
                        // (by name).
                        case CredentialModeEnum.Manually: retval = new CredentialInfo(task.CredentialUsername, task.CredentialPassword, string.Empty, null, string.Empty, Guid.Empty, false); break;
                        case CredentialModeEnum.Automatically:
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return new CredentialInfo(savedCred);
                            }
                            break;
                        case CredentialModeEnum.ByNameKeyword: credentialSearchName = task.CredentialName; break;
                    }
                }
                else if (this is RoyalManagementEndpoint)
                {
                    var endpoint = (RoyalManagementEndpoint) this;
                    switch (endpoint.RoyalServerCredentialMode)
                    {
                        case CredentialModeEnum.Manually: retval = new CredentialInfo(endpoint.RoyalServerUsername, endpoint.RoyalServerPassword, string.Empty, null, string.Empty, Guid.Empty, false); break;
                        case CredentialModeEnum.Automatically:
                            var savedCred = Store.GetObjectByID(endpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return new CredentialInfo(savedCred);
                            }
                            break;
                        case CredentialModeEnum.ByNameKeyword: credentialSearchName = endpoint.RoyalServerCredentialName; break;
                    }
                }
                else if (this is RoyalSecureGateway)
                {
                    var gateway = (RoyalSecureGateway) this;
                    switch (gateway.SecureGatewayCredentialMode)
                    {
                        case CredentialModeEnum.Manually: retval = new CredentialInfo(gateway.SecureGatewayUsername, gateway.SecureGatewayPassword, string.Empty, null, string.Empty, Guid.Empty, false); break;
                        case CredentialModeEnum.Automatically:
                            var savedCred = Store.GetObjectByID(gateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return new CredentialInfo(savedCred);
                            }
                            break;
                        case CredentialModeEnum.ByNameKeyword: credentialSearchName = gateway.SecureGatewayCredentialName; break;
                    }
                }
                #endregion
            }

            // this has been set in an earlier step     
            if (credentialSearchName == string.Empty)
                return retval;

            // Only RoyalCredential objects outside the trashcan whose name matches are candidates;
            // the count decides whether to prompt.
            var searchResults = (from srItem in Store.GetObjectsByName(credentialSearchName, ObjectScopes.ExcludeTrashcan).OfType<RoyalCredential>() select srItem).ToList();

            switch (searchResults.Count)
            {
                case 0: // No creds found
                    // With no match the store raises the credential prompt with NoCredFound and an
                    // empty ID list.
                    eventArgs.PromptReason = PromptReasons.NoCredFound;
                    Store.RaiseMultipleCredentials(eventArgs);
                    if (eventArgs.Cancel == false)
                    {
                        // A chosen credential ID is resolved; if that lookup fails, the break
                        // leads to the empty result at the end.
                        if (eventArgs.SelectedCredential != Guid.Empty)
                        {
                            var savedCred = Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                var retCredInfo = new CredentialInfo(savedCred);
                                retCredInfo.Username = GetUsernameForConnection(retCredInfo.Username); //Strip domain from Username
                                return retCredInfo;
                            }
                        }
                        else return new CredentialInfo(eventArgs.SelectedUsername, eventArgs.SelectedPassword, string.Empty, null, string.Empty, Guid.Empty, false);
                    }
                    else return new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true);
                    break;
                case 1:
                    // A single match is used directly unless forceCallback asks for the prompt
                    // anyway, which then lists just that one ID.
                    if (forceCallback)
                    {
                        eventArgs.PromptReason = PromptReasons.Forced;
                        foreach (var cred in searchResults)
                        {
                            eventArgs.CredentialIDs.Add(cred.ID);
                        }
                        Store.RaiseMultipleCredentials(eventArgs);

                        if (eventArgs.Cancel == false)
                        {
                            if (eventArgs.SelectedCredential != Guid.Empty)
                            {
                                var savedCred = Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                                if (savedCred != null)
                                {
                                    var retCredInfo = new CredentialInfo(savedCred);
                                    retCredInfo.Username = GetUsernameForConnection(retCredInfo.Username); //Strip domain from Username
                                    return retCredInfo;
                                }

                            }
                            else return new CredentialInfo(eventArgs.SelectedUsername, eventArgs.SelectedPassword, string.Empty, null, string.Empty, Guid.Empty, false);
                        }
                        else return new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true);
                    }
                    else
                    {
                        // OfType never yields null, so the single match is always used here.
                        var savedCred = searchResults[0];
                        if (savedCred != null)
                        {
                            var retCredInfo = new CredentialInfo(savedCred);
                            retCredInfo.Username = GetUsernameForConnection(retCredInfo.Username); //Strip domain from Username
                            return retCredInfo;
                        }
                    }
                    break;
                default:
                    // Several matches always prompt, with every match's ID in CredentialIDs.
                    eventArgs.PromptReason = PromptReasons.MultipleCredsFound;
                    foreach (var cred in searchResults)
                    {
                        eventArgs.CredentialIDs.Add(cred.ID);
                    }
                    Store.RaiseMultipleCredentials(eventArgs);

                    if (eventArgs.Cancel == false)
                    {
                        if (eventArgs.SelectedCredential != Guid.Empty)
                        {
                            var savedCred = Store.GetObjectByID(eventArgs.SelectedCredential, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                var retCredInfo = new CredentialInfo(savedCred);
                                retCredInfo.Username = GetUsernameForConnection(retCredInfo.Username); //Strip domain from Username
                                return retCredInfo;
                            }
                        }
                        else return new CredentialInfo(eventArgs.SelectedUsername, eventArgs.SelectedPassword, string.Empty, null, string.Empty, Guid.Empty,false);
                    }
                    else return new CredentialInfo(string.Empty, string.Empty, string.Empty, null, string.Empty, Guid.Empty, true);
                    break;
            }
            // Reached only when a selected credential ID could not be resolved; retval is still
            // the empty CredentialInfo built at the top.
            return retval;
        }

        private string GetUsernameForConnection(String userName)
        {
            // Only RoyalConnection objects can strip the domain; every other type returns the
            // username unchanged.
            var conn = this as RoyalConnection;
            if (conn == null)
                return userName;
            if (conn.CredentialOmitDomain == false)
                return userName;
            // The extension method reduces the string to its username part, as the "Strip Domain"
            // call sites expect.
            return userName.GetUsernameFromString();
        }

        #endregion

        public String EffectiveUsername
        {
            get
            {
                #region if this is a RoyalConnection
                // Each type branch mirrors GetEffectiveCredential but returns only the username,
                // and returns an empty string when a referenced credential is missing.
                if (this is RoyalConnection)
                {
                    var conn = (RoyalConnection)this;
                    switch (conn.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return GetUsernameForConnection(conn.CredentialUsername);

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            var savedCred = Store.GetObjectByID(conn.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            return GetUsernameForConnection((savedCred == null) ? string.Empty : savedCred.UserName);

                        case CredentialModes.UseFromStore: // Advanced Credential
                            // Here the name lookup takes the single object GetObjectByName
                            // returns; there is no prompt for several matches, unlike
                            // GetEffectiveCredential.
                            var savedAdvCred = Store.GetObjectByName(conn.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            return GetUsernameForConnection((savedAdvCred == null) ? string.Empty : savedAdvCred.UserName);

                        // Credential modes not handled above yield an empty username.
                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                #endregion
                else if (this is RoyalObject)
                {
                    // RoyalObject usernames are returned as stored, with no domain stripping.
                    var pluginObj = (RoyalObject)this;
                    switch (pluginObj.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return pluginObj.CredentialUsername;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            var savedCred = Store.GetObjectByID(pluginObj.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.UserName;
                            }
                            return string.Empty;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(pluginObj.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.UserName;
                            }
                            return string.Empty;

                        default:
                            return string.Empty;
                    }
                }
                else if (this is RoyalCommandTask)
                {
                    var task = (RoyalCommandTask)this;
                    switch (task.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return task.CredentialUsername;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.UserName;
                            }
                            return string.Empty;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(task.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.UserName;
                            }
                            return string.Empty;

                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                else if (this is RoyalKeySequenceTask)
                {
                    var task = (RoyalKeySequenceTask) this;
                    switch (task.CredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return task.CredentialUsername;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.UserName;
                            }
                            return string.Empty;

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(task.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.UserName;
                            }
                            return string.Empty;

                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                else if (this is RoyalManagementEndpoint)
                {
                    var endpoint = (RoyalManagementEndpoint) this;
                    switch (endpoint.RoyalServerCredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return endpoint.RoyalServerUsername;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            var savedCred = Store.GetObjectByID(endpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.UserName;
                            }
                            return string.Empty;

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(endpoint.RoyalServerCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.UserName;
                            }
                            return string.Empty;

                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                else if (this is RoyalSecureGateway)
                {
                    var gateway = (RoyalSecureGateway)this;
                    switch (gateway.SecureGatewayCredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return gateway.SecureGatewayUsername;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            var savedCred = Store.GetObjectByID(gateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.UserName;
                            }
                            return string.Empty;

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(gateway.SecureGatewayCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.UserName;
                            }
                            return string.Empty;

                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                else if (this is RoyalCredential)
                {
                    // A credential reports its own username.
                    return ((RoyalCredential)this).UserName;
                }
                return String.Empty;
            }
        }

        public String EffectiveHasPassword
        {
            get
            {
                // Returns human-readable true or false text from the matching object's
                // ListInfoPassword, or false text when a referenced credential is missing or the
                // mode is not handled.
                if (this is RoyalObject)
                {
                    var pluginObj = (RoyalObject)this;
                    switch (pluginObj.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return pluginObj.ListInfoPassword;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            var savedCred = Store.GetObjectByID(pluginObj.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(pluginObj.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        default:
                            return false.ToHumanReadableString();
                    }
                }
                else if (this is RoyalCommandTask)
                {
                    var task = (RoyalCommandTask)this;
                    switch (task.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return task.ListInfoPassword;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(task.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        default:
                            // Compatibility mode
                            return false.ToHumanReadableString();
                    }
                }
                else if (this is RoyalKeySequenceTask)
                {
                    var task = (RoyalKeySequenceTask)this;
                    switch (task.CredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return task.ListInfoPassword;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(task.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        default:
                            // Compatibility mode
                            return false.ToHumanReadableString();
                    }
                }
                else if (this is RoyalManagementEndpoint)
                {
                    var endpoint = (RoyalManagementEndpoint)this;
                    switch (endpoint.RoyalServerCredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return endpoint.ListInfoPassword;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            var savedCred = Store.GetObjectByID(endpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(endpoint.RoyalServerCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        default:
                            // Compatibility mode
                            return false.ToHumanReadableString();
                    }
                }
                else if (this is RoyalSecureGateway)
                {
                    var gateway = (RoyalSecureGateway)this;
                    switch (gateway.SecureGatewayCredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return gateway.ListInfoPassword;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            var savedCred = Store.GetObjectByID(gateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(gateway.SecureGatewayCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.ListInfoPassword;
                            }
                            return false.ToHumanReadableString();

                        default:
                            // Compatibility mode
                            return false.ToHumanReadableString();
                    }
                }

                else if (this is RoyalCredential)
                {
                    // A credential reports through its own ListInfoPassword.
                    return ((RoyalCredential)this).ListInfoPassword;
                }

                return false.ToHumanReadableString();
            }
        }


        /// <summary>
        /// Gets the password for the connection.
        /// </summary>
        public String EffectivePassword
        {
            get
            {
                // Each branch returns the password from the object or from the referenced
                // credential, and an empty string when nothing resolves.
                if (this is RoyalObject)
                {
                    var pluginObj = (RoyalObject)this;
                    switch (pluginObj.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return pluginObj.CredentialPassword;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            // A credential from another document yields an empty string while that
                            // document is locked down; a credential in the same document is always
                            // returned.
                            var savedCred = Store.GetObjectByID(pluginObj.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedCred == null || (GetDocument() != savedCred.GetDocument() && savedCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedCred.Password;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            // Same lockdown rule for a credential found by name.
                            var savedAdvCred = Store.GetObjectByName(pluginObj.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedAdvCred == null || (GetDocument() != savedAdvCred.GetDocument() && savedAdvCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedAdvCred.Password;
                        default:
                            return string.Empty;
                    }
                }
                else if (this is RoyalCommandTask)
                {
                    var task = (RoyalCommandTask)this;
                    switch (task.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return task.CredentialPassword;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            // Command tasks apply the same lockdown rule for credentials found by
                            // ID or by name.
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedCred == null || (GetDocument() != savedCred.GetDocument() && savedCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedCred.Password;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(task.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedAdvCred == null || (GetDocument() != savedAdvCred.GetDocument() && savedAdvCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedAdvCred.Password;
                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                else if (this is RoyalKeySequenceTask)
                {
                    var task = (RoyalKeySequenceTask) this;
                    switch (task.CredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return task.CredentialPassword;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            // Key sequence tasks apply the same lockdown rule.
                            var savedCred = Store.GetObjectByID(task.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedCred == null || (GetDocument() != savedCred.GetDocument() && savedCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedCred.Password;

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(task.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedAdvCred == null || (GetDocument() != savedAdvCred.GetDocument() && savedAdvCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedAdvCred.Password;
                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                else if (this is RoyalManagementEndpoint)
                {
                    var endpoint = (RoyalManagementEndpoint) this;
                    switch (endpoint.RoyalServerCredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return endpoint.RoyalServerPassword;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            // Management endpoints return the referenced credential's password
                            // whenever the credential is found.
                            var savedCred = Store.GetObjectByID(endpoint.RoyalServerCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

                            return (savedCred == null) ? string.Empty : savedCred.Password;

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(endpoint.RoyalServerCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                     
                            return (savedAdvCred == null) ? string.Empty : savedAdvCred.Password;

                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                else if (this is RoyalSecureGateway)
                {
                    var gateway = (RoyalSecureGateway) this;
                    switch (gateway.SecureGatewayCredentialMode)
                    {
                        case CredentialModeEnum.Manually: // Credentials stored inside the Connection
                            return gateway.SecureGatewayPassword;

                        case CredentialModeEnum.Automatically: // Saved Credentials
                            // Secure gateways return the referenced credential's password whenever
                            // the credential is found.
                            var savedCred = Store.GetObjectByID(gateway.SecureGatewayCredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

                            return (savedCred == null) ? string.Empty : savedCred.Password;

                        case CredentialModeEnum.ByNameKeyword: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(gateway.SecureGatewayCredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

                            return (savedAdvCred == null) ? string.Empty : savedAdvCred.Password;

                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }

                else if (this is RoyalCredential)
                {
                    return ((RoyalCredential)this).Password;
                }

                return string.Empty;
            }
        }

        #region EffectivePrivateKey

        /// <summary>
        /// Gets the keymode for the connection.
        /// </summary>
        public int EffectiveKeyMode
        {
            get
            {
                #region if this is a RoyalObject
                // The key mode drives which of EffectiveKeyFile and EffectiveKeyContent applies; 0
                // is returned whenever nothing resolves.
                if (this is RoyalObject)
                {
                    var conn = (RoyalObject)this;
                    switch (conn.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            return conn.CredentialKeyMode;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            var savedCred = Store.GetObjectByID(conn.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.PrivateKeyMode;
                            }
                            return 0;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(conn.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.PrivateKeyMode;
                            }
                            return 0;

                        default:
                            // Compatibility mode
                            return 0;
                    }
                }
                #endregion
                #region if this is a RoyalCredential
                else if (this is RoyalCredential)
                {
                    return ((RoyalCredential)this).PrivateKeyMode;
                }
                #endregion

                return 0;
            }
        }

        /// <summary>
        /// Gets the private key for the connection.
        /// </summary>
        public string EffectiveKeyFile
        {
            get
            {
                #region if this is a RoyalObject
                if (this is RoyalObject)
                {
                    var conn = (RoyalObject)this;
                    switch (conn.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            // SSH and file transfer connections fall back from the credential key
                            // file to their own PrivateKeyPath; other objects use the credential
                            // key file only.
                            var keyFileToUse = string.Empty;
                            var sshConnection = this as RoyalSSHConnection;
                            var ftpConnection = this as RoyalFileTransferConnection;
                            if (sshConnection != null)
                            {
                                keyFileToUse = sshConnection.CredentialKeyFile;
                                if(string.IsNullOrEmpty(keyFileToUse))
                                {
                                    keyFileToUse = sshConnection.PrivateKeyPath;
                                }
                            }
                            else if(ftpConnection != null)
                            {
                                keyFileToUse = ftpConnection.CredentialKeyFile;
                                if (string.IsNullOrEmpty(keyFileToUse))
                                {
                                    keyFileToUse = ftpConnection.PrivateKeyPath;
                                }
                            }
                            else
                            {
                                keyFileToUse = conn.CredentialKeyFile;
                            }
                            return keyFileToUse;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            // For a referenced credential the credential's private key path is
                            // returned.
                            var savedCred = Store.GetObjectByID(conn.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.PrivateKeyPath;
                            }
                            return string.Empty;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(conn.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.PrivateKeyPath;
                            }
                            return string.Empty;

                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                #endregion
                #region if this is a RoyalCredential
                // A credential reports its own key path.
                if (this is RoyalCredential)
                {
                    return ((RoyalCredential)this).PrivateKeyPath;
                }
                #endregion

                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the private key for the connection.
        /// </summary>
        public byte[] EffectiveKeyContent
        {
            get
            {
                #region if this is a RoyalObject
                if (this is RoyalObject)
                {
                    var conn = (RoyalObject) this;
                    switch (conn.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            // Key content returns null, not an empty array, when nothing resolves.
                            return conn.CredentialKeyContent;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            var savedCred = Store.GetObjectByID(conn.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedCred != null)
                            {
                                return savedCred.PrivateKeyContent;
                            }
                            return null;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(conn.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            if (savedAdvCred != null)
                            {
                                return savedAdvCred.PrivateKeyContent;
                            }
                            return null;

                        default:
                            // Compatibility mode
                            return null;
                    }
                }
                #endregion
                #region if this is a RoyalCredential
                if (this is RoyalCredential)
                {
                    return ((RoyalCredential)this).PrivateKeyContent;
                }
                #endregion

                return null;
            }
        }

        public string EffectivePassphrase
        {
            get
            {
                #region if this is a RoyalObject
                if (this is RoyalObject)
                {
                    var conn = (RoyalObject)this;
                    switch (conn.CredentialMode)
                    {
                        case CredentialModes.UseSpecified: // Credentials stored inside the Connection
                            // SSH and file transfer connections fall back from the credential
                            // passphrase to their own Passphrase; other objects use the credential
                            // passphrase only.
                            var passphraseToUse = string.Empty;
                            var sshConnection = this as RoyalSSHConnection;
                            var ftpConnection = this as RoyalFileTransferConnection;
                            if (sshConnection != null)
                            {
                                passphraseToUse = sshConnection.CredentialPassphrase;
                                if (string.IsNullOrEmpty(passphraseToUse))
                                {
                                    passphraseToUse = sshConnection.Passphrase;
                                }
                            }
                            else if (ftpConnection != null)
                            {
                                passphraseToUse = ftpConnection.CredentialPassphrase;
                                if (string.IsNullOrEmpty(passphraseToUse))
                                {
                                    passphraseToUse = ftpConnection.Passphrase;
                                }
                            }
                            else
                            {
                                passphraseToUse = conn.CredentialPassphrase;
                            }

                            return passphraseToUse;

                        case CredentialModes.UseFromDocument: // Saved Credentials
                            // Passphrases from another document's credential follow the same
                            // lockdown rule as passwords.
                            var savedCred = Store.GetObjectByID(conn.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedCred == null || (GetDocument() != savedCred.GetDocument() && savedCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedCred.Passphrase;

                        case CredentialModes.UseFromStore: // Advanced Credential
                            var savedAdvCred = Store.GetObjectByName(conn.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
                            //Passwords shouldn't be accessable by an external document
                            if (savedAdvCred == null || (GetDocument() != savedAdvCred.GetDocument() && savedAdvCred.GetDocument().IsCurrentlyLockedDown()))
                                return string.Empty;
                            return savedAdvCred.Passphrase;
                        default:
                            // Compatibility mode
                            return string.Empty;
                    }
                }
                #endregion
                #region if this is a RoyalCredential
                if (this is RoyalCredential)
                {
                    return ((RoyalCredential)this).Passphrase;
                }
                #endregion

                return String.Empty;
            }
        }
        #endregion
        #region Credential/task management

        /// <summary>
        /// Defaults report no assignment; types that hold credential or task references override
        /// these.
        /// </summary>
        public virtual bool IsCredentialAssigned(RoyalCredential credential)
        {
            return false;
        }

        public virtual bool IsTaskAssigned(RoyalTask task)
        {
            return false;
        }

        public bool IsReferenced(IEnumerable<RoyalBase> royalObjects)
        {
            // Each name in RoyalIDPropertyNames that this object has registered is read as a Guid
            // and compared with every given object's ID.
            foreach (string propertyName in RoyalIDPropertyNames.PropertyNames)
            {
                RoyalPropertyBase property;
                if (RegisteredProperties.TryGetValue(propertyName, out property)) {
                    // GetValueInKVStoreOrDefault skips temporary mode but still follows
                    // inheritance, so an inherited reference also counts.
                    Guid id = (Guid)GetValueInKVStoreOrDefault(property);
                    foreach (var obj in royalObjects)
                    {
                        if (obj.ID == id)
                            return true;
                    }
                }
            }

            return false;
        }

        public void FixReference(Guid oldId, Guid newId)
        {
            // Every registered reference property that currently holds oldId is set to newId
            // through the normal setter, so the change is tracked and Modified is stamped.
            foreach (string propertyName in RoyalIDPropertyNames.PropertyNames)
            {
                RoyalPropertyBase property;
                // The property value is read with full inheritance, so an inherited oldId causes a
                // local newId to be written on this object.
                if (RegisteredProperties.TryGetValue(propertyName, out property) && (Guid)GetPropertyValue(property) == oldId)
                {
                    SetPropertyValue(property, newId);
                }
            }
        }

        #endregion
        #endregion
    }
}
