/*
 * Describes a connection that starts an external application. Its settings are held as typed
 * properties that read and write through the inherited GetPropertyValue and SetPropertyValue. It
 * also turns Command, Arguments and WorkingDirectory into a Windows command line. The constructor
 * runs InitializeProperties, and the first instance to do so merges the RoyalConnection property
 * tables with this class's local tables into static dictionaries. Every instance then points its
 * registered tables at those shared dictionaries. The same command line serves as both the
 * clipboard text and the list info string.
 */
using System.Collections.Generic;
using System.Linq;
namespace TaltaBex
{
    public class RoyalAppConnection : RoyalConnection
    {
        /// <summary>
        /// Returned as ObjectType and used as the last segment of ObjectTypeHirachy.
        /// </summary>
        public const string ObjectTypeName = "RoyalAppConnection";
        /// <summary>
        /// The full and short names are identical, so both views show the same label.
        /// </summary>
        public const string ObjectTypeFullName = "External Application";
        public const string ObjectTypeShortName = "External Application";

	    /// <summary>
	    /// The store goes to the base constructor first. InitializeProperties then assigns the
	    /// merged property tables to this instance.
	    /// </summary>
	    public RoyalAppConnection(RoyalStore royalStore)
 			: base(royalStore)
		{
            InitializeProperties();
        }

		public override string ObjectType { get { return ObjectTypeName; } }
        public override string ObjectTypeFull { get { return ObjectTypeFullName; } }
        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }

        /// <summary>
        /// Appends this type to the inherited path, so a base value B becomes
        /// "B/RoyalAppConnection".
        /// </summary>
        public override string ObjectTypeHirachy { get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; } }
        /// <summary>
        /// No platform override is passed, so the list text follows the store's platform and is
        /// empty on any non-Windows platform.
        /// </summary>
        protected override string ListInfoURIString { get { return ToClipboardString(); } }

        /// <summary>
        /// Builds text only for Windows; any other platform returns an empty string. With
        /// WorkingDirectory C:\Tools, Command app.exe and Arguments -v, the result is cd "C:\Tools"
        /// &amp; "app.exe" -v. Command is always quoted, even when empty, which yields just a pair
        /// of quotes. Arguments are appended exactly as stored, with no quoting.
        /// </summary>
        public string ToClipboardString(Platforms overridePlatform = Platforms.Undefined)
        {
            string commandLineString = string.Empty;
            var currentPlatform = Store.Platform;
            // Undefined is the default and means "use the store's platform". Any other value
            // replaces it for this call only.
            if (overridePlatform != Platforms.Undefined)
                currentPlatform = overridePlatform;

            if (currentPlatform == Platforms.Windows)
            {
                // A whitespace-only directory counts as absent. When a directory is present, cmd's
                // & separator runs the cd first and then the quoted command.
                if (!string.IsNullOrWhiteSpace(WorkingDirectory))
                    commandLineString = $"cd \"{WorkingDirectory}\" & \"{Command}\"";
                else
                    commandLineString = $"\"{Command}\"";

                // Whitespace-only arguments are skipped so no trailing space is added to the
                // command.
                if (!string.IsNullOrWhiteSpace(Arguments))
                    commandLineString += $" {Arguments}";
            }
            return commandLineString;
        }

        public override int RoyalObjectTypeSortOrder { get { return 1500; } }

        #region Properties

        /// <summary>
        /// Each setting pairs a static descriptor, shared by every instance, with a public property
        /// that reads and writes the value through it. The descriptor carries the default, the
        /// category and the sort position.
        /// </summary>
        private static readonly RoyalProperty<bool> _StartUnattached = new RoyalProperty<bool>("StartUnattached", false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Start Unattached", SortOrder = 130, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool StartUnattached { get => GetPropertyValue(_StartUnattached); set => SetPropertyValue(_StartUnattached, value); }

        private static readonly RoyalProperty<bool> _StartHidden = new RoyalProperty<bool>("StartHidden", false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Start Hidden", SortOrder = 140, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool StartHidden { get => GetPropertyValue(_StartHidden); set => SetPropertyValue(_StartHidden, value); }

        private static readonly RoyalProperty<bool> _RunElevated = new RoyalProperty<bool>("RunElevated", false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Run Elevated", SortOrder = 145, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool RunElevated { get => GetPropertyValue(_RunElevated); set => SetPropertyValue(_RunElevated, value); }

        private static readonly RoyalProperty<bool> _UseCredentials = new RoyalProperty<bool>("UseCredentials", false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Use Credentials", SortOrder = 150, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool UseCredentials { get => GetPropertyValue(_UseCredentials); set => SetPropertyValue(_UseCredentials, value); }

        /// <summary>
        /// Unlike the other Advanced flags, LoadProfile defaults to true.
        /// </summary>
        private static readonly RoyalProperty<bool> _LoadProfile = new RoyalProperty<bool>("LoadProfile", false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Load Profile", SortOrder = 160, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool LoadProfile { get => GetPropertyValue(_LoadProfile); set => SetPropertyValue(_LoadProfile, value); }

        /// <summary>
        /// MinWaitTime defaults to 0 and MaxWaitTime to 10. Nothing here checks that the minimum
        /// stays at or below the maximum.
        /// </summary>
        private static readonly RoyalProperty<int> _MinWaitTime = new RoyalProperty<int>("MinWaitTime", false) { DefaultValue = 0, Category = "Advanced", FriendlyName = "Minimum Wait Time", SortOrder = 170, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int MinWaitTime { get => GetPropertyValue(_MinWaitTime); set => SetPropertyValue(_MinWaitTime, value); }

        private static readonly RoyalProperty<int> _MaxWaitTime = new RoyalProperty<int>("MaxWaitTime", false) { DefaultValue = 10, Category = "Advanced", FriendlyName = "Maximum Wait Time", SortOrder = 180, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int MaxWaitTime { get => GetPropertyValue(_MaxWaitTime); set => SetPropertyValue(_MaxWaitTime, value); }

        private static readonly RoyalProperty<string> _WindowTitleMatchString = new RoyalProperty<string>("WindowTitleMatchString", false) { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Window Title Match", SortOrder = 190, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string WindowTitleMatchString { get => GetPropertyValue(_WindowTitleMatchString); set => SetPropertyValue(_WindowTitleMatchString, value); }

        /// <summary>
        /// Defaults to 0, so unless it is changed no title matches are skipped.
        /// </summary>
        private static readonly RoyalProperty<int> _WindowTitleMatchSkip = new RoyalProperty<int>("WindowTitleMatchSkip", false) { DefaultValue = 0, Category = "Advanced", FriendlyName = "Window Title Matches to Skip", SortOrder = 195, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int WindowTitleMatchSkip { get => GetPropertyValue(_WindowTitleMatchSkip); set => SetPropertyValue(_WindowTitleMatchSkip, value); }

		private static readonly RoyalProperty<string> _ProcessNameToTrack = new RoyalProperty<string>("ProcessNameToTrack", false) { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Process Name to Track", SortOrder = 200, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string ProcessNameToTrack { get => GetPropertyValue(_ProcessNameToTrack); set => SetPropertyValue(_ProcessNameToTrack, value); }

		private static readonly RoyalProperty<string> _CommandLineMatchString = new RoyalProperty<string>("CommandLineMatchString", false) { DefaultValue = string.Empty, Category = "Advanced", FriendlyName = "Command Line Match", SortOrder = 210, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string CommandLineMatchString { get => GetPropertyValue(_CommandLineMatchString); set => SetPropertyValue(_CommandLineMatchString, value); }

		/// <summary>
		/// Defaults to true, as does the first Dashboard flag below.
		/// </summary>
		private static readonly RoyalProperty<bool> _KillOnDisconnect = new RoyalProperty<bool>("KillOnDisconnect", false) { DefaultValue = true, Category = "Advanced", FriendlyName = "Kill on Disconnect", SortOrder = 220, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool KillOnDisconnect { get => GetPropertyValue(_KillOnDisconnect); set => SetPropertyValue(_KillOnDisconnect, value); }

		private static readonly RoyalProperty<bool> _UsePortForLocalForwarding = new RoyalProperty<bool>("UsePortForLocalForwarding", false) { DefaultValue = false, Category = "Advanced", FriendlyName = "Use Port for local forwarding", SortOrder = 230, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool UsePortForLocalForwarding { get => GetPropertyValue(_UsePortForLocalForwarding); set => SetPropertyValue(_UsePortForLocalForwarding, value); }



        /// <summary>
        /// The Dashboard settings use sort orders 10 and 20. Sort order values also repeat across
        /// categories here, for example 130 appears under both Advanced and General.
        /// </summary>
        private static readonly RoyalProperty<bool> _DashboardAutoShowWindows = new RoyalProperty<bool>("DashboardAutoShowWindows", false) { DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Process Information", SortOrder = 10, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool DashboardAutoShowWindows { get => GetPropertyValue(_DashboardAutoShowWindows); set => SetPropertyValue(_DashboardAutoShowWindows, value); }

        private static readonly RoyalProperty<bool> _DashboardFilterProcesses = new RoyalProperty<bool>("DashboardFilterProcesses", false) { DefaultValue = false, Category = "Dashboard", FriendlyName = "Show only Processes matching Command", SortOrder = 20, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool DashboardFilterProcesses { get => GetPropertyValue(_DashboardFilterProcesses); set => SetPropertyValue(_DashboardFilterProcesses, value); }



        /// <summary>
        /// Command, Arguments, WorkingDirectory and Port are the only properties in this class
        /// marked IsCommonField. The first three are the inputs to ToClipboardString.
        /// </summary>
        private static readonly RoyalProperty<string> _Command = new RoyalProperty<string>("Command", false) { DefaultValue = string.Empty, Category = "General", FriendlyName = "Command", SortOrder = 110, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string Command { get => GetPropertyValue(_Command); set => SetPropertyValue(_Command, value); }

        private static readonly RoyalProperty<string> _Arguments = new RoyalProperty<string>("Arguments", false) { DefaultValue = string.Empty, Category = "General", FriendlyName = "Arguments", SortOrder = 120, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string Arguments { get => GetPropertyValue(_Arguments); set => SetPropertyValue(_Arguments, value); }

        private static readonly RoyalProperty<string> _WorkingDirectory = new RoyalProperty<string>("WorkingDirectory", false) { DefaultValue = string.Empty, Category = "General", FriendlyName = "Working Directory", SortOrder = 130, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public string WorkingDirectory { get => GetPropertyValue(_WorkingDirectory); set => SetPropertyValue(_WorkingDirectory, value); }

        /// <summary>
        /// Defaults to 0. No range check is applied at this level, and ToClipboardString does not
        /// use it.
        /// </summary>
        private static readonly RoyalProperty<int> _Port = new RoyalProperty<int>("Port", false) { DefaultValue = 0, Category = "General", FriendlyName = "Port", SortOrder = 135, IsCommonField = true, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public int Port { get => GetPropertyValue(_Port); set => SetPropertyValue(_Port, value); }

        /// <summary>
        /// Sits in the General category but is not flagged as a common field, unlike the four
        /// entries before it.
        /// </summary>
        private static readonly RoyalProperty<bool> _DoNotStart = new RoyalProperty<bool>("DoNotStart", false) { DefaultValue = false, Category = "General", FriendlyName = "Don't Start Command", SortOrder = 140, IsCommonField = false, IsIdReferenceField = false, IsHiddenProperty = false, SkipIsModifiedCheck = false };
        public bool DoNotStart { get => GetPropertyValue(_DoNotStart); set => SetPropertyValue(_DoNotStart, value); }


        /// <summary>
        /// Each key is the nameof of its public property, so renaming a property also renames its
        /// key. A new descriptor must be added here, or it never reaches AllProperties and
        /// RegisteredProperties.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            { nameof(StartUnattached)             , _StartUnattached },
            { nameof(StartHidden)                 , _StartHidden },
            { nameof(UseCredentials)              , _UseCredentials },
            { nameof(LoadProfile)                 , _LoadProfile },
            { nameof(MinWaitTime)                 , _MinWaitTime },
            { nameof(MaxWaitTime)                 , _MaxWaitTime },
            { nameof(WindowTitleMatchString)      , _WindowTitleMatchString },
            { nameof(WindowTitleMatchSkip)        , _WindowTitleMatchSkip },
            { nameof(ProcessNameToTrack)          , _ProcessNameToTrack },
            { nameof(CommandLineMatchString)      , _CommandLineMatchString },
            { nameof(KillOnDisconnect)            , _KillOnDisconnect },
            { nameof(UsePortForLocalForwarding)   , _UsePortForLocalForwarding },
            { nameof(RunElevated)                 , _RunElevated },

            { nameof(DashboardAutoShowWindows)    , _DashboardAutoShowWindows },
            { nameof(DashboardFilterProcesses)    , _DashboardFilterProcesses },

            { nameof(Command)                     , _Command }, // Common
            { nameof(Arguments)                   , _Arguments }, // Common
            { nameof(WorkingDirectory)            , _WorkingDirectory }, // Common
            { nameof(Port)                        , _Port }, // Common

            { nameof(DoNotStart)                  , _DoNotStart }
        };
        /// <summary>
        /// Hides the base class's static field of the same name, which is why InitializeProperties
        /// qualifies the base table as RoyalConnection.AllProperties. It stays null until the first
        /// instance is initialized and is then shared by all instances.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;  // ALL implicated props

        /// <summary>
        /// Empty, so the merged password table for this type holds exactly the base entries.
        /// </summary>
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
        {
        };
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;  // ALL implicated props

        /// <summary>
        /// The base method must run first because the merge copies RoyalConnection.AllProperties
        /// and RoyalConnection.PasswordProperties, which the base fills. The static tables are
        /// built only once; later instances reuse them.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            // Null marks "not yet built". Once assigned, this branch is skipped for every later
            // instance.
            if (AllProperties == null)
            {
                //NOTE: the base class must have run InitializeProperties before
                var tempProperties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);

                // The indexer assignment overwrites any inherited entry with the same key instead
                // of throwing, as Add would, so a local descriptor replaces a base one.
                foreach (var prop in LocalProperties.ToList())
                {
                    tempProperties[prop.Key] = prop.Value;
                }

                // The field is assigned only after the copy is complete, so it never refers to a
                // partly filled table. Building into a new dictionary also leaves the base class's
                // table unchanged.
                AllProperties = tempProperties;
            }

            // Every instance receives the same dictionary reference, so any change made through
            // RegisteredProperties is seen by all instances.
            RegisteredProperties = AllProperties;


            // Follows the same build-once merge as above. Because the local table is empty, the
            // result is a plain copy of the base password table.
            if (PasswordProperties == null)
            {
                //NOTE: the base class must have run InitializeProperties before
                var tempProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);

                foreach (var prop in LocalPasswordProperties.ToList())
                {
                    tempProperties[prop.Key] = prop.Value;
                }

                PasswordProperties = tempProperties;
            }

            // As with RegisteredProperties, all instances share this one dictionary.
            RegisteredPasswordProperties = PasswordProperties;
        }

        #endregion


    }
}
