/*
 * Models a connection entry held in a RoyalStore. Typed accessors read and write values through
 * static RoyalProperty descriptors, while Connect and Disconnect flip the connected flag, stamp a
 * start or end time and then raise a store event. Capability overrides block connect, delete,
 * duplicate and rename for default-setting and plugin-override entries, and block advanced edit
 * and rename for ad hoc ones. ListInfo overrides turn property values into display text. The
 * constructor calls InitializeProperties, which builds static per-type property tables from
 * RoyalObject's tables and this type's descriptors on the first construction, then shares them
 * with every instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
    /// <summary>
    /// Sits under RoyalObject rather than directly under RoyalBase, so its property tables are
    /// merged from RoyalObject's.
    /// </summary>
    public class RoyalConnection : RoyalObject
    {
        public const string ObjectTypeName  = "RoyalConnection";
        public const string ObjectTypeFullName  = "Connection";
        public const string ObjectTypeShortName = "Connection";

        public RoyalConnection(RoyalStore royalStore)
            : base(royalStore)
        {
            // Initialize properties
            InitializeProperties();
        }

        public override string ObjectType
        {
            get { return ObjectTypeName; }
        }

        public override string ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        public override string ObjectTypeShort
        {
            get { return ObjectTypeShortName; }
        }

        public override string ObjectTypeHirachy
        {
            // Appends this type's name after a slash to the base path, so a base path P becomes
            // "P/RoyalConnection".
            get { return base.ObjectTypeHirachy + @"/" + RoyalConnection.ObjectTypeName; }
        }

        #region Methods

        /// <summary>
        /// IsConnected and StartTime are set before the store event is raised, so handlers observe
        /// the new state and time. Nothing here checks the current state, so a second call simply
        /// restamps StartTime and raises the event again.
        /// </summary>
        public void Connect()
        {
            var args = new RoyalEventArgs(this);

            IsConnected = true;
            StartTime = DateTime.Now;

            // Connected
            Store.RaiseObjectConnected(args);
        }

        /// <summary>
        /// Mirrors Connect but stamps EndTime. StartTime is left untouched, so both stamps stay
        /// readable after the event is raised.
        /// </summary>
        public void Disconnect()
        {
            var args = new RoyalEventArgs(this);

            IsConnected = false;
            EndTime = DateTime.Now;

            // Disconnected
            Store.RaiseObjectDisconnected(args);
        }
        #endregion 

        #region Overrides

        public override bool CanAddConnection { get { return false; } }
        public override bool CanAddFolder { get { return false; } }
        public override bool CanAddConfigElement { get { return false; } }
        /// <summary>
        /// Only ad hoc entries lose advanced edit. Default settings and plugin overrides keep it,
        /// even though they cannot connect.
        /// </summary>
        public override bool CanAdvancedEdit { get { return IsAdHoc ? false:true; } }
        /// <summary>
        /// Each of connect, delete and duplicate is false when either IsDefaultSetting or
        /// IsPluginOverride is set, and true otherwise.
        /// </summary>
        public override bool CanConnect { get { return (IsDefaultSetting || IsPluginOverride) ? false : true; } }
        public override bool CanDelete { get { return (IsDefaultSetting || IsPluginOverride) ? false : true; } }
        public override bool CanDuplicate { get { return (IsDefaultSetting || IsPluginOverride) ? false : true; } }
        public override bool CanEdit { get { return true; } }

        public override bool CanHaveChildren { get { return false; } }

        public override bool CanRename
        {
            // Rename adds IsAdHoc to the blocking flags. An ad hoc entry with neither other flag
            // set can therefore still connect, delete and duplicate but cannot be renamed.
            get { return (IsAdHoc || IsDefaultSetting || IsPluginOverride) ? false : true; }
        }

        public override bool CanSort
        {
            get { return false; }
        }

        protected override string ListInfoConnectedState
        {
            get { return IsConnected.ToHumanReadableString(); } 
        }

        protected override string ListInfoURIString
        {
            get { return URI; }
        }

        protected override string ListInfoAutomaticLogon
        {
            get { return CredentialAutologon.ToHumanReadableString(); }
        }

        protected override string ListInfoPluginId
        {
            get
            {
                string value = string.Empty;

                // Only the Windows and OSX branches assign a value, so any other platform yields
                // an empty string.
                Platforms platform = Store.Platform;

                if (platform == Platforms.Windows)
                {
                    // An empty string means the application-wide plugin applies. For example, on
                    // Windows with UseGlobalPlugInWin false and PlugInWin "abc", the result is
                    // "abc"; with the flag true it is empty whatever PlugInWin holds.
                    value = UseGlobalPlugInWin ? string.Empty : PlugInWin;
                }
                else if (platform == Platforms.OSX)
                {
                    value = UseGlobalPlugInOSX ? string.Empty : PlugInOSX;
                }

                return value; 
            }
        }

        protected override string ListInfoPassword
        {
            // Passes only the property's Name to a name-based lookup instead of reading the
            // password through a typed getter.
            get { return GetPropertyIsThereAValueByName(_CredentialPassword.Name); }
        }

        protected override string ListInfoUserName
        {
            // Shows EffectiveUsername rather than a stored property, so the list text can differ
            // from what was entered on this entry.
            get { return EffectiveUsername; }
        }

        protected override string ListInfoIsDefault
        {
            get { return IsDefaultSetting.ToHumanReadableString(); }
        }

        protected override string ListInfoIsTemplate
        {
            get { return IsConnectionTemplate.ToHumanReadableString(); }
        }

        protected override string ListInfoHasCustomIcon
        {
            get { return HasCustomImage.ToHumanReadableString(); }
        }

        protected override string ListInfoConnectionWindowMode
        {
            get
            {
                string value = string.Empty;

                // 0 maps to "Embedded", 1 to "External" and 2 to "Full Screen". Any other stored
                // value falls through and shows as an empty string rather than failing.
                switch(DisplayMode)
                {
                    case 0: value = "Embedded"; break;
                    case 1: value = "External"; break;
                    case 2: value = "Full Screen"; break;
                }

                return value;
            }
        }

        protected override string ListInfoUsePluginDashboardSettings
        {
            get { return DashboardUseAppSettings.ToHumanReadableString(); }
        }

        public override bool IsCredentialAssigned(RoyalCredential credential)
        {
            // Modes 1 and 3 match on ID and modes 1 and 4 match on Name, so mode 1 accepts either.
            // Mode 3 with the same name but a different ID returns false. Modes 0 and 2 never
            // match and never touch credential, so a null argument returns false there but throws
            // NullReferenceException under modes 1, 3 and 4.
            return ((CredentialMode == 1 || CredentialMode == 3) && (CredentialId == credential.ID)) ||
                    ((CredentialMode == 1 || CredentialMode == 4) && (CredentialName == credential.Name));
        }

        #endregion

        /// <summary>
        /// Like the accessors below, this keeps no field of its own: values go through
        /// GetPropertyValue and SetPropertyValue keyed by the static descriptor, so defaults and
        /// metadata come from that descriptor.
        /// </summary>
        public bool CredentialOmitDomain
        {
            get { return this.GetPropertyValue<bool>(_CredentialOmitDomain); }
            set { SetPropertyValue(_CredentialOmitDomain, value); }
        }

        public bool DashboardUseAppSettings
        {
            get { return this.GetPropertyValue<bool>(_DashboardUseAppSettings); }
            set { SetPropertyValue(_DashboardUseAppSettings, value); }
        }

        public string URI
        {
            get { return this.GetPropertyValue<string>(_URI); }
            set { SetPropertyValue(_URI, value); }
        }

        public bool IsConnectionTemplate
        {
            get { return this.GetPropertyValue<bool>(_IsConnectionTemplate); }
            set { SetPropertyValue(_IsConnectionTemplate, value); }
        }

        public bool UseGlobalPlugInOSX
        {
            get { return this.GetPropertyValue<bool>(_UseGlobalPlugInOSX); }
            set { SetPropertyValue(_UseGlobalPlugInOSX, value); }
        }

        public string PlugInOSX
        {
            get { return this.GetPropertyValue<string>(_PlugInOSX); }
            set { SetPropertyValue(_PlugInOSX, value); }
        }

        public bool UseGlobalPlugInWin
        {
            get { return this.GetPropertyValue<bool>(_UseGlobalPlugInWin); }
            set { SetPropertyValue(_UseGlobalPlugInWin, value); }
        }

        public string PlugInWin
        {
            get { return this.GetPropertyValue<string>(_PlugInWin); }
            set { SetPropertyValue(_PlugInWin, value); }
        }
        
        /// <summary>
        /// These three are plain auto-properties with no descriptor. They are not in the property
        /// tables, so the descriptor-based machinery never sees them.
        /// </summary>
        public bool IsConnecting { get; set; }
        public int  TempDisplayMode { get; set; }
        public int  TempScreenId { get; set; }
        
        #region Window Mode

        /// <summary>
        /// The stored int is what ListInfoConnectionWindowMode maps. Only 0, 1 and 2 produce
        /// display text.
        /// </summary>
        public int  DisplayMode
        {
            get { return this.GetPropertyValue<int>(_DisplayMode); }
            set { SetPropertyValue(_DisplayMode, value); }
        }
        
        public int  ExternalScreenMode
        {
            get { return this.GetPropertyValue<int>(_ExternalScreenMode); }
            set { SetPropertyValue(_ExternalScreenMode, value); }
        }
        
        public int  ExternalScreen
        {
            get { return this.GetPropertyValue<int>(_ExternalScreen); }
            set { SetPropertyValue(_ExternalScreen, value); }
        }
        /// <summary>
        /// Kept as a separate value from ExternalScreen, which is read by neither platform branch
        /// here.
        /// </summary>
        public int ExternalScreenOSX
        {
            get { return this.GetPropertyValue<int>(_ExternalScreenOSX); }
            set { SetPropertyValue(_ExternalScreenOSX, value); }
        }
        
        public int  ExternalPositionMode
        {
            get { return this.GetPropertyValue<int>(_ExternalPositionMode); }
            set { SetPropertyValue(_ExternalPositionMode, value); }
        }
        
        public int  ExternalTop
        {
            get { return this.GetPropertyValue<int>(_ExternalTop); }
            set { SetPropertyValue(_ExternalTop, value); }
        }
        
        public int  ExternalLeft
        {
            get { return this.GetPropertyValue<int>(_ExternalLeft); }
            set { SetPropertyValue(_ExternalLeft, value); }
        }
        
        public int  ExternalWidth
        {
            get { return this.GetPropertyValue<int>(_ExternalWidth); }
            set { SetPropertyValue(_ExternalWidth, value); }
        }
        
        public int  ExternalHeight
        {
            get { return this.GetPropertyValue<int>(_ExternalHeight); }
            set { SetPropertyValue(_ExternalHeight, value); }
        }
        
        public int  ExternalSizeMode
        {
            get { return this.GetPropertyValue<int>(_ExternalSizeMode); }
            set { SetPropertyValue(_ExternalSizeMode, value); }
        }
        
        public int  ExternalPreviousWindowState
        {
            get { return this.GetPropertyValue<int>(_ExternalPreviousWindowState); }
            set { SetPropertyValue(_ExternalPreviousWindowState, value); }
        }
        
        public bool MinimizeMainWindow
        {
            get { return this.GetPropertyValue<bool>(_MinimizeMainWindow); }
            set { SetPropertyValue(_MinimizeMainWindow, value); }
        }
        public bool FixedSize
        {
            get { return this.GetPropertyValue<bool>(_FixedSize); }
            set { SetPropertyValue(_FixedSize, value); }
        }
        
        #endregion
        
        #region Registered Properties
        
        /// <summary>
        /// Every descriptor in this region follows one pattern: a name string and a flag passed to
        /// the constructor, then default, category, friendly name, sort order and four flags. The
        /// Name is what LocalProperties keys on.
        /// </summary>
        private static readonly RoyalProperty<bool> _CredentialOmitDomain = new RoyalProperty<bool>("CredentialOmitDomain", false)
        {
            DefaultValue            = false,
            Category                = "Credentials",
            FriendlyName            = "Omit Domain",
            SortOrder               = 15,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };
        
        /// <summary>
        /// Defaults to true, so a new connection reports the application settings in use until this
        /// is turned off.
        /// </summary>
        private static readonly RoyalProperty<bool> _DashboardUseAppSettings = new RoyalProperty<bool>("DashboardUseAppSettings", false)
        {
            DefaultValue            = true,
            Category                = "Dashboard",
            FriendlyName            = "Use Application Default Setting",
            SortOrder               = 5,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };

        /// <summary>
        /// The only descriptor in this file with IsCommonField set. It sorts at 100 within General,
        /// ahead of IsConnectionTemplate at 195.
        /// </summary>
        private static readonly RoyalProperty<string> _URI = new RoyalProperty<string>("URI", false)
        {
            DefaultValue            = string.Empty,
            Category                = "General",
            FriendlyName            = "URI",
            SortOrder               = 100,
            IsCommonField           = true,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };

        private static readonly RoyalProperty<bool> _IsConnectionTemplate = new RoyalProperty<bool>("IsConnectionTemplate", false)
        {
            DefaultValue            = false,
            Category                = "General",
            FriendlyName            = "Connection Template",
            SortOrder               = 195,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };

        /// <summary>
        /// Defaults to true, so ListInfoPluginId is empty on macOS for a new entry until this is
        /// cleared. Sort order 105 places it before PlugInOSX at 110 in the same category.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseGlobalPlugInOSX = new RoyalProperty<bool>("UseGlobalPlugInOSX", false)
        {
            DefaultValue            = true,
            Category                = "Plugin for macOS",
            FriendlyName            = "Use Application Default Setting",
            SortOrder               = 105,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };

        private static readonly RoyalProperty<string> _PlugInOSX = new RoyalProperty<string>("PlugInOSX", false)
        {
            DefaultValue            = string.Empty,
            Category                = "Plugin for macOS",
            FriendlyName            = "Plugin ID",
            SortOrder               = 110,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };

        /// <summary>
        /// Windows counterpart of the macOS pair, with the same default of true and the same
        /// 105/110 ordering against PlugInWin.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseGlobalPlugInWin = new RoyalProperty<bool>("UseGlobalPlugInWin", false)
        {
            DefaultValue            = true,
            Category                = "Plugin for Windows",
            FriendlyName            = "Use Application Default Setting",
            SortOrder               = 105,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };

        private static readonly RoyalProperty<string> _PlugInWin = new RoyalProperty<string>("PlugInWin", false)
        {
            DefaultValue            = string.Empty,
            Category                = "Plugin for Windows",
            FriendlyName            = "Plugin ID",
            SortOrder               = 110,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };
        
        #region Window Mode
        
        /// <summary>
        /// A default of 0 means a new connection lists as "Embedded".
        /// </summary>
        private static readonly RoyalProperty<int> _DisplayMode = new RoyalProperty<int>("DisplayMode", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "Window Mode",
            SortOrder               = 10,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };
        
        private static readonly RoyalProperty<int> _ExternalScreenMode = new RoyalProperty<int>("ExternalScreenMode", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Screen Mode",
            SortOrder               = 20,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };
        
        private static readonly RoyalProperty<int> _ExternalScreen = new RoyalProperty<int>("ExternalScreen", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Screen",
            SortOrder               = 30,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };

        /// <summary>
        /// Sort order 35 slots the macOS screen between ExternalScreen at 30 and
        /// ExternalPositionMode at 40.
        /// </summary>
        private static readonly RoyalProperty<int> _ExternalScreenOSX = new RoyalProperty<int>("ExternalScreenOSX", false)
        {
            DefaultValue = 0,
            Category = "Window Mode",
            FriendlyName = "External Screen (macOS)",
            SortOrder = 35,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };

        private static readonly RoyalProperty<int> _ExternalPositionMode = new RoyalProperty<int>("ExternalPositionMode", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Position Mode",
            SortOrder               = 40,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };
        
        /// <summary>
        /// Top, left, width, height and the previous window state set SkipIsModifiedCheck to true,
        /// while every other descriptor here leaves it false.
        /// </summary>
        private static readonly RoyalProperty<int> _ExternalTop = new RoyalProperty<int>("ExternalTop", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Window Top Position",
            SortOrder               = 50,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = true
        };
        
        private static readonly RoyalProperty<int> _ExternalLeft = new RoyalProperty<int>("ExternalLeft", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Window Left Position",
            SortOrder               = 60,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = true
        };
        
        private static readonly RoyalProperty<int> _ExternalWidth = new RoyalProperty<int>("ExternalWidth", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Window Width",
            SortOrder               = 70,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = true
        };
        
        private static readonly RoyalProperty<int> _ExternalHeight = new RoyalProperty<int>("ExternalHeight", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Window Height",
            SortOrder               = 80,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = true
        };
        
        private static readonly RoyalProperty<int> _ExternalSizeMode = new RoyalProperty<int>("ExternalSizeMode", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "External Window Size Mode",
            SortOrder               = 90,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };
        
        /// <summary>
        /// The only descriptor in this file marked hidden.
        /// </summary>
        private static readonly RoyalProperty<int> _ExternalPreviousWindowState = new RoyalProperty<int>("ExternalPreviousWindowState", false)
        {
            DefaultValue            = 0,
            Category                = "Window Mode",
            FriendlyName            = "Previous Window State",
            SortOrder               = 100,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = true,
            SkipIsModifiedCheck     = true
        };
        
        private static readonly RoyalProperty<bool> _MinimizeMainWindow = new RoyalProperty<bool>("MinimizeMainWindow", false)
        {
            DefaultValue            = false,
            Category                = "Window Mode",
            FriendlyName            = "Minimize Main Window",
            SortOrder               = 110,
            IsCommonField           = false,
            IsIdReferenceField      = false,
            IsHiddenProperty        = false,
            SkipIsModifiedCheck     = false
        };
        /// <summary>
        /// Static initializers run in textual order, so every descriptor must stay above
        /// LocalProperties. Moved below it, a descriptor would still be null when its Name is read,
        /// and type initialization would fail. A duplicate Name among the entries would also fail
        /// there, because the collection initializer calls Add.
        /// </summary>
        private static readonly RoyalProperty<bool> _FixedSize = new RoyalProperty<bool>("FixedSize", false)
        {
            DefaultValue = false,
            Category = "Window Mode",
            FriendlyName = "Fixed Size",
            SortOrder = 120,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = false,
            SkipIsModifiedCheck = false
        };
        
        #endregion
        
        // Local properties
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties =
            new Dictionary<string, RoyalPropertyBase>()
            { 
                { _CredentialOmitDomain.Name, _CredentialOmitDomain },
                { _DashboardUseAppSettings.Name, _DashboardUseAppSettings },
                { _URI.Name, _URI },
                { _IsConnectionTemplate.Name, _IsConnectionTemplate },
                { _UseGlobalPlugInOSX.Name, _UseGlobalPlugInOSX },
                { _PlugInOSX.Name, _PlugInOSX },
                { _UseGlobalPlugInWin.Name, _UseGlobalPlugInWin },
                { _PlugInWin.Name, _PlugInWin },
                { _DisplayMode.Name, _DisplayMode },
                { _ExternalScreenMode.Name, _ExternalScreenMode },
                { _ExternalScreen.Name, _ExternalScreen },
                { _ExternalScreenOSX.Name, _ExternalScreenOSX },
                { _ExternalPositionMode.Name, _ExternalPositionMode },
                { _ExternalTop.Name, _ExternalTop },
                { _ExternalLeft.Name, _ExternalLeft },
                { _ExternalWidth.Name, _ExternalWidth },
                { _ExternalHeight.Name, _ExternalHeight },
                { _ExternalSizeMode.Name, _ExternalSizeMode },
                { _ExternalPreviousWindowState.Name, _ExternalPreviousWindowState },
                { _MinimizeMainWindow.Name, _MinimizeMainWindow },
                { _FixedSize.Name, _FixedSize }
            };
        /// <summary>
        /// Stays null until the first instance runs InitializeProperties, and is then filled once
        /// for all instances. It hides RoyalObject's static field of the same name.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

        // Add local password properties
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = 
            new Dictionary<string, RoyalPasswordProperty>();
        /// <summary>
        /// LocalPasswordProperties is empty, so this ends up as a copy of
        /// RoyalObject.PasswordProperties.
        /// </summary>
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;
        
        /// <summary>
        /// The base call comes first so that RoyalObject's static tables are populated before they
        /// are copied. A null parent table would make the Dictionary copy constructor throw
        /// ArgumentNullException.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Base properties already initialized?
            base.InitializeProperties();
            
            // Add all properties local to this class to static list of AllProperties (if not already existing)
            if (AllProperties == null)
            {
                // Local descriptors are written over the copied parent entries with the indexer,
                // so a same-named key here replaces the parent's entry instead of throwing.
                // RoyalObject's own dictionary stays unchanged.
                var properties = new Dictionary<string, RoyalPropertyBase>(RoyalObject.AllProperties);
                foreach (var property in LocalProperties.ToList())
                    properties[property.Key] = property.Value;
                AllProperties = properties;
            }

            // Assigns the shared static dictionary itself, not a copy, so all connections see the
            // same table object.
            RegisteredProperties = AllProperties;

            // Initialize password properties dictionary with base property fields 
            if (PasswordProperties == null)
            {
                // Same copy-then-overlay step as above, applied to the password tables.
                var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalObject.PasswordProperties);
                foreach (var property in LocalPasswordProperties.ToList())
                    passwordProperties[property.Key] = property.Value;
                PasswordProperties = passwordProperties;
            }

            // Like RegisteredProperties, this points every instance at one shared dictionary.
            RegisteredPasswordProperties = PasswordProperties;
        }
        
        #endregion
    }
}
