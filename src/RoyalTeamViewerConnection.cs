/*
 * Defines a TeamViewer connection type on top of RoyalConnection. It adds a dashboard flag, a
 * password and a numeric connection type, each backed by a static descriptor passed to the base
 * accessors. InitializeProperties merges these once with RoyalConnection's maps into per-type
 * statics and registers them on each instance. The password is listed in both the general and the
 * password maps. ListInfoConnectionType turns the numeric type into a display name.
 */
using System.Collections.Generic;
using System.Linq;
using TaltaBex;

namespace TaltaBex
{
    public class RoyalTeamViewerConnection : RoyalConnection
    {
        /* Connection Properties */
        private static readonly RoyalProperty<bool> _DashboardShowManagementConsole = new RoyalProperty<bool>(
        name: "DashboardShowManagementConsole",
        isCredential: false)
        {
            DefaultValue = false,
            Category = "Dashboard", FriendlyName = "Show Team Viewer Management Console in Dashboard", SortOrder = 10,
            IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        /// <summary>
        /// Category "Dashboard" is compared before SortOrder, so this field's SortOrder of 10 does
        /// not place it among the General fields.
        /// </summary>
        public bool DashboardShowManagementConsole
        {
            get
            { return GetPropertyValue(_DashboardShowManagementConsole); }

            set
            { SetPropertyValue(_DashboardShowManagementConsole, value); }
        }

        /// <summary>
        /// Built with the password descriptor type, so it takes the single-argument constructor,
        /// which passes true for the credential flag.
        /// </summary>
        private static readonly RoyalPasswordProperty _TeamViewerPassword = new RoyalPasswordProperty(
        name: "TeamViewerPassword")
        {
            DefaultValue = string.Empty,
            Category = "General", FriendlyName = "Team Viewer Password", SortOrder = 105, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public string TeamViewerPassword
        {
            get
            { return GetPropertyValue(_TeamViewerPassword); }

            set
            { SetPropertyValue(_TeamViewerPassword, value); }
        }

        /// <summary>
        /// Holds a numeric code that ListInfoConnectionType maps to a name. The default 0
        /// corresponds to Remote Control.
        /// </summary>
        private static readonly RoyalProperty<int> _TeamViewerConnectionType = new RoyalProperty<int>(
        name: "TeamViewerConnectionType",
        isCredential: false)
        {
            DefaultValue = 0,
            Category = "General", FriendlyName = "Team Viewer Connection Type", SortOrder = 106, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false
        };
        public int TeamViewerConnectionType
        {
            get
            { return GetPropertyValue(_TeamViewerConnectionType); }

            set
            { SetPropertyValue(_TeamViewerConnectionType, value); }
        }

        /*Properties*/
        private static Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
        {
            {"DashboardShowManagementConsole", _DashboardShowManagementConsole},
            {"TeamViewerPassword", _TeamViewerPassword},
            {"TeamViewerConnectionType", _TeamViewerConnectionType},
        };
        /// <summary>
        /// Per-type static that hides RoyalConnection.AllProperties. It is null until first
        /// initialization and shared by all TeamViewer connections afterwards.
        /// </summary>
        protected static new Dictionary<string, RoyalPropertyBase> AllProperties = null;

        /* Password Properties */ // <-- FR: Password Management
        private static Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
        {
            { "TeamViewerPassword", _TeamViewerPassword },
        };
        /// <summary>
        /// Merged password map: RoyalConnection's password entries plus TeamViewerPassword, built
        /// once per type.
        /// </summary>
        protected new static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /* Connection Types */
        public const string ObjectTypeName = "RoyalTeamViewerConnection";
        /// <summary>
        /// Returned by ObjectTypeFull; the short name below is returned by ObjectTypeShort.
        /// </summary>
        public const string ObjectTypeFullName = "TeamViewer Connection";
        public const string ObjectTypeShortName = "TeamViewer";
        /// <summary>
        /// The string keys pair with the display names. The Management Console and Prompt for Type
        /// entries have only a name constant.
        /// </summary>
        public const string CONNECTION_TYPE_REMOTECONTROL_KEY = "control";
        public const string CONNECTION_TYPE_REMOTECONTROL_NAME = "Remote Control";
        public const string CONNECTION_TYPE_FILETRANSFER_KEY = "fileTransfer";
        public const string CONNECTION_TYPE_FILETRANSFER_NAME = "File Transfer";
        public const string CONNECTION_TYPE_MEETING_KEY = "meeting";
        public const string CONNECTION_TYPE_MEETING_NAME = "Meeting";
        public const string CONNECTION_TYPE_VPN_KEY = "vpn";
        public const string CONNECTION_TYPE_VPN_NAME = "VPN";
        public const string CONNECTION_TYPE_MANAGEMENTCONSOLE_NAME = "Management Console";
        public const string CONNECTION_TYPE_PROMPTFORTYPE_NAME = "Prompt for Type";

        /// <summary>
        /// Same build-once pattern as the other object types, but seeded from RoyalConnection's
        /// maps so the connection-level fields are kept.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            //If first base class to be initalized as part of a derived class, then load up the properties. Else subsequent base classes take advantage of static properties.
            if (AllProperties == null)
            {
                // Copies RoyalConnection.AllProperties, not RoyalBase's; the copy constructor
                // throws if that map is null.
                Dictionary<string, RoyalPropertyBase> iProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties); //copy base properties and then add in new ones
                foreach (KeyValuePair<string, RoyalPropertyBase> iKeyValuePair in LocalProperties.ToList())
                {
                    // Indexer assignment overwrites any inherited entry with the same key instead
                    // of throwing.
                    iProperties[iKeyValuePair.Key] = iKeyValuePair.Value;
                }
                AllProperties = iProperties;
            }
            // Unconditional, so this instance ends up registered with the TeamViewer map rather
            // than the one the base call set.
            RegisteredProperties = AllProperties;

            /* Password Properties */ // <-- FR: Password Management
            if (PasswordProperties == null)
            {
                // The password overlay adds TeamViewerPassword to RoyalConnection's password
                // entries, overwriting a same-named key if one exists.
                Dictionary<string, RoyalPasswordProperty> iPasswordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties); //copy base properties and then add in new ones
                foreach (KeyValuePair<string, RoyalPasswordProperty> iKeyValuePair in LocalPasswordProperties.ToList())
                {
                    iPasswordProperties[iKeyValuePair.Key] = iKeyValuePair.Value;
                }
                PasswordProperties = iPasswordProperties;
            }
            RegisteredPasswordProperties = PasswordProperties;
        }

        /* Constructors */
        public RoyalTeamViewerConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Runs after the RoyalConnection constructor, so the final registered maps are this
            // type's.
            InitializeProperties();
        }

        /* Property Overrides*/
        public override string ObjectType => ObjectTypeName;
        public override string ObjectTypeFull => ObjectTypeFullName;
        public override string ObjectTypeShort => ObjectTypeShortName;
        /// <summary>
        /// Appends "/RoyalTeamViewerConnection" to whatever path RoyalConnection reports.
        /// </summary>
        public override string ObjectTypeHirachy => base.ObjectTypeHirachy + "/" + ObjectTypeName;
        /// <summary>
        /// A fixed per-type ordering value that overrides the base value.
        /// </summary>
        public override int RoyalObjectTypeSortOrder => 1250;

        protected override string ListInfoConnectionType
        {
            get
            {
                // Codes 0 to 5 map in order to Remote Control, File Transfer, Meeting, VPN,
                // Management Console and Prompt for Type; for example, 2 yields "Meeting". Any
                // other value, such as -1 or 6, yields an empty string.
                switch (TeamViewerConnectionType)
                {
                    case 0:
                        return CONNECTION_TYPE_REMOTECONTROL_NAME;
                    case 1:
                        return CONNECTION_TYPE_FILETRANSFER_NAME;
                    case 2:
                        return CONNECTION_TYPE_MEETING_NAME;
                    case 3:
                        return CONNECTION_TYPE_VPN_NAME;
                    case 4:
                        return CONNECTION_TYPE_MANAGEMENTCONSOLE_NAME;
                    case 5:
                        return CONNECTION_TYPE_PROMPTFORTYPE_NAME;
                    default:
                        return string.Empty;
                }
            }
        }
    }
}
