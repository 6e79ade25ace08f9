/*
 * Defines a connection object type whose settings live in named, typed property descriptors
 * instead of backing fields, and which turns a few of those settings into display strings for list
 * views. Each setting pairs a private static RoyalProperty descriptor with a public wrapper. The
 * descriptor holds the default, category, friendly name and sort order. The wrapper reads and
 * writes through the inherited GetPropertyValue and SetPropertyValue. All descriptors are gathered
 * into LocalProperties. On the first construction, InitializeProperties merges them with the
 * RoyalConnection dictionaries into the static AllProperties and PasswordProperties, and every
 * instance's RegisteredProperties and RegisteredPasswordProperties are then pointed at those
 * shared maps.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;

#endregion

namespace TaltaBex
{
    /// <summary>
    /// Adds no instance fields of its own for settings: apart from the two Temp flags, every value
    /// an instance holds is reached through the inherited property storage, keyed by the
    /// descriptors declared in the Attributes region.
    /// </summary>
    public class RoyalRDSConnection :
        RoyalConnection
    {
        /// <summary>
        /// The base constructor runs first and then InitializeProperties, so the merged static
        /// dictionaries exist and RegisteredProperties points at them before the constructor
        /// returns. Code in a subclass or caller can rely on the registry being set once
        /// construction finishes.
        /// </summary>
        public RoyalRDSConnection(RoyalStore royalStore) : base(royalStore)
        {
            InitializeProperties();
        }

        /// <summary>
        /// These three names are returned by the ObjectType overrides below, and
        /// ObjectTypeShortName also serves as the list-view connection type when HyperVMode is
        /// None.
        /// </summary>
        public const String ObjectTypeName      = "RoyalRDSConnection";
        public const String ObjectTypeFullName  = "Remote Desktop Connection";
        public const String ObjectTypeShortName = "Remote Desktop";

        public override String ObjectType       { get { return ObjectTypeName; } }
        public override String ObjectTypeFull   { get { return ObjectTypeFullName; } }
        public override String ObjectTypeShort  { get { return ObjectTypeShortName; } }

        /// <summary>
        /// Extends the base hierarchy path with one segment. If the base returned "A/B", this
        /// yields "A/B/RoyalRDSConnection". The literal repeats ObjectTypeName, so renaming the
        /// constant alone would leave the hierarchy segment unchanged.
        /// </summary>
        public override String ObjectTypeHirachy   { get { return base.ObjectTypeHirachy + "/" + "RoyalRDSConnection"; } }

        #region [ List Info ]

        /// <summary>
        /// Reports the current RDPPort as text. For a connection left at the declared default, this
        /// returns "3389". It never reports HyperVPort, even when HyperVMode selects one of the
        /// host or instance modes.
        /// </summary>
        protected override String ListInfoPortString
        {
            get
            {
                return RDPPort.ToString();
            }
        }
        
        /// <summary>
        /// Passes the stored MAC address string through unchanged, so an unset value shows as
        /// whatever PhysicalAddress returns, with no formatting or validation applied here.
        /// </summary>
        protected override String ListInfoPhysicalAddressString
        {
            get
            {
                return PhysicalAddress;
            }
        }

        /// <summary>
        /// The presence test is just ManagementEndpointID compared with Guid.Empty, so a non-empty
        /// ID counts as present even if it no longer resolves to an object.
        /// EffectiveManagementEndpointName would then report an empty name.
        /// </summary>
        protected override string ListInfoHasManagementEndpoint
        {
            get
            {
                return CytaTro.Utils.StringExtensions.ToHumanReadableString(this.ManagementEndpointID != Guid.Empty);
            }
        }

        protected override string ListInfoManagementEndpointName
        {
            get
            {
                return this.EffectiveManagementEndpointName;
            }
        }

        /// <summary>
        /// Resolves the endpoint ID to a display name, and falls back to an empty string in three
        /// cases: the ID is Guid.Empty, the store finds nothing, or the object found is not a
        /// RoyalManagementEndpoint. A store lookup happens on every read, so callers in loops pay
        /// that cost each time.
        /// </summary>
        public string EffectiveManagementEndpointName
        {
            get
            {
                string endpointName = String.Empty;

                if (this.ManagementEndpointID != Guid.Empty)
                {
                    // ObjectScopes.ExcludeTrashcan keeps trashed endpoints out of the result, so
                    // an endpoint moved to the trashcan yields an empty name. The as-cast turns an
                    // object of another type into null instead of throwing.
                    var endpoint = Store.GetObjectByID(this.ManagementEndpointID, ObjectScopes.ExcludeTrashcan) as RoyalManagementEndpoint;

                    if (endpoint != null)
                        endpointName = endpoint.Name;
                }

                return endpointName;
            }
        }

        /// <summary>
        /// Maps the stored integer HyperVMode to a label by comparing it with the RoyalHyperVMode
        /// values cast to int. For example, a stored value equal to (int)RoyalHyperVMode.HostInfo
        /// returns "Hyper-V Host", and the None value returns ObjectTypeShortName.
        /// </summary>
        protected override String ListInfoConnectionType
        {
            get
            {
                switch (HyperVMode)
                {
                    case (int)RoyalHyperVMode.None:
                        return ObjectTypeShortName;
                    case (int)RoyalHyperVMode.HostInfo:
                        return "Hyper-V Host";
                    case (int)RoyalHyperVMode.InstanceInfo:
                        return "Hyper-V Instance";
                    // HyperVMode is a plain int and can hold any number, so a value matching none
                    // of the three cases shows as an empty string instead of throwing.
                    default:
                        return String.Empty;
                }
            }
        }

        #endregion

        #region [ Grid View ]

        /// <summary>
        /// Returns a fixed 1100 for every instance of this type. Changing it moves all such
        /// connections relative to other object types wherever the grid orders by this value.
        /// </summary>
        public override int RoyalObjectTypeSortOrder { get { return 1100; } }

        #endregion

        #region [ Attributes ]

        /// <summary>
        /// Every setting below follows this pattern. A static descriptor is built once per type,
        /// its name string matches its key in LocalProperties, and its initializer sets the default
        /// and the grouping metadata. Only this descriptor and _PhysicalAddress set IsCommonField.
        /// The name and the dictionary key are written separately, so renaming one without the
        /// other makes them diverge.
        /// </summary>
        private static readonly RoyalProperty<int> _RDPPort
            = new RoyalProperty<int>("RDPPort", false)
            {DefaultValue = 3389, Category = "Advanced", FriendlyName = "Port", SortOrder = 10, IsCommonField = true};

        /// <summary>
        /// Wrappers hold no state. Reads and writes go through the inherited accessors keyed by the
        /// static descriptor, so two wrappers sharing a descriptor would share a value.
        /// </summary>
        public int RDPPort
        {
            get { return GetPropertyValue(_RDPPort); }
            set { SetPropertyValue(_RDPPort, value); }
        }

        /// <summary>
        /// The boolean flags in this group declare false as their default unless their initializer
        /// says otherwise; Compression, NetworkLevelAuthentication, BitmapPersistence and
        /// GlyphCache declare true.
        /// </summary>
        private static readonly RoyalProperty<bool> _ConnectToAdministerOrConsole
            = new RoyalProperty<bool>("ConnectToAdministerOrConsole", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Console/Admin Session", SortOrder = 20};

        public bool ConnectToAdministerOrConsole
        {
            get { return GetPropertyValue(_ConnectToAdministerOrConsole); }
            set { SetPropertyValue(_ConnectToAdministerOrConsole, value); }
        }

        private static readonly RoyalProperty<bool> _RestrictedAdminMode
            = new RoyalProperty<bool>("RestrictedAdminMode", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Restricted Admin Mode", SortOrder = 25};

        public bool RestrictedAdminMode
        {
            get { return GetPropertyValue(_RestrictedAdminMode); }
            set { SetPropertyValue(_RestrictedAdminMode, value); }
        }

        private static readonly RoyalProperty<bool> _SessionTakeoverWarning
            = new RoyalProperty<bool>("SessionTakeoverWarning", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Session Takeover Warning", SortOrder = 27};

        public bool SessionTakeoverWarning
        {
            get { return GetPropertyValue(_SessionTakeoverWarning); }
            set { SetPropertyValue(_SessionTakeoverWarning, value); }
        }

        private static readonly RoyalProperty<bool> _EnableAutoReconnect
            = new RoyalProperty<bool>("EnableAutoReconnect", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Automatic Reconnect Enabled", SortOrder = 30};

        public bool EnableAutoReconnect
        {
            get { return GetPropertyValue(_EnableAutoReconnect); }
            set { SetPropertyValue(_EnableAutoReconnect, value); }
        }

        /// <summary>
        /// Declares a default of 3. Nothing in this class links it to EnableAutoReconnect or checks
        /// its range, so zero or negative values are stored as given.
        /// </summary>
        private static readonly RoyalProperty<int> _MaxReconnectAttempts
            = new RoyalProperty<int>("MaxReconnectAttempts", false)
            { DefaultValue = 3, Category = "Advanced", FriendlyName = "Automatic Reconnect Attempts", SortOrder = 40 };

        public int MaxReconnectAttempts
        {
            get { return GetPropertyValue(_MaxReconnectAttempts); }
            set { SetPropertyValue(_MaxReconnectAttempts, value); }
        }

        private static readonly RoyalProperty<bool> _Compression
            = new RoyalProperty<bool>("Compression", false)
            {DefaultValue = true, Category = "Advanced", FriendlyName = "Compression", SortOrder = 50};

        public bool Compression
        {
            get { return GetPropertyValue(_Compression); }
            set { SetPropertyValue(_Compression, value); }
        }

        /// <summary>
        /// Stored as int, not as the RoyalAuthenticationLevel enum, so the default is an enum
        /// member cast to int, and readers must cast back. Any integer can be written through the
        /// setter without a check.
        /// </summary>
        private static readonly RoyalProperty<int> _AuthenticationLevel
           = new RoyalProperty<int>("AuthenticationLevel", false)
           {DefaultValue = (int)RoyalAuthenticationLevel.NoAuthenticationRequired, Category = "Advanced", FriendlyName = "Authentication Level", SortOrder = 60};

        public int AuthenticationLevel
        {
            get { return GetPropertyValue(_AuthenticationLevel); }
            set { SetPropertyValue(_AuthenticationLevel, value); }
        }

        private static readonly RoyalProperty<bool> _NetworkLevelAuthentication
            = new RoyalProperty<bool>("NetworkLevelAuthentication", false)
            {DefaultValue = true, Category = "Advanced", FriendlyName = "Network Level Authentication (NLA)", SortOrder = 70};

        public bool NetworkLevelAuthentication
        {
            get { return GetPropertyValue(_NetworkLevelAuthentication); }
            set { SetPropertyValue(_NetworkLevelAuthentication, value); }
        }

        private static readonly RoyalProperty<bool> _TLSEncryption
            = new RoyalProperty<bool>("TLSEncryption", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Transport Layer Security (TLS)", SortOrder = 75};

        public bool TLSEncryption
        {
            get { return GetPropertyValue(_TLSEncryption); }
            set { SetPropertyValue(_TLSEncryption, value); }
        }

        private static readonly RoyalProperty<bool> _AllowBackgroundInput
            = new RoyalProperty<bool>("AllowBackgroundInput", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Background Input", SortOrder = 80};

        public bool AllowBackgroundInput
        {
            get { return GetPropertyValue(_AllowBackgroundInput); }
            set { SetPropertyValue(_AllowBackgroundInput, value); }
        }

        private static readonly RoyalProperty<bool> _GrabFocusOnConnect
            = new RoyalProperty<bool>("GrabFocusOnConnect", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Focus on Connect", SortOrder = 90};

        public bool GrabFocusOnConnect
        {
            get { return GetPropertyValue(_GrabFocusOnConnect); }
            set { SetPropertyValue(_GrabFocusOnConnect, value); }
        }

        private static readonly RoyalProperty<bool> _BitmapPersistence
            = new RoyalProperty<bool>("BitmapPersistence", false)
            {DefaultValue = true, Category = "Advanced", FriendlyName = "Bitmap Caching", SortOrder = 100};

        public bool BitmapPersistence
        {
            get { return GetPropertyValue(_BitmapPersistence); }
            set { SetPropertyValue(_BitmapPersistence, value); }
        }

        private static readonly RoyalProperty<bool> _GlyphCache
            = new RoyalProperty<bool>("GlyphCache", false)
            {DefaultValue = true, Category = "Advanced", FriendlyName = "Glyph Caching", SortOrder = 105};

        public bool GlyphCache
        {
            get { return GetPropertyValue(_GlyphCache); }
            set { SetPropertyValue(_GlyphCache, value); }
        }

        private static readonly RoyalProperty<bool> _PublicMode
            = new RoyalProperty<bool>("PublicMode", false)
            {DefaultValue = false, Category = "Advanced", FriendlyName = "Public Mode", SortOrder = 110};

        public bool PublicMode
        {
            get { return GetPropertyValue(_PublicMode); }
            set { SetPropertyValue(_PublicMode, value); }
        }

        /// <summary>
        /// One of the descriptors marked IsHiddenProperty = true, along with
        /// _DashboardAutoProcessInfo, _PinConnectionBar, _Printers and _RemoteAssistanceFilePath.
        /// The flag is metadata only; the value is still stored and registered like any other.
        /// </summary>
        private static readonly RoyalProperty<string> _PlugInDlls
            = new RoyalProperty<string>("PlugInDlls", false)
            {DefaultValue = String.Empty, Category = "Advanced", FriendlyName = "Plugin DLLs", SortOrder = 120, IsHiddenProperty = true};

        public string PlugInDlls
        {
            get { return GetPropertyValue(_PlugInDlls); }
            set { SetPropertyValue(_PlugInDlls, value); }
        }

        /// <summary>
        /// A free-form string with an empty default; this class neither parses nor validates it.
        /// </summary>
        private static readonly RoyalProperty<string> _LoadBalanceInfo
            = new RoyalProperty<string>("LoadBalanceInfo", false)
            {DefaultValue = String.Empty, Category = "Advanced", FriendlyName = "Load Balance Info", SortOrder = 130};

        public string LoadBalanceInfo
        {
            get { return GetPropertyValue(_LoadBalanceInfo); }
            set { SetPropertyValue(_LoadBalanceInfo, value); }
        }

        /// <summary>
        /// Declares 0 as the default. No unit or range is enforced here, so any integer the setter
        /// receives is kept.
        /// </summary>
        private static readonly RoyalProperty<int> _KeepAliveInterval
            = new RoyalProperty<int>("KeepAliveInterval", false)
            {DefaultValue = 0, Category = "Advanced", FriendlyName = "Keep Alive Interval", SortOrder = 140};

        public int KeepAliveInterval
        {
            get { return GetPropertyValue(_KeepAliveInterval); }
            set { SetPropertyValue(_KeepAliveInterval, value); }
        }

        /// <summary>
        /// The Dashboard settings form their own category with separate sort orders from 10 to 40.
        /// Sort order values only need to be distinct within a category, and here they are.
        /// </summary>
        private static readonly RoyalProperty<bool> _DashboardAutoHyperVInfo
            = new RoyalProperty<bool>("DashboardAutoHyperVInfo", false)
            {DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Hyper-V Information", SortOrder = 10};

        public bool DashboardAutoHyperVInfo
        {
            get { return GetPropertyValue(_DashboardAutoHyperVInfo); }
            set { SetPropertyValue(_DashboardAutoHyperVInfo, value); }
        }

        /// <summary>
        /// Declared false while the related automatic retrieval flags default to true; nothing here
        /// ties this flag to DashboardAutoHyperVInfo.
        /// </summary>
        private static readonly RoyalProperty<bool> _DashboardHyperVPerformanceInfo
            = new RoyalProperty<bool>("DashboardHyperVPerformanceInfo", false)
            { DefaultValue = false, Category = "Dashboard", FriendlyName = "Retrieve Hyper-V Performance Information", SortOrder = 15 };

        public bool DashboardHyperVPerformanceInfo
        {
            get { return GetPropertyValue(_DashboardHyperVPerformanceInfo); }
            set { SetPropertyValue(_DashboardHyperVPerformanceInfo, value); }
        }

        private static readonly RoyalProperty<bool> _DashboardAutoSessionInfo
            = new RoyalProperty<bool>("DashboardAutoSessionInfo", false)
            {DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Session Information", SortOrder = 20};

        public bool DashboardAutoSessionInfo
        {
            get { return GetPropertyValue(_DashboardAutoSessionInfo); }
            set { SetPropertyValue(_DashboardAutoSessionInfo, value); }
        }

        private static readonly RoyalProperty<bool> _DashboardAutoProcessInfo
            = new RoyalProperty<bool>("DashboardAutoProcessInfo", false)
            { DefaultValue = true, Category = "Dashboard", FriendlyName = "Automatically Retrieve Process Information", SortOrder = 30, IsHiddenProperty = true };

        public bool DashboardAutoProcessInfo
        {
            get { return GetPropertyValue(_DashboardAutoProcessInfo); }
            set { SetPropertyValue(_DashboardAutoProcessInfo, value); }
        }

        private static readonly RoyalProperty<bool> _DashboardUseCredential
            = new RoyalProperty<bool>("DashboardUseCredential", false)
            {DefaultValue = false, Category = "Dashboard", FriendlyName = "Use Credentials", SortOrder = 40};

        public bool DashboardUseCredential
        {
            get { return GetPropertyValue(_DashboardUseCredential); }
            set { SetPropertyValue(_DashboardUseCredential, value); }
        }

        /// <summary>
        /// The only descriptor here with SkipIsModifiedCheck = true, and also hidden. Its default
        /// of true stands apart from its neighbour DoNotShowConnectionBar, which defaults to false;
        /// the two flags are stored independently and nothing here stops both from being true.
        /// </summary>
        private static readonly RoyalProperty<bool> _PinConnectionBar
            = new RoyalProperty<bool>("PinConnectionBar", false)
            { DefaultValue = true, Category = "Display Options", FriendlyName = "Pin Connection Bar", SortOrder = 0, IsHiddenProperty=true, SkipIsModifiedCheck = true };

        public bool PinConnectionBar
        {
            get { return GetPropertyValue(_PinConnectionBar); }
            set { SetPropertyValue(_PinConnectionBar, value); }
        }

        private static readonly RoyalProperty<bool> _DoNotShowConnectionBar
            = new RoyalProperty<bool>( "DoNotShowConnectionBar", false )
            { DefaultValue = false, Category = "Display Options", FriendlyName = "Do Not Show Connection Bar", SortOrder = 5 };

        public bool DoNotShowConnectionBar
        {
            get { return GetPropertyValue( _DoNotShowConnectionBar ); }
            set { SetPropertyValue( _DoNotShowConnectionBar, value ); }
        }

        /// <summary>
        /// Declares 24 as the default. The setter accepts any integer, so restricting the value to
        /// supported depths is left to whoever consumes it.
        /// </summary>
        private static readonly RoyalProperty<int> _ColorDepth
            = new RoyalProperty<int>( "ColorDepth", false )
            { DefaultValue = 24, Category = "Display Options", FriendlyName = "Color Depth", SortOrder = 10 };

        public int ColorDepth
        {
            get { return GetPropertyValue( _ColorDepth ); }
            set { SetPropertyValue( _ColorDepth, value ); }
        }

        /// <summary>
        /// Width and height both declare 0 and are stored independently; nothing here requires them
        /// to be set together or to be positive.
        /// </summary>
        private static readonly RoyalProperty<int> _DesktopWidth
            = new RoyalProperty<int>( "DesktopWidth", false )
            { DefaultValue = 0, Category = "Display Options", FriendlyName = "Desktop Width", SortOrder = 20 };

        public int DesktopWidth
        {
            get { return GetPropertyValue( _DesktopWidth ); }
            set { SetPropertyValue( _DesktopWidth, value ); }
        }

        private static readonly RoyalProperty<int> _DesktopHeight
            = new RoyalProperty<int>( "DesktopHeight", false )
            { DefaultValue = 0, Category = "Display Options", FriendlyName = "Desktop Height", SortOrder = 30 };

        public int DesktopHeight
        {
            get { return GetPropertyValue( _DesktopHeight ); }
            set { SetPropertyValue( _DesktopHeight, value ); }
        }

        /// <summary>
        /// SmartReconnect and SmartSizing are the persisted settings; TempSmartReconnect and
        /// TempSmartSizing further down are plain auto-properties kept apart from them.
        /// </summary>
        private static readonly RoyalProperty<bool> _SmartReconnect
            = new RoyalProperty<bool>( "SmartReconnect", false )
            { DefaultValue = false, Category = "Display Options", FriendlyName = "Smart Reconnect", SortOrder = 40 };

        public bool SmartReconnect
        {
            get { return GetPropertyValue( _SmartReconnect ); }
            set { SetPropertyValue( _SmartReconnect, value ); }
        }

        private static readonly RoyalProperty<bool> _SmartSizing
            = new RoyalProperty<bool>( "SmartSizing", false )
            { DefaultValue = false, Category = "Display Options", FriendlyName = "Smart Sizing", SortOrder = 50 };

        public bool SmartSizing
        {
            get { return GetPropertyValue( _SmartSizing ); }
            set { SetPropertyValue( _SmartSizing, value ); }
        }

        private static readonly RoyalProperty<bool> _UseRetinaResolution
            = new RoyalProperty<bool>( "UseRetinaResolution", false )
            { DefaultValue = false, Category = "Display Options", FriendlyName = "Use Retina Resolution", SortOrder = 60 };

        public bool UseRetinaResolution
        {
            get { return GetPropertyValue( _UseRetinaResolution ); }
            set { SetPropertyValue( _UseRetinaResolution, value ); }
        }

        /// <summary>
        /// Declares 100 as the default. AutomaticallyCalculateScaleFactor, which defaults to true,
        /// sits beside it, but this class does not make either one override the other.
        /// </summary>
        private static readonly RoyalProperty<int> _ScaleFactor
            = new RoyalProperty<int>( "ScaleFactor", false )
            { DefaultValue = 100, Category = "Display Options", FriendlyName = "Scale Factor", SortOrder = 70 };

        public int ScaleFactor
        {
            get { return GetPropertyValue( _ScaleFactor ); }
            set { SetPropertyValue( _ScaleFactor, value ); }
        }

        private static readonly RoyalProperty<bool> _AutomaticallyCalculateScaleFactor
            = new RoyalProperty<bool>( "AutomaticallyCalculateScaleFactor", false )
            { DefaultValue = true, Category = "Display Options", FriendlyName = "Automatically calculate scale factor", SortOrder = 80 };

        public bool AutomaticallyCalculateScaleFactor
        {
            get { return GetPropertyValue( _AutomaticallyCalculateScaleFactor ); }
            set { SetPropertyValue( _AutomaticallyCalculateScaleFactor, value ); }
        }

        /// <summary>
        /// The gateway mode, transport type and logon method are all enum values stored as int,
        /// with defaults cast from RoyalGatewayUsageMethod, RoyalGatewayTransportMethod and
        /// RoyalGatewayCredentialMode. Comparisons elsewhere must cast the same way
        /// ListInfoConnectionType does.
        /// </summary>
        private static readonly RoyalProperty<int> _GatewayUsageMethod
            = new RoyalProperty<int>( "GatewayUsageMethod", false )
            {DefaultValue =(int) RoyalGatewayUsageMethod.NoGateway, Category = "Gateway", FriendlyName = "Gateway Mode", SortOrder = 10 };

        public int GatewayUsageMethod
        {
            get { return GetPropertyValue( _GatewayUsageMethod ); }
            set { SetPropertyValue( _GatewayUsageMethod, value ); }
        }

        private static readonly RoyalProperty<int> _GatewayTransportType
           = new RoyalProperty<int>("GatewayTransportType", false)
           { DefaultValue = (int)RoyalGatewayTransportMethod.Auto, Category = "Gateway", FriendlyName = "Gateway Transport Type", SortOrder = 15 };

        public int GatewayTransportType
        {
            get { return GetPropertyValue(_GatewayTransportType); }
            set { SetPropertyValue(_GatewayTransportType, value); }
        }

        /// <summary>
        /// Host name, user name and credential name are plain strings with empty defaults; no
        /// trimming or format check happens in these wrappers.
        /// </summary>
        private static readonly RoyalProperty<string> _GatewayHostName
            = new RoyalProperty<string>( "GatewayHostName", false )
            { DefaultValue =  String.Empty, Category = "Gateway", FriendlyName = "Gateway Server", SortOrder = 20 };

        public string GatewayHostName
        {
            get { return GetPropertyValue( _GatewayHostName ); }
            set { SetPropertyValue( _GatewayHostName, value ); }
        }

        private static readonly RoyalProperty<int> _GatewayCredentialMode
            = new RoyalProperty<int>( "GatewayCredentialMode", false )
            { DefaultValue = (int)RoyalGatewayCredentialMode.UseAccessTokenForNTLM, Category = "Gateway", FriendlyName = "Logon Method", SortOrder = 30 };

        public int GatewayCredentialMode
        {
            get { return GetPropertyValue( _GatewayCredentialMode ); }
            set { SetPropertyValue( _GatewayCredentialMode, value ); }
        }

        /// <summary>
        /// The only descriptor here with IsIdReferenceField = true. Guid.Empty is its default and
        /// is the same sentinel this class uses for ManagementEndpointID when testing whether a
        /// reference is set.
        /// </summary>
        private static readonly RoyalProperty<Guid> _GatewayCredentialID
            = new RoyalProperty<Guid>( "GatewayCredentialID", false )
            { DefaultValue = Guid.Empty, Category = "Gateway", FriendlyName = "Credential ID", SortOrder = 40, IsIdReferenceField = true };

        public Guid GatewayCredentialID
        {
            get { return GetPropertyValue( _GatewayCredentialID ); }
            set { SetPropertyValue( _GatewayCredentialID, value ); }
        }

        /// <summary>
        /// Stored separately from GatewayCredentialID; setting one does not update the other, so
        /// the name can disagree with whatever the ID refers to.
        /// </summary>
        private static readonly RoyalProperty<String> _GatewayCredentialName
            = new RoyalProperty<String>( "GatewayCredentialName", false )
            { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Credential Name", SortOrder = 50 };

        public string GatewayCredentialName
        {
            get { return this.GetPropertyValue( _GatewayCredentialName ); }
            set { SetPropertyValue( _GatewayCredentialName, value ); }
        }

        private static readonly RoyalProperty<String> _GatewayUserName
            = new RoyalProperty<String>( "GatewayUserName", false )
            { DefaultValue = string.Empty, Category = "Gateway", FriendlyName = "Gateway Username", SortOrder = 60 };

        public string GatewayUserName
        {
            get { return GetPropertyValue( _GatewayUserName ); }
            set { SetPropertyValue( _GatewayUserName, value ); }
        }

        /// <summary>
        /// Uses RoyalPasswordProperty instead of RoyalProperty&lt;String&gt;. It is listed both in
        /// LocalProperties and in LocalPasswordProperties, so it appears in AllProperties and in
        /// PasswordProperties. Removing it from either dictionary drops it from that registry only.
        /// IsHiddenProperty is set to false explicitly.
        /// </summary>
        private static readonly RoyalPasswordProperty _GatewayPassword 
            = new RoyalPasswordProperty("GatewayPassword")
            { DefaultValue = String.Empty, Category = "Gateway", FriendlyName = "Gateway Password", SortOrder = 70, IsHiddenProperty = false };

        public String GatewayPassword
        {
            get { return GetPropertyValue(_GatewayPassword); }
            set { SetPropertyValue(_GatewayPassword, value); }
        }

        /// <summary>
        /// Placed in the General category with IsCommonField set, and read by
        /// ListInfoPhysicalAddressString for the list view.
        /// </summary>
        private static readonly RoyalProperty<String> _PhysicalAddress
            = new RoyalProperty<String>( "PhysicalAddress", false )
            { DefaultValue = String.Empty, Category = "General", FriendlyName = "MAC Address", SortOrder = 110, IsCommonField = true };

        public string PhysicalAddress
        {
            get { return GetPropertyValue( _PhysicalAddress ); }
            set { SetPropertyValue( _PhysicalAddress, value ); }
        }

        /// <summary>
        /// The integer read by ListInfoConnectionType. Writing a value that matches no
        /// RoyalHyperVMode member is accepted and shows as an empty connection type.
        /// </summary>
        private static readonly RoyalProperty<int> _HyperVMode
            = new RoyalProperty<int>( "HyperVMode", false )
            { DefaultValue = (int)RoyalHyperVMode.None, Category = "Hyper-V", FriendlyName = "Mode", SortOrder = 10 };

        public int HyperVMode
        {
            get { return GetPropertyValue( _HyperVMode ); }
            set { SetPropertyValue( _HyperVMode, value ); }
        }

        /// <summary>
        /// Declares 2179 as the default and is independent of RDPPort; the list view port string
        /// reads only RDPPort.
        /// </summary>
        private static readonly RoyalProperty<int> _HyperVPort
            = new RoyalProperty<int>( "HyperVPort", false )
            { DefaultValue = 2179, Category = "Hyper-V", FriendlyName = "Port", SortOrder = 20 };

        public int HyperVPort
        {
            get { return GetPropertyValue( _HyperVPort ); }
            set { SetPropertyValue( _HyperVPort, value ); }
        }

        /// <summary>
        /// An instance identifier kept as a free-form string with an empty default; no format is
        /// checked here.
        /// </summary>
        private static readonly RoyalProperty<String> _HyperVInstance
            = new RoyalProperty<String>( "HyperVInstance", false )
            { DefaultValue = String.Empty, Category = "Hyper-V", FriendlyName = "Instance ID", SortOrder = 30 };

        public string HyperVInstance
        {
            get { return GetPropertyValue( _HyperVInstance ); }
            set { SetPropertyValue( _HyperVInstance, value ); }
        }

        private static readonly RoyalProperty<bool> _HyperVEnhancedSessionMode
            = new RoyalProperty<bool>("HyperVEnhancedSessionMode", false)
            { DefaultValue = false, Category = "Hyper-V", FriendlyName = "Enhanced Session Mode", SortOrder = 40 };

        public bool HyperVEnhancedSessionMode
        {
            get { return GetPropertyValue(_HyperVEnhancedSessionMode); }
            set { SetPropertyValue(_HyperVEnhancedSessionMode, value); }
        }

        /// <summary>
        /// Three keyboard flags, each with its own default: accelerator passthrough and convenience
        /// forwards default to true, Windows key passthrough to false.
        /// </summary>
        private static readonly RoyalProperty<bool> _AcceleratorPassthrough
            = new RoyalProperty<bool>( "AcceleratorPassthrough", false )
            { DefaultValue = true, Category = "Keyboard", FriendlyName = "Accelerator Passthrough", SortOrder = 10 };

        public bool AcceleratorPassthrough
        {
            get { return GetPropertyValue( _AcceleratorPassthrough ); }
            set { SetPropertyValue( _AcceleratorPassthrough, value ); }
        }

        private static readonly RoyalProperty<bool> _EnableWindowsKey
            = new RoyalProperty<bool>( "EnableWindowsKey", false )
            { DefaultValue = false, Category = "Keyboard", FriendlyName = "Windows Keys Passthrough", SortOrder = 20 };

        public bool EnableWindowsKey
        {
            get { return GetPropertyValue( _EnableWindowsKey ); }
            set { SetPropertyValue( _EnableWindowsKey, value ); }
        }

        private static readonly RoyalProperty<bool> _EnableConvenienceKeyForwards
            = new RoyalProperty<bool>( "EnableConvenienceKeyForwards", false )
            { DefaultValue = true, Category = "Keyboard", FriendlyName = "Enable Convenience Keyboard Forwards", SortOrder = 25 };

        public bool EnableConvenienceKeyForwards
        {
            get { return GetPropertyValue( _EnableConvenienceKeyForwards ); }
            set { SetPropertyValue( _EnableConvenienceKeyForwards, value ); }
        }

        /// <summary>
        /// A layout kept as a string with an empty default; this class does not parse or validate
        /// it.
        /// </summary>
        private static readonly RoyalProperty<string> _KeyboardLayoutStr
            = new RoyalProperty<string>( "KeyboardLayoutStr", false )
            { DefaultValue = String.Empty, Category = "Keyboard", FriendlyName = "Layout", SortOrder = 30 };

        public string KeyboardLayoutStr
        {
            get { return GetPropertyValue( _KeyboardLayoutStr ); }
            set { SetPropertyValue( _KeyboardLayoutStr, value ); }
        }

        private static readonly RoyalProperty<bool> _SendUnicodeKeyboardEvents
            = new RoyalProperty<bool>( "SendUnicodeKeyboardEvents", false )
            { DefaultValue = false, Category = "Keyboard", FriendlyName = "Send Key Presses as Unicode", SortOrder = 40 };

        public bool SendUnicodeKeyboardEvents
        {
            get { return GetPropertyValue( _SendUnicodeKeyboardEvents ); }
            set { SetPropertyValue( _SendUnicodeKeyboardEvents, value ); }
        }

        /// <summary>
        /// Another enum stored as int, defaulting to (int)RoyalNetworkConnectionType.Automatic. The
        /// Performance flags after it are independent booleans, and nothing here derives them from
        /// this type.
        /// </summary>
        private static readonly RoyalProperty<int> _NetworkConnectionType
            = new RoyalProperty<int>( "NetworkConnectionType", false )
            { DefaultValue = (int)RoyalNetworkConnectionType.Automatic, Category = "Performance", FriendlyName = "Network Connection Type", SortOrder = 5 };

        public int NetworkConnectionType
        {
            get { return GetPropertyValue( _NetworkConnectionType ); }
            set { SetPropertyValue( _NetworkConnectionType, value ); }
        }

        private static readonly RoyalProperty<bool> _AllowTextCursorBlinking
            = new RoyalProperty<bool>( "AllowTextCursorBlinking", false )
            { DefaultValue = true, Category = "Performance", FriendlyName = "Text Cursor Blinking", SortOrder = 10 };

        public bool AllowTextCursorBlinking
        {
            get { return GetPropertyValue( _AllowTextCursorBlinking ); }
            set { SetPropertyValue( _AllowTextCursorBlinking, value ); }
        }

        private static readonly RoyalProperty<bool> _AllowMouseCursorShadow
            = new RoyalProperty<bool>( "AllowMouseCursorShadow", false )
            { DefaultValue = true, Category = "Performance", FriendlyName = "Mouse Cursor Shadow", SortOrder = 20 };

        public bool AllowMouseCursorShadow
        {
            get { return GetPropertyValue( _AllowMouseCursorShadow ); }
            set { SetPropertyValue( _AllowMouseCursorShadow, value ); }
        }

        private static readonly RoyalProperty<bool> _AllowWallpaper
            = new RoyalProperty<bool>( "AllowWallpaper", false )
            { DefaultValue = true, Category = "Performance", FriendlyName = "Desktop Background", SortOrder = 30 };

        public bool AllowWallpaper
        {
            get { return GetPropertyValue( _AllowWallpaper ); }
            set { SetPropertyValue( _AllowWallpaper, value ); }
        }

        private static readonly RoyalProperty<bool> _AllowFontSmoothing
            = new RoyalProperty<bool>( "AllowFontSmoothing", false )
            { DefaultValue = true, Category = "Performance", FriendlyName = "Font Smoothing", SortOrder = 40 };

        public bool AllowFontSmoothing
        {
            get { return GetPropertyValue( _AllowFontSmoothing ); }
            set { SetPropertyValue( _AllowFontSmoothing, value ); }
        }

        /// <summary>
        /// Unlike most neighbouring Performance flags, this one declares false; the defaults in
        /// this group mix true and false, so copy the exact default when adding a similar flag.
        /// </summary>
        private static readonly RoyalProperty<bool> _AllowDesktopComposition
            = new RoyalProperty<bool>( "AllowDesktopComposition", false )
            { DefaultValue = false, Category = "Performance", FriendlyName = "Desktop Composition (Aero)", SortOrder = 50 };

        public bool AllowDesktopComposition
        {
            get { return GetPropertyValue( _AllowDesktopComposition ); }
            set { SetPropertyValue( _AllowDesktopComposition, value ); }
        }

        private static readonly RoyalProperty<bool> _AllowFullWindowDrag
            = new RoyalProperty<bool>( "AllowFullWindowDrag", false )
            { DefaultValue = true, Category = "Performance", FriendlyName = "Show Window Contents while Dragging", SortOrder = 60 };

        public bool AllowFullWindowDrag
        {
            get { return GetPropertyValue( _AllowFullWindowDrag ); }
            set { SetPropertyValue( _AllowFullWindowDrag, value ); }
        }

        private static readonly RoyalProperty<bool> _AllowMenuAnimations
            = new RoyalProperty<bool>( "AllowMenuAnimations", false )
            { DefaultValue = true, Category = "Performance", FriendlyName = "Menu Animations", SortOrder = 70 };

        public bool AllowMenuAnimations
        {
            get { return GetPropertyValue( _AllowMenuAnimations ); }
            set { SetPropertyValue( _AllowMenuAnimations, value ); }
        }

        private static readonly RoyalProperty<bool> _AllowThemes
            = new RoyalProperty<bool>("AllowThemes", false)
            { DefaultValue = true, Category = "Performance", FriendlyName = "Visual Styles", SortOrder = 80 };

        public bool AllowThemes
        {
            get { return GetPropertyValue(_AllowThemes); }
            set { SetPropertyValue(_AllowThemes, value); }
        }

        private static readonly RoyalProperty<bool> _RedirectDirectX
            = new RoyalProperty<bool>("RedirectDirectX", false)
            { DefaultValue = false, Category = "Performance", FriendlyName = "DirectX", SortOrder = 90 };

        public bool RedirectDirectX
        {
            get { return GetPropertyValue(_RedirectDirectX); }
            set { SetPropertyValue(_RedirectDirectX, value); }
        }

        private static readonly RoyalProperty<bool> _EnableHardwareMode
            = new RoyalProperty<bool>("EnableHardwareMode", false)
            { DefaultValue = false, Category = "Performance", FriendlyName = "Hardware Acceleration", SortOrder = 92 };

        public bool EnableHardwareMode
        {
            get { return GetPropertyValue(_EnableHardwareMode); }
            set { SetPropertyValue(_EnableHardwareMode, value); }
        }

        private static readonly RoyalProperty<bool> _BandwidthDetection
            = new RoyalProperty<bool>("BandwidthDetection", false)
            { DefaultValue = true, Category = "Performance", FriendlyName = "Bandwidth Detection", SortOrder = 95 };

        public bool BandwidthDetection
        {
            get { return GetPropertyValue(_BandwidthDetection); }
            set { SetPropertyValue(_BandwidthDetection, value); }
        }

        private static readonly RoyalProperty<bool> _EnableGraphicsPipeline
            = new RoyalProperty<bool>("EnableGraphicsPipeline", false)
            { DefaultValue = false, Category = "Performance", FriendlyName = "RDP8 Graphics Pipeline", SortOrder = 97 };

        public bool EnableGraphicsPipeline
        {
            get { return GetPropertyValue(_EnableGraphicsPipeline); }
            set { SetPropertyValue(_EnableGraphicsPipeline, value); }
        }

        /// <summary>
        /// Declares 0 as the default, with no range check; the meaning of a given size is left to
        /// the consumer.
        /// </summary>
        private static readonly RoyalProperty<int> _CacheSize
            = new RoyalProperty<int>("CacheSize", false)
            { DefaultValue = 0, Category = "Performance", FriendlyName = "Cache Size", SortOrder = 99 };

        public int CacheSize
        {
            get { return GetPropertyValue(_CacheSize); }
            set { SetPropertyValue(_CacheSize, value); }
        }

        /// <summary>
        /// StartProgram, WorkDir and MaximizeShell are stored independently; nothing here requires
        /// a working directory when a program is set.
        /// </summary>
        private static readonly RoyalProperty<String> _StartProgram
            = new RoyalProperty<String>( "StartProgram", false )
            { DefaultValue = String.Empty, Category = "Program", FriendlyName = "Program", SortOrder = 10 };

        public string StartProgram
        {
            get { return GetPropertyValue( _StartProgram ); }
            set { SetPropertyValue( _StartProgram, value ); }
        }

        private static readonly RoyalProperty<String> _WorkDir
            = new RoyalProperty<String>( "WorkDir", false )
            { DefaultValue = String.Empty, Category = "Program", FriendlyName = "Working Directory", SortOrder = 20 };

        public string WorkDir
        {
            get { return GetPropertyValue( _WorkDir ); }
            set { SetPropertyValue( _WorkDir, value ); }
        }

        private static readonly RoyalProperty<bool> _MaximizeShell
            = new RoyalProperty<bool>( "MaximizeShell", false )
            { DefaultValue = false, Category = "Program", FriendlyName = "Maximize", SortOrder = 30 };

        public bool MaximizeShell
        {
            get { return GetPropertyValue( _MaximizeShell ); }
            set { SetPropertyValue( _MaximizeShell, value ); }
        }

        /// <summary>
        /// The audio mode is an int holding a RoyalRDPSound value, defaulting to its Enable member.
        /// Audio capture beside it is a separate boolean.
        /// </summary>
        private static readonly RoyalProperty<int> _AudioRedirectionMode
            = new RoyalProperty<int>( "AudioRedirectionMode", false )
            { DefaultValue = (int)RoyalRDPSound.Enable, Category = "Redirection", FriendlyName = "Audio", SortOrder = 10 };

        public int AudioRedirectionMode
        {
            get { return GetPropertyValue( _AudioRedirectionMode ); }
            set { SetPropertyValue( _AudioRedirectionMode, value ); }
        }

        private static readonly RoyalProperty<bool> _AudioCaptureRedirectionMode
            = new RoyalProperty<bool>( "AudioCaptureRedirectionMode", false )
            { DefaultValue = false, Category = "Redirection", FriendlyName = "Record Audio from this Computer", SortOrder = 20 };

        public bool AudioCaptureRedirectionMode
        {
            get { return GetPropertyValue( _AudioCaptureRedirectionMode ); }
            set { SetPropertyValue( _AudioCaptureRedirectionMode, value ); }
        }

        private static readonly RoyalProperty<bool> _RedirectPrinters
            = new RoyalProperty<bool>( "RedirectPrinters", false )
            { DefaultValue = false, Category = "Redirection", FriendlyName = "Printers", SortOrder = 30 };

        public bool RedirectPrinters
        {
            get { return GetPropertyValue( _RedirectPrinters ); }
            set { SetPropertyValue( _RedirectPrinters, value ); }
        }

        private static readonly RoyalProperty<bool> _RedirectClipboard
            = new RoyalProperty<bool>( "RedirectClipboard", false )
            { DefaultValue = true, Category = "Redirection", FriendlyName = "Clipboard", SortOrder = 40 };

        public bool RedirectClipboard
        {
            get { return GetPropertyValue( _RedirectClipboard ); }
            set { SetPropertyValue( _RedirectClipboard, value ); }
        }

        private static readonly RoyalProperty<bool> _RedirectSmartCards
            = new RoyalProperty<bool>( "RedirectSmartCards", false )
            { DefaultValue = false, Category = "Redirection", FriendlyName = "Smart Cards", SortOrder = 50 };

        public bool RedirectSmartCards
        {
            get { return GetPropertyValue( _RedirectSmartCards ); }
            set { SetPropertyValue( _RedirectSmartCards, value ); }
        }

        private static readonly RoyalProperty<bool> _RedirectPorts
            = new RoyalProperty<bool>("RedirectPorts", false)
            { DefaultValue = false, Category = "Redirection", FriendlyName = "Ports", SortOrder = 60 };

        public bool RedirectPorts
        {
            get { return GetPropertyValue(_RedirectPorts); }
            set { SetPropertyValue(_RedirectPorts, value); }
        }

        private static readonly RoyalProperty<bool> _RedirectDevices
            = new RoyalProperty<bool>( "RedirectDevices", false )
            { DefaultValue = false, Category = "Redirection", FriendlyName = "Devices", SortOrder = 70 };

        public bool RedirectDevices
        {
            get { return GetPropertyValue( _RedirectDevices ); }
            set { SetPropertyValue( _RedirectDevices, value ); }
        }

        private static readonly RoyalProperty<bool> _RedirectPOSDevices
            = new RoyalProperty<bool>( "RedirectPOSDevices", false )
            { DefaultValue = false, Category = "Redirection", FriendlyName = "POS Devices", SortOrder = 80 };

        public bool RedirectPOSDevices
        {
            get { return GetPropertyValue( _RedirectPOSDevices ); }
            set { SetPropertyValue( _RedirectPOSDevices, value ); }
        }

        /// <summary>
        /// RedirectDrives is the switch and Drives holds the list as one string. Nothing here keeps
        /// the two consistent, so a list can be stored while redirection is off.
        /// </summary>
        private static readonly RoyalProperty<bool> _RedirectDrives
            = new RoyalProperty<bool>( "RedirectDrives", false )
            { DefaultValue = false, Category = "Redirection", FriendlyName = "Drives", SortOrder = 90 };

        public bool RedirectDrives
        {
            get { return GetPropertyValue( _RedirectDrives ); }
            set { SetPropertyValue( _RedirectDrives, value ); }
        }

        private static readonly RoyalProperty<String> _Drives
            = new RoyalProperty<String>( "Drives", false )
            { DefaultValue = String.Empty, Category = "Redirection", FriendlyName = "List of Drives", SortOrder = 100 };

        public string Drives
        {
            get { return GetPropertyValue( _Drives ); }
            set { SetPropertyValue( _Drives, value ); }
        }

        /// <summary>
        /// A hidden string paired with the visible RedirectPrinters flag; like Drives, its content
        /// is not parsed in this class.
        /// </summary>
        private static readonly RoyalProperty<String> _Printers
            = new RoyalProperty<String>( "Printers", false )
            { DefaultValue = String.Empty, Category = "Redirection", FriendlyName = "List of Printers", SortOrder = 110, IsHiddenProperty = true };

        public string Printers
        {
            get { return GetPropertyValue( _Printers ); }
            set { SetPropertyValue( _Printers, value ); }
        }

        /// <summary>
        /// The only setting in the Remote Assistance category, hidden and with an empty default
        /// path.
        /// </summary>
        private static readonly RoyalProperty<String> _RemoteAssistanceFilePath
            = new RoyalProperty<String>("RemoteAssistanceFilePath", false)
            { DefaultValue = String.Empty, Category = "Remote Assistance", FriendlyName = "File Path for Remote Assistance", SortOrder = 0, IsHiddenProperty = true };

        public string RemoteAssistanceFilePath
        {
            get { return GetPropertyValue(_RemoteAssistanceFilePath); }
            set { SetPropertyValue(_RemoteAssistanceFilePath, value); }
        }

        /// <summary>
        /// TempSmartSizing and TempSmartReconnect are ordinary auto-properties, not descriptors.
        /// They are absent from LocalProperties, so the property registry does not know them and
        /// they start false on each new instance.
        /// </summary>
        public bool TempSmartSizing { get; set; }

        public bool TempSmartReconnect { get; set; }

        /// <summary>
        /// The last entry in LocalProperties. A new setting needs both a descriptor here and a
        /// matching dictionary entry, or it will not reach AllProperties.
        /// </summary>
        private static readonly RoyalProperty<bool> _UseMultiMon
            = new RoyalProperty<bool>("UseMultiMon", false)
            { DefaultValue = false, Category = "Window Mode", FriendlyName = "Use Multiple Monitors", SortOrder = 15 };

        public bool UseMultiMon
        {
            get { return GetPropertyValue(_UseMultiMon); }
            set { SetPropertyValue(_UseMultiMon, value); }
        }

        #endregion

        #region [ Properties ]

        /// <summary>
        /// Builds the merged registries lazily. The first call on this type copies the base
        /// dictionaries and overlays the local ones. Every call, including the first, then points
        /// the instance's registered maps at the shared static results.
        /// </summary>
        protected override void InitializeProperties()
        {
            // Runs first so the base class completes its own setup. The assignments after the
            // merge then overwrite whatever the base stored in RegisteredProperties and
            // RegisteredPasswordProperties.
            base.InitializeProperties();

            // AllProperties is static, so the merge happens once and later instances reuse the
            // result. Changes made to RoyalConnection.AllProperties after that point are not
            // picked up, because the merged map is a separate copy.
            if ( AllProperties == null )
            {
                // RoyalConnection.AllProperties is qualified explicitly because the unqualified
                // name here means this class's static field of the same name, which is still null
                // at this point.
                var allProperties = new Dictionary<String, RoyalPropertyBase>( RoyalConnection.AllProperties );

                // Indexer assignment, not Add, so a local key that also exists in the base
                // replaces the base descriptor instead of throwing. For example, a base entry
                // "RDPPort" would end up mapped to _RDPPort.
                foreach (var lp in LocalProperties.ToList())
                    allProperties[lp.Key] = lp.Value;

                // The field is assigned only after the copy is fully built, so a reader never sees
                // a partly merged map through AllProperties.
                AllProperties = allProperties;
            }

            // Every instance receives the same dictionary object. Mutating RegisteredProperties
            // through one instance would therefore affect all instances of this type.
            RegisteredProperties = AllProperties;

            // Same lazy pattern for password descriptors: copy the base map, overlay
            // LocalPasswordProperties by key, then publish the result.
            if (PasswordProperties == null)
            {
                var allPasswordProperties = new Dictionary<String, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);

                foreach (var lp in LocalPasswordProperties.ToList())
                    allPasswordProperties[lp.Key] = lp.Value;

                PasswordProperties = allPasswordProperties;
            }

            // Shared across instances in the same way as RegisteredProperties.
            RegisteredPasswordProperties = PasswordProperties;
        }

        /// <summary>
        /// Static initializers run in textual order. This map must stay below every descriptor it
        /// lists, or it would capture null entries. The collection initializer calls Add, so a
        /// duplicate key throws when the type is first initialized.
        /// </summary>
        static readonly Dictionary<String, RoyalPropertyBase> LocalProperties   = new Dictionary<String, RoyalPropertyBase>
        {
            { "RDPPort", _RDPPort},
            { "ConnectToAdministerOrConsole", _ConnectToAdministerOrConsole},
            { "RestrictedAdminMode", _RestrictedAdminMode},
            { "SessionTakeoverWarning", _SessionTakeoverWarning},
            { "EnableAutoReconnect", _EnableAutoReconnect},
            { "MaxReconnectAttempts", _MaxReconnectAttempts},
            { "Compression", _Compression},
            { "AuthenticationLevel", _AuthenticationLevel},
            { "NetworkLevelAuthentication", _NetworkLevelAuthentication},
            { "TLSEncryption", _TLSEncryption},
            { "AllowBackgroundInput", _AllowBackgroundInput},
            { "GrabFocusOnConnect", _GrabFocusOnConnect},
            { "BitmapPersistence", _BitmapPersistence},
            { "GlyphCache", _GlyphCache},
            { "PublicMode", _PublicMode},
            { "PlugInDlls", _PlugInDlls},
            { "LoadBalanceInfo", _LoadBalanceInfo},
            { "KeepAliveInterval", _KeepAliveInterval},
            { "DashboardAutoHyperVInfo", _DashboardAutoHyperVInfo},
            { "DashboardHyperVPerformanceInfo", _DashboardHyperVPerformanceInfo },
            { "DashboardAutoSessionInfo", _DashboardAutoSessionInfo},
            { "DashboardAutoProcessInfo", _DashboardAutoProcessInfo},
            { "DashboardUseCredential", _DashboardUseCredential},
            { "PinConnectionBar", _PinConnectionBar},
            { "DoNotShowConnectionBar", _DoNotShowConnectionBar},
            { "ColorDepth", _ColorDepth},
            { "DesktopWidth", _DesktopWidth},
            { "DesktopHeight", _DesktopHeight},
            { "SmartReconnect", _SmartReconnect},
            { "SmartSizing", _SmartSizing},
            { "UseRetinaResolution", _UseRetinaResolution},
            { "ScaleFactor", _ScaleFactor},
            { "AutomaticallyCalculateScaleFactor", _AutomaticallyCalculateScaleFactor},
            { "GatewayUsageMethod", _GatewayUsageMethod},
            { "GatewayTransportType", _GatewayTransportType },
            { "GatewayHostName", _GatewayHostName},
            { "GatewayCredentialMode", _GatewayCredentialMode},
            { "GatewayCredentialID", _GatewayCredentialID},
            { "GatewayCredentialName", _GatewayCredentialName},
            { "GatewayUserName", _GatewayUserName},
            { "GatewayPassword", _GatewayPassword},
            { "PhysicalAddress", _PhysicalAddress},
            { "HyperVMode", _HyperVMode},
            { "HyperVPort", _HyperVPort},
            { "HyperVInstance", _HyperVInstance},
            { "HyperVEnhancedSessionMode", _HyperVEnhancedSessionMode},
            { "AcceleratorPassthrough", _AcceleratorPassthrough},
            { "EnableWindowsKey", _EnableWindowsKey},
            { "EnableConvenienceKeyForwards", _EnableConvenienceKeyForwards},
            { "KeyboardLayoutStr", _KeyboardLayoutStr},
            { "SendUnicodeKeyboardEvents", _SendUnicodeKeyboardEvents},
            { "NetworkConnectionType", _NetworkConnectionType},
            { "AllowTextCursorBlinking", _AllowTextCursorBlinking},
            { "AllowMouseCursorShadow", _AllowMouseCursorShadow},
            { "AllowWallpaper", _AllowWallpaper},
            { "AllowFontSmoothing", _AllowFontSmoothing},
            { "AllowDesktopComposition", _AllowDesktopComposition},
            { "AllowFullWindowDrag", _AllowFullWindowDrag},
            { "AllowMenuAnimations", _AllowMenuAnimations},
            { "AllowThemes", _AllowThemes},
            { "RedirectDirectX", _RedirectDirectX},
            { "EnableHardwareMode", _EnableHardwareMode},
            { "BandwidthDetection", _BandwidthDetection},
            { "EnableGraphicsPipeline", _EnableGraphicsPipeline},
            { "CacheSize", _CacheSize },
            { "StartProgram", _StartProgram},
            { "WorkDir", _WorkDir},
            { "MaximizeShell", _MaximizeShell},
            { "AudioRedirectionMode", _AudioRedirectionMode},
            { "AudioCaptureRedirectionMode", _AudioCaptureRedirectionMode},
            { "RedirectPrinters", _RedirectPrinters},
            { "RedirectClipboard", _RedirectClipboard},
            { "RedirectSmartCards", _RedirectSmartCards},
            { "RedirectPorts", _RedirectPorts},
            { "RedirectDevices", _RedirectDevices},
            { "RedirectPOSDevices", _RedirectPOSDevices},
            { "RedirectDrives", _RedirectDrives},
            { "Drives", _Drives},
            { "Printers", _Printers},
            { "RemoteAssistanceFilePath", _RemoteAssistanceFilePath},
            { "UseMultiMon", _UseMultiMon }
        };

        /// <summary>
        /// Starts as null and is filled by the first InitializeProperties call. Its null state is
        /// the signal that the merge has not happened yet, so it must not be preset.
        /// </summary>
        protected static Dictionary<String, RoyalPropertyBase> AllProperties = null;

        /// <summary>
        /// Lists only the password-typed descriptors; at present that is _GatewayPassword, which is
        /// also in LocalProperties.
        /// </summary>
        static readonly Dictionary<String, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<String, RoyalPasswordProperty>
        {
            { "GatewayPassword", _GatewayPassword }
        };

        /// <summary>
        /// Null until the first InitializeProperties call, and then shared by all instances, like
        /// AllProperties.
        /// </summary>
        protected static Dictionary<String, RoyalPasswordProperty> PasswordProperties = null;

        #endregion
    }
}
