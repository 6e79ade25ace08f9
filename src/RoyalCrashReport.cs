/*
 * Defines a crash-report object whose fields are application name and version, a reference ID, the
 * submission date, the crash log, operating-system details, system information and the user's
 * comment and email. Each field has one static RoyalProperty descriptor, and a typed property
 * passes that descriptor to the base class's GetPropertyValue or SetPropertyValue.
 * InitializeProperties is called by the constructor. It merges the local descriptors once with
 * RoyalBase's map into a per-type static AllProperties, which every instance then registers.
 * Password descriptors take the same merge path with an empty local set. The overrides make
 * reports editable leaf objects that never connect.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaltaBex;

namespace TaltaBex
{
    /* Crash Report*/
    public class RoyalCrashReport : RoyalBase
    {
        /* Application Properties */
        private static readonly RoyalProperty<string> _ApplicationName = new RoyalProperty<string>(
        name: "ApplicationName",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "Application", FriendlyName = "Application Name", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Category "Application" sorts ahead of "General", "System" and "User" in
        /// RoyalPropertyBase.CompareTo. With SortOrder 10, this field comes first overall.
        /// </summary>
        public string ApplicationName
        {
            get
            { return GetPropertyValue(_ApplicationName); }

            set
            { SetPropertyValue(_ApplicationName, value); }
        }

        private static readonly RoyalProperty<string> _ApplicationVersion = new RoyalProperty<string>(
        name: "ApplicationVersion",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "Application", FriendlyName = "Application Version", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public string ApplicationVersion
        {
            get
            { return GetPropertyValue(_ApplicationVersion); }

            set
            { SetPropertyValue(_ApplicationVersion, value); }
        }

        /// <summary>
        /// Category is compared before SortOrder, so this General entry with SortOrder 10 sorts
        /// after both Application entries, even though ApplicationName also has SortOrder 10.
        /// </summary>
        private static readonly RoyalProperty<string> _ReferenceID = new RoyalProperty<string>(
        name: "ReferenceID",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "General", FriendlyName = "Reference ID", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public string ReferenceID
        {
            get
            { return GetPropertyValue(_ReferenceID); }

            set
            { SetPropertyValue(_ReferenceID, value); }
        }

        /// <summary>
        /// DateTime.Now is evaluated once, when this class's static fields are initialized. Every
        /// report that falls back to the default therefore shares that single moment, not its own
        /// creation time.
        /// </summary>
        private static readonly RoyalProperty<DateTime> _DateSubmitted = new RoyalProperty<DateTime>(
        name: "DateSubmitted",
        isCredential: false)
        {
            DefaultValue = DateTime.Now,
            Category = "General", FriendlyName = "Date Submitted", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };

        /// <summary>
        /// Typed wrapper; the DateTime type parameter of _DateSubmitted selects the DateTime
        /// overload of the base accessors.
        /// </summary>
        public DateTime DateSubmitted
        {
            get
            { return GetPropertyValue(_DateSubmitted); }

            set
            { SetPropertyValue(_DateSubmitted, value); }
        }

        private static readonly RoyalProperty<string> _CrashLog = new RoyalProperty<string>(
        name: "CrashLog",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "General", FriendlyName = "Crash Log", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };

        public string CrashLog
        {
            get
            { return GetPropertyValue(_CrashLog); }

            set
            { SetPropertyValue(_CrashLog, value); }
        }

        /// <summary>
        /// The System category fields use SortOrder 10, 20 and 30, so they list as OS name, OS
        /// version, then system information.
        /// </summary>
        private static readonly RoyalProperty<string> _OSName = new RoyalProperty<string>(
        name: "OSName",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "System", FriendlyName = "Operating System Name", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public string OSName
        {
            get
            { return GetPropertyValue(_OSName); }

            set
            { SetPropertyValue(_OSName, value); }
        }

        private static readonly RoyalProperty<string> _OSVersion = new RoyalProperty<string>(
        name: "OSVersion",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "System", FriendlyName = "Operating System Version", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public string OSVersion
        {
            get
            { return GetPropertyValue(_OSVersion); }

            set
            { SetPropertyValue(_OSVersion, value); }
        }

        private static readonly RoyalProperty<string> _SystemInformation = new RoyalProperty<string>(
        name: "SystemInformation",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "System", FriendlyName = "System Information", SortOrder = 30, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public string SystemInformation
        {
            get
            { return GetPropertyValue(_SystemInformation); }

            set
            { SetPropertyValue(_SystemInformation, value); }
        }

        /* User Properties */
        private static readonly RoyalProperty<string> _UserComment = new RoyalProperty<string>(
        name: "UserComment",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "User", FriendlyName = "User Comment", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Category "User" sorts last of the four categories used here, so the user's comment and
        /// email follow the application, general and system fields.
        /// </summary>
        public string UserComment
        {
            get
            { return GetPropertyValue(_UserComment); }

            set
            { SetPropertyValue(_UserComment, value); }
        }

        private static readonly RoyalProperty<string> _UserEmail = new RoyalProperty<string>(
        name: "UserEmail",
        isCredential: false)
        {
            DefaultValue = string.Empty,
            Category = "User", FriendlyName = "User Email Address", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public string UserEmail
        {
            get
            { return GetPropertyValue(_UserEmail); }

            set
            { SetPropertyValue(_UserEmail, value); }
        }

        /* Properties */
        private static Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            {"ApplicationName", _ApplicationName},
            {"ApplicationVersion", _ApplicationVersion},
            {"ReferenceID", _ReferenceID},
            {"DateSubmitted", _DateSubmitted},
            {"CrashLog", _CrashLog},
            {"OSName", _OSName},
            {"OSVersion", _OSVersion},
            {"SystemInformation", _SystemInformation},
            {"UserComment", _UserComment },
            {"UserEmail", _UserEmail },
        };
        /// <summary>
        /// Hides RoyalBase.AllProperties with a per-type static. It stays null until the first
        /// InitializeProperties call builds the merged map, and all crash reports share that map
        /// afterwards.
        /// </summary>
        protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /* Password Properties */ // <-- FR: Password Management
        private static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
        };
        /// <summary>
        /// Per-type merged password map. It is built on first initialization like AllProperties;
        /// with no local password fields, it holds only RoyalBase's entries.
        /// </summary>
        protected new static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /* Object Types */
        public const string ObjectTypeName = "RoyalCrashReport";
        /// <summary>
        /// Returned by ObjectTypeFull; ObjectTypeShortName below is returned by ObjectTypeShort.
        /// </summary>
        public const string ObjectTypeFullName = "Crash Report Object";
        public const string ObjectTypeShortName = "Crash Report";

        /// <summary>
        /// Builds the merged property maps on the first call for this type and reuses them on later
        /// calls. Each call ends by pointing the instance's registered maps at the shared
        /// dictionaries.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs the base setup first. Whatever it assigns to RegisteredProperties and
            // RegisteredPasswordProperties is then replaced by the unconditional assignments
            // below.
            base.InitializeProperties();

            //If first base class to be initalized as part of a derived class, then load up the properties. Else subsequent base classes take advantage of static properties.
            if (AllProperties == null)
            {
                // The dictionary copy constructor throws on null, so RoyalBase.AllProperties must
                // already be populated when this runs.
                Dictionary<string, RoyalPropertyBase> iProperties = new Dictionary<string, RoyalPropertyBase>(RoyalBase.AllProperties); //copy base properties and then add in new ones
                foreach (KeyValuePair<string, RoyalPropertyBase> iKeyValuePair in LocalProperties.ToList())
                {
                    // The indexer, unlike Add, overwrites an existing key. A local descriptor with
                    // the same name as a base one replaces it instead of throwing.
                    iProperties[iKeyValuePair.Key] = iKeyValuePair.Value;
                }
                // Publishing the finished map makes the null check above skip the rebuild for
                // every later instance.
                AllProperties = iProperties;
            }
            // Assigned on every call, including cached ones, so each instance ends up registered
            // with the crash-report map.
            RegisteredProperties = AllProperties;  

            /* Password Properties */ // <-- FR: Password Management
            if (PasswordProperties == null)
            {
                // Same merge as above for password descriptors, seeded from
                // RoyalBase.PasswordProperties, which must be non-null.
                Dictionary<string, RoyalPasswordProperty> iPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalBase.PasswordProperties); //copy base properties and then add in new ones
                foreach (KeyValuePair<string, RoyalPasswordProperty> iKeyValuePair in LocalPasswordProperties.ToList())
                {
                    iPasswordProperties[iKeyValuePair.Key] = iKeyValuePair.Value;
                }
                PasswordProperties = iPasswordProperties;
            }
            RegisteredPasswordProperties = PasswordProperties;
        }

        /* Constructors */
        public RoyalCrashReport(RoyalStore royalStore)
            : base(royalStore)
        {
            // Runs after the base constructor finishes, so the registered maps are the
            // crash-report ones once construction completes.
            InitializeProperties();
        }

        /* Property Overrides*/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;
        /// <summary>
        /// Appends this type's name to the base path; a base value of "B" gives
        /// "B/RoyalCrashReport".
        /// </summary>
        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/" + ObjectTypeName;

        public override bool CanAddConnection => false;
        public override bool CanAddFolder => false;
        public override bool CanAddConfigElement => false;
        public override bool CanAdvancedEdit => true;
        public override bool CanConnect => false;

        /// <summary>
        /// Deletion is refused for default-setting and plugin-override instances and allowed
        /// otherwise. CanDuplicate and CanRename below apply the same rule.
        /// </summary>
        public override bool CanDelete
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                else
                    return true;
            }
        }
        public override bool CanDuplicate
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                else
                    return true;
            }
        }

        public override bool CanEdit => true;
        public override bool CanHaveChildren => false;

        public override bool CanRename
        {
            get
            {
                if (IsDefaultSetting || IsPluginOverride)
                    return false;
                else
                    return true;
            }
        }
        public override bool CanSort => false;

        public override bool HasChildren => false;
        /// <summary>
        /// Returns the base value unchanged.
        /// </summary>
        public override bool HasSibling => base.HasSibling;

        /// <summary>
        /// Reads always report false whatever was set. Writes still go to the base property, but
        /// this getter never returns them.
        /// </summary>
        public override bool IsConnected
        {
            get { return false; }
            set { base.IsConnected = value; }
        }
    }
}
