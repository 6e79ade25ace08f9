/*
 * Describes a web page connection as a set of named, typed settings, each held in a static
 * descriptor with a default value, a category, a sort order and visibility flags. Every public
 * setting reads and writes through GetPropertyValue and SetPropertyValue with its descriptor.
 * Construction calls InitializeProperties, which merges the inherited descriptors with this
 * class's own into static registries once and then points each instance at them. The auto-fill
 * helpers share one rule: the connection's own non-blank mappings win, and only when there are
 * none do they fall back to the effective credential found in the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;

namespace TaltaBex
{
	/// <summary>
	/// Connection to Web Site
	/// </summary>
	public class RoyalWebConnection : RoyalConnection
	{
		/// <summary>
		/// Returned by ObjectType and appended to the inherited hierarchy string in
		/// ObjectTypeHirachy.
		/// </summary>
		public const string ObjectTypeName = "RoyalWebConnection";
		public const string ObjectTypeFullName = "Web Page Connection";
		public const string ObjectTypeShortName = "Web Page";

		#region Constants
		#endregion

		#region Variables

		/// <summary>
		/// Visible mapping list with SortOrder 0. The auto-fill helpers below read
		/// AutoFillMappingX, not this property.
		/// </summary>
		private static readonly RoyalProperty<string[]> _AutoFillMapping = new RoyalProperty<string[]>("AutoFillMapping", false)
		{
			DefaultValue = new string[0],
		    Category = "Advanced",
			FriendlyName = "AutoFillMapping",
			SortOrder = 0,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		/// <summary>
		/// Hidden mapping list that every auto-fill helper here filters and checks. A non-blank
		/// entry in it stops the fallback to the credential's mappings, delay and retry setting.
		/// </summary>
		private static readonly RoyalProperty<string[]> _AutoFillMappingX = new RoyalProperty<string[]>("AutoFillMappingX", false)
		{
			DefaultValue = new string[0],
		    Category = "Advanced",
			FriendlyName = "AutoFillMappingX",
			SortOrder = 0,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = true,
			SkipIsModifiedCheck = false
		};
		/// <summary>
		/// Default of 200 is what GetAutoFillDelay returns when the connection has its own
		/// mappings, or when no credential can be resolved.
		/// </summary>
		private static readonly RoyalProperty<int> _AutoFillDelay = new RoyalProperty<int>("AutoFillDelay", false)
		{
			DefaultValue = 200,
		    Category = "Advanced",
			FriendlyName = "Auto Fill Delay",
			SortOrder = 2,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		/// <summary>
		/// Returned by GetRetryAutoFillUntilSuccess under the same conditions as the delay above.
		/// </summary>
		private static readonly RoyalProperty<bool> _RetryAutoFillUntilSuccess = new RoyalProperty<bool>("RetryAutoFillUntilSuccess", false)
		{
			DefaultValue = false,
		    Category = "Advanced",
			FriendlyName = "Retry Auto Fill until success",
			SortOrder = 5,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<bool> _UseBasicAuth = new RoyalProperty<bool>("UseBasicAuth", false)
		{
			DefaultValue = false,
		    Category = "Advanced",
			FriendlyName = "Use Basic Authentication",
			SortOrder = 10,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<bool> _OpenLinksInBrowser = new RoyalProperty<bool>("OpenLinksInBrowser", false)
		{
			DefaultValue = false,
		    Category = "Advanced",
			FriendlyName = "Open Links in Default Browser",
			SortOrder = 20,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _OpenPopupsInBrowser = new RoyalProperty<bool>("OpenPopupsInBrowser", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Open Popups in Default Browser",
			SortOrder = 25,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _ScriptErrorsSuppressed = new RoyalProperty<bool>("ScriptErrorsSuppressed", false)
		{
			DefaultValue = false,
		    Category = "Advanced",
			FriendlyName = "Suppress Web Browser Dialogs",
			SortOrder = 30,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _IgnoreCertificateErrors = new RoyalProperty<bool>("IgnoreCertificateErrors", false)
		{
			DefaultValue = false,
		    Category = "Advanced",
			FriendlyName = "Ignore Certificate Errors",
			SortOrder = 35,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _ShowToolbar = new RoyalProperty<bool>("ShowToolbar", false)
		{
			DefaultValue = false,
		    Category = "Advanced",
			FriendlyName = "Show Browser Toolbar",
			SortOrder = 40,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<bool> _AutoRefresh = new RoyalProperty<bool>("AutoRefresh", false)
		{
			DefaultValue = false,
		    Category = "Advanced",
			FriendlyName = "Auto Refresh",
			SortOrder = 50,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		/// <summary>
		/// Descriptor default of 60. TempAutoRefreshInterval is a separate plain property and does
		/// not read this value.
		/// </summary>
		private static readonly RoyalProperty<int> _AutoRefreshIntervalInSeconds = new RoyalProperty<int>("AutoRefreshIntervalInSeconds", false)
		{
			DefaultValue = 60,
		    Category = "Advanced",
			FriendlyName = "Refresh Interval",
			SortOrder = 60,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		/// <summary>
		/// Width and height both default to 0. The Temp width and height properties further down
		/// are separate plain properties that do not read these values.
		/// </summary>
		private static readonly RoyalProperty<int> _BrowserWidth = new RoyalProperty<int>("BrowserWidth", false)
		{
			DefaultValue = 0,
		    Category = "Advanced",
			FriendlyName = "Browser Width",
			SortOrder = 70,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		private static readonly RoyalProperty<int> _BrowserHeight = new RoyalProperty<int>("BrowserHeight", false)
		{
			DefaultValue = 0,
		    Category = "Advanced",
			FriendlyName = "Browser Height",
			SortOrder = 80,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<string> _CustomUserAgentString = new RoyalProperty<string>("CustomUserAgentString", false)
		{
			DefaultValue = String.Empty,
			Category = "Advanced",
			FriendlyName = "Custom User Agent String",
			SortOrder = 90,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Stored as an int with default 0. The meaning of each number is decided by the code that
		/// consumes it.
		/// </summary>
		private static readonly RoyalProperty<int> _CookieStorageMode = new RoyalProperty<int>("CookieStorageMode", false)
		{
			DefaultValue = 0,
			Category = "Advanced",
			FriendlyName = "Cookie Storage Mode",
			SortOrder = 100,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Int setting whose default is 1, unlike the other mode settings here, which default to 0.
		/// </summary>
		private static readonly RoyalProperty<int> _WebKitEngineMode = new RoyalProperty<int>("WebKitEngineMode", false)
		{
			DefaultValue = 1,
			Category = "Advanced",
			FriendlyName = "WebKitEngineMode",
			SortOrder = 110,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Descriptor default of 60, in the same "Advanced" category as the settings above.
		/// </summary>
		private static readonly RoyalProperty<int> _Timeout = new RoyalProperty<int>("Timeout", false)
		{
			DefaultValue = 60,
			Category = "Advanced",
			FriendlyName = "Timeout Interval",
			SortOrder = 120,
			
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Hidden from the property list. It sits in the "Content" category next to
		/// UseCustomContent, which is visible.
		/// </summary>
		private static readonly RoyalProperty<string> _Content = new RoyalProperty<string>("Content", false)
		{
			DefaultValue = string.Empty,
			Category = "Content",
			FriendlyName = "Content",
			SortOrder = 0,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = true,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _UseCustomContent = new RoyalProperty<bool>("UseCustomContent", false)
		{
			DefaultValue = false,
			Category = "Content",
			FriendlyName = "Custom Content",
			SortOrder = 10,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Defaults to true, so a new connection has this dashboard setting switched on until it is
		/// changed.
		/// </summary>
		private static readonly RoyalProperty<bool> _DashboardShowPage = new RoyalProperty<bool>("DashboardShowPage", false)
		{
			DefaultValue = true,
			Category = "Dashboard",
			FriendlyName = "Show Web Page in Dashboard",
			SortOrder = 10,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// First of the "Engine" settings. Their sort orders run from 10 to 350 within that
		/// category.
		/// </summary>
		private static readonly RoyalProperty<bool> _UseDedicatedEngine = new RoyalProperty<bool>("UseDedicatedEngine", false)
		{
			DefaultValue = false,
			Category = "Engine",
			FriendlyName = "Use Dedicated Engine",
			SortOrder = 10,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _LoadImages = new RoyalProperty<bool>("LoadImages", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Load Images",
			SortOrder = 20,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _AllowZooming = new RoyalProperty<bool>("AllowZooming", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Allow Zooming",
			SortOrder = 30,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _AllowJavaScript = new RoyalProperty<bool>("AllowJavaScript", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Allow JavaScript",
			SortOrder = 40,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _AllowClipboardAccess = new RoyalProperty<bool>("AllowClipboardAccess", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Allow Clipboard Access",
			SortOrder = 50,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _AllowOpenWindow = new RoyalProperty<bool>("AllowOpenWindow", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Allow Open Window",
			SortOrder = 60,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _AllowCloseWindow = new RoyalProperty<bool>("AllowCloseWindow", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Allow Close Window",
			SortOrder = 70,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _AllowPlugins = new RoyalProperty<bool>("AllowPlugins", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Allow Plugins",
			SortOrder = 100,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _DisableBuiltInPlugins = new RoyalProperty<bool>("DisableBuiltInPlugins", false)
		{
			DefaultValue = false,
			Category = "Engine",
			FriendlyName = "Disable Built-In Plugins",
			SortOrder = 110,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _ScanCommonPlugins = new RoyalProperty<bool>("ScanCommonPlugins", false)
		{
			DefaultValue = true,
			Category = "Engine",
			FriendlyName = "Scan Common Plugins",
			SortOrder = 120,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Defaults to an empty array rather than null, so readers can enumerate it without a null
		/// check.
		/// </summary>
		private static readonly RoyalProperty<string[]> _AdditionalPluginDirs = new RoyalProperty<string[]>("AdditionalPluginDirs", false)
		{
			DefaultValue = new string[0],
			Category = "Engine",
			FriendlyName = "Additional Plugin Directories",
			SortOrder = 130,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Proxy settings take sort orders 200 to 280, so they are listed together after the plugin
		/// settings.
		/// </summary>
		private static readonly RoyalProperty<int> _ProxyMode = new RoyalProperty<int>("ProxyMode", false)
		{
			DefaultValue = 0,
			Category = "Engine",
			FriendlyName = "Proxy Mode",
			SortOrder = 200,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<string> _ProxyHostname = new RoyalProperty<string>("ProxyHostname", false)
		{
			DefaultValue = string.Empty,
			Category = "Engine",
			FriendlyName = "Proxy Server",
			SortOrder = 210,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<int> _ProxyPort = new RoyalProperty<int>("ProxyPort", false)
		{
			DefaultValue = 8080,
			Category = "Engine",
			FriendlyName = "Proxy Port",
			SortOrder = 220,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<int> _ProxyCredentialMode = new RoyalProperty<int>("ProxyCredentialMode", false)
		{
			DefaultValue = 0,
			Category = "Engine",
			FriendlyName = "Proxy Credential Mode",
			SortOrder = 230,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};
		
		/// <summary>
		/// Only descriptor in this class with IsIdReferenceField set. It holds a Guid that defaults
		/// to Guid.Empty, and ProxyCredentialName sits next to it as the name alternative.
		/// </summary>
		private static readonly RoyalProperty<Guid> _ProxyCredentialID = new RoyalProperty<Guid>("ProxyCredentialID", false)
		{
			DefaultValue = Guid.Empty,
			Category = "Engine",
			FriendlyName = "Credential ID",
			SortOrder = 240,

			IsCommonField = false,
			IsIdReferenceField = true,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<string> _ProxyCredentialName = new RoyalProperty<string>("ProxyCredentialName", false)
		{
			DefaultValue = String.Empty,
			Category = "Engine",
			FriendlyName = "Credential Name",
			SortOrder = 250,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<string> _ProxyUserName = new RoyalProperty<string>("ProxyUserName", false)
		{
			DefaultValue = string.Empty,
			Category = "Engine",
			FriendlyName = "Proxy Username",
			SortOrder = 260,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Built as a RoyalPasswordProperty, not a plain string property, and also listed in
		/// LocalPasswordProperties so it joins the password registry.
		/// </summary>
		private static readonly RoyalPasswordProperty _ProxyPassword = new RoyalPasswordProperty("ProxyPassword")
		{
			DefaultValue = string.Empty,
			Category = "Engine",
			FriendlyName = "Proxy Password",
			SortOrder = 270,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Also a RoyalPasswordProperty and listed in LocalPasswordProperties, so it is registered
		/// the same way as ProxyPassword.
		/// </summary>
		private static readonly RoyalPasswordProperty _ProxyBypass = new RoyalPasswordProperty("ProxyBypass")
		{
			DefaultValue = string.Empty,
			Category = "Engine",
			FriendlyName = "Proxy Bypass",
			SortOrder = 280,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _DisableGPU = new RoyalProperty<bool>("DisableGPU", false)
		{
			DefaultValue = false,
			Category = "Engine",
			FriendlyName = "Disable GPU",
			SortOrder = 300,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _DisableSpellChecker = new RoyalProperty<bool>("DisableSpellChecker", false)
		{
			DefaultValue = false,
			Category = "Engine",
			FriendlyName = "Disable Spell Checker",
			SortOrder = 310,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _DisableWebSecurity = new RoyalProperty<bool>("DisableWebSecurity", false)
		{
			DefaultValue = false,
			Category = "Engine",
			FriendlyName = "Disable Web Security",
			SortOrder = 320,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<bool> _DisableXSSAuditor = new RoyalProperty<bool>("DisableXSSAuditor", false)
		{
			DefaultValue = false,
			Category = "Engine",
			FriendlyName = "Disable XSS Auditor",
			SortOrder = 330,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Empty-string default, so an unset value is "", not null.
		/// </summary>
		private static readonly RoyalProperty<string> _CachePath = new RoyalProperty<string>("CachePath", false)
		{
			DefaultValue = "",
			Category = "Engine",
			FriendlyName = "Cache Path",
			SortOrder = 340,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		private static readonly RoyalProperty<string> _CustomCSS = new RoyalProperty<string>("CustomCSS", false)
		{
			DefaultValue = "",
			Category = "Engine",
			FriendlyName = "Custom CSS",
			SortOrder = 350,

			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false
		};

		/// <summary>
		/// Registry of this class's own descriptors, keyed by the same names the descriptors were
		/// built with. InitializeProperties reads only this dictionary, so a new descriptor that is
		/// not added here is never registered. Static initializers run in text order, so every
		/// descriptor above already exists when this runs. A duplicate key would make the
		/// initializer throw when the type is first used.
		/// </summary>
		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>()
		{
			{"AutoFillMapping",_AutoFillMapping},
			{"AutoFillMappingX",_AutoFillMappingX},
			{"AutoFillDelay",_AutoFillDelay},
			{"RetryAutoFillUntilSuccess",_RetryAutoFillUntilSuccess},
			{"UseBasicAuth",_UseBasicAuth},
			{"OpenLinksInBrowser",_OpenLinksInBrowser},
			{"OpenPopupsInBrowser",_OpenPopupsInBrowser},
			{"ScriptErrorsSuppressed",_ScriptErrorsSuppressed},
			{"IgnoreCertificateErrors",_IgnoreCertificateErrors},
			{"ShowToolbar",_ShowToolbar},
			{"AutoRefresh",_AutoRefresh},
			{"AutoRefreshIntervalInSeconds",_AutoRefreshIntervalInSeconds},
			{"BrowserWidth",_BrowserWidth},
			{"BrowserHeight", _BrowserHeight},
			{"CustomUserAgentString", _CustomUserAgentString},
			{"CookieStorageMode", _CookieStorageMode},
			{"WebKitEngineMode", _WebKitEngineMode},
			{"Timeout",_Timeout},
			{"Content",_Content},
			{"UseCustomContent",_UseCustomContent},
			{"DashboardShowPage", _DashboardShowPage},
			{"UseDedicatedEngine", _UseDedicatedEngine},
			{"LoadImages", _LoadImages},
			{"AllowZooming", _AllowZooming},
			{"AllowJavaScript", _AllowJavaScript},
			{"AllowClipboardAccess", _AllowClipboardAccess},
			{"AllowOpenWindow", _AllowOpenWindow},
			{"AllowCloseWindow", _AllowCloseWindow},
			{"AllowPlugins", _AllowPlugins},
			{"DisableBuiltInPlugins", _DisableBuiltInPlugins},
			{"ScanCommonPlugins", _ScanCommonPlugins},
			{"AdditionalPluginDirs", _AdditionalPluginDirs},
			{"ProxyMode", _ProxyMode},
			{"ProxyHostname", _ProxyHostname},
			{"ProxyPort", _ProxyPort},
			{"ProxyCredentialMode", _ProxyCredentialMode},
			{"ProxyCredentialID", _ProxyCredentialID},
			{"ProxyCredentialName", _ProxyCredentialName},
			{"ProxyUserName", _ProxyUserName},
			{"ProxyPassword", _ProxyPassword},
			{"ProxyBypass", _ProxyBypass},
			{"DisableGPU", _DisableGPU},
			{"DisableSpellChecker", _DisableSpellChecker},
			{"DisableWebSecurity", _DisableWebSecurity},
			{"DisableXSSAuditor", _DisableXSSAuditor},
			{"CachePath", _CachePath},
			{"CustomCSS", _CustomCSS},
		};

		/// <summary>
		/// Shared by all instances and built lazily on first construction. It has the same name as
		/// the base class's field, which is why InitializeProperties reaches the inherited set
		/// through RoyalConnection.AllProperties.
		/// </summary>
		protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;

		/// <summary>
		/// Subset of LocalProperties that holds only the password-type descriptors. It is merged
		/// into the password registry the same way LocalProperties is merged into the main one.
		/// </summary>
		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>()
		{
			{"ProxyPassword", _ProxyPassword},
			{"ProxyBypass", _ProxyBypass},
		};

		/// <summary>
		/// Static, null until the first instance runs InitializeProperties, then shared by every
		/// later instance.
		/// </summary>
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Runs the base constructor with the store first, then registers this class's descriptors.
		/// </summary>
		public RoyalWebConnection(RoyalStore royalStore)
			: base(royalStore)
		{
			// Must run before any setting is read or written, because GetPropertyValue and
			// SetPropertyValue work against the registries it assigns.
			InitializeProperties();
		}

		#endregion

		#region Properties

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
			// Extends the inherited hierarchy with this type's name. For example, a base value of
			// "A/B" gives "A/B/RoyalWebConnection".
			get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; }
		}
		/// <summary>
		/// True only when the hidden mapping list exists and has at least one entry that is not
		/// null or whitespace. Unlike ListInfoHasAutoFill, it ignores the credential's mappings.
		/// </summary>
		public bool HasAutoFillFields
		{
			get
			{
				// The null test comes first because the filter enumerates its argument, and LINQ
				// throws on a null source.
				return AutoFillMappingX != null && GetAutoFillMappingsWithoutEmptyMappings(this.AutoFillMappingX).Length != 0;
			}
		}

		/// <summary>
		/// Reports auto-fill as a human-readable boolean for list display. It is true if the
		/// connection has non-blank mappings, or if a credential resolved by CredentialMode has
		/// some.
		/// </summary>
		protected override string ListInfoHasAutoFill
		{
			get
			{
				// Own mappings are checked first, so the store lookups below run only when the
				// connection has none.
				if (GetAutoFillMappingsWithoutEmptyMappings(this.AutoFillMappingX).Length != 0) return true.ToHumanReadableString();

				RoyalCredential credential = null;

				// The credential is looked up by ID or by name depending on CredentialMode. Any
				// other mode leaves credential null, so the result depends only on the
				// connection's own mappings. This path does not use GetEffectiveCredential, which
				// the other auto-fill helpers call.
				if (this.CredentialMode == CredentialModes.CredentialIdByID)
				{
					credential = Store.GetObjectByID(this.CredentialId, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
				}
				else if (this.CredentialMode == CredentialModes.UseFromStore)
				{
					credential = Store.GetObjectByName(this.CredentialName, ObjectScopes.ExcludeTrashcan) as RoyalCredential;
				}

				// The "as" cast gives null when the looked-up object is not a RoyalCredential, and
				// that case reads as no auto-fill.
				if (credential != null && GetAutoFillMappingsWithoutEmptyMappings(credential.AutoFillMapping).Length != 0)
					return true.ToHumanReadableString();

				// Reached when neither the connection nor a resolved credential has a non-blank
				// mapping.
				return false.ToHumanReadableString();
			}
		}

		/// <summary>
		/// Returns the mappings auto-fill should use. When the credential path is taken, it also
		/// hands back the effective credential info and the resolved credential. Both out values
		/// stay null when the connection's own non-blank mappings are used.
		/// </summary>
		public string[] GetAutoFillMappings(out CredentialInfo credentialInfo, out RoyalCredential credential)
		{
			// Out parameters are set first so every return path leaves them defined, including the
			// early path where the connection's own mappings win.
			credentialInfo = null;
			credential = null;

			// For example, ["a", "", " "] filters to ["a"]. That is non-empty, so the credential
			// is never consulted and ["a"] is returned.
			string[] mappings = GetAutoFillMappingsWithoutEmptyMappings(this.AutoFillMappingX);
			if (mappings == null || mappings.Length == 0)
			{
				// Looked up only when the connection has no non-blank mappings. The result can be
				// null or carry Guid.Empty, and either leaves credential null.
				credentialInfo = this.GetEffectiveCredential(false, "");
				if (credentialInfo != null && credentialInfo.CredentialID != Guid.Empty)
				{
					// The lookup passes ObjectScopes.ExcludeTrashcan, and a found object that is
					// not a RoyalCredential becomes null through the cast.
					credential = Store.GetObjectByID(credentialInfo.CredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

					if (credential != null)
					{
						// The credential's own mapping list is filtered with the same
						// blank-dropping rule as the connection's.
						mappings = GetAutoFillMappingsWithoutEmptyMappings(credential.AutoFillMapping);
					}
				}
			}
			// The result is the connection's filtered array or the credential's filtered array. If
			// the credential cannot be resolved, it is the connection's empty filtered array.
			return mappings;
		}

		/// <summary>
		/// Uses the same decision as GetAutoFillMappings, so the retry setting comes from wherever
		/// the mappings come from. One exception: a resolved credential whose mappings are all
		/// blank still supplies its retry value here.
		/// </summary>
		public bool GetRetryAutoFillUntilSuccess()
		{
			string[] mappings = GetAutoFillMappingsWithoutEmptyMappings(this.AutoFillMappingX);
			if (mappings == null || mappings.Length == 0)
			{
				CredentialInfo credentialInfo = null;
				RoyalCredential credential = null;

				credentialInfo = this.GetEffectiveCredential(false, "");
				if (credentialInfo != null && credentialInfo.CredentialID != Guid.Empty)
				{
					credential = Store.GetObjectByID(credentialInfo.CredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

					if (credential != null)
					{
						return credential.RetryAutoFillUntilSuccess;
					}
				}
			}
			// Used when the connection has its own mappings, or when no credential could be
			// resolved.
			return this.RetryAutoFillUntilSuccess;
		}

		/// <summary>
		/// Chooses the delay with the same steps as GetRetryAutoFillUntilSuccess. For example, with
		/// AutoFillMappingX of ["", " "] and a resolvable credential, the credential's
		/// AutoFillDelay is returned. If no credential resolves, the connection's value is
		/// returned, which defaults to 200.
		/// </summary>
		public int GetAutoFillDelay()
		{
			string[] mappings = GetAutoFillMappingsWithoutEmptyMappings(this.AutoFillMappingX);
			if (mappings == null || mappings.Length == 0)
			{
				CredentialInfo credentialInfo = null;
				RoyalCredential credential = null;

				credentialInfo = this.GetEffectiveCredential(false, "");
				if (credentialInfo != null && credentialInfo.CredentialID != Guid.Empty)
				{
					credential = Store.GetObjectByID(credentialInfo.CredentialID, ObjectScopes.ExcludeTrashcan) as RoyalCredential;

					if (credential != null)
					{
						return credential.AutoFillDelay;
					}
				}
			}
			// Reached when the connection has its own mappings, or no credential was found.
			return this.AutoFillDelay;
		}

		/// <summary>
		/// Internal and static so credential mappings can pass through the same filter. It always
		/// returns a new array, never null, when given a non-null input.
		/// </summary>
		internal static string[] GetAutoFillMappingsWithoutEmptyMappings(string[] mappings)
		{
			// Keeps entries in their original order and drops those that are null, empty or
			// whitespace only. For example, ["x", null, "", "  ", "y"] becomes ["x", "y"].
			return (from m in mappings where !String.IsNullOrWhiteSpace(m) select m).ToArray();
		}

		/// <summary>
		/// Fixed value for this type, returned by the RoyalObjectTypeSortOrder override.
		/// </summary>
		public override int RoyalObjectTypeSortOrder
		{
			get { return 1400; }
		}

		public string[] AutoFillMapping
		{
			get { return GetPropertyValue(_AutoFillMapping); }
			set { SetPropertyValue(_AutoFillMapping, value); }
		}

		/// <summary>
		/// Backed by the hidden descriptor, and the property every auto-fill helper here reads.
		/// </summary>
		public string[] AutoFillMappingX
		{
			get { return GetPropertyValue(_AutoFillMappingX); }
			set { SetPropertyValue(_AutoFillMappingX, value); }
		}

		public int AutoFillDelay
		{
			get { return GetPropertyValue(_AutoFillDelay); }
			set { SetPropertyValue(_AutoFillDelay, value); }
		}

		public bool RetryAutoFillUntilSuccess
		{
			get { return GetPropertyValue(_RetryAutoFillUntilSuccess); }
			set { SetPropertyValue(_RetryAutoFillUntilSuccess, value); }
		}

		public bool UseBasicAuth
		{
			get { return GetPropertyValue(_UseBasicAuth); }
			set { SetPropertyValue(_UseBasicAuth, value); }
		}

		public bool OpenLinksInBrowser
		{
			get { return GetPropertyValue(_OpenLinksInBrowser); }
			set { SetPropertyValue(_OpenLinksInBrowser, value); }
		}

		public bool OpenPopupsInBrowser
		{
			get { return GetPropertyValue(_OpenPopupsInBrowser); }
			set { SetPropertyValue(_OpenPopupsInBrowser, value); }
		}

		public bool ScriptErrorsSuppressed
		{
			get { return GetPropertyValue(_ScriptErrorsSuppressed); }
			set { SetPropertyValue(_ScriptErrorsSuppressed, value); }
		}
		
		public bool IgnoreCertificateErrors
		{
			get { return GetPropertyValue(_IgnoreCertificateErrors); }
			set { SetPropertyValue(_IgnoreCertificateErrors, value); }
		}

		public bool ShowToolbar
		{
			get { return GetPropertyValue(_ShowToolbar); }
			set { SetPropertyValue(_ShowToolbar, value); }
		}

		public bool AutoRefresh
		{
			get { return GetPropertyValue(_AutoRefresh); }
			set { SetPropertyValue(_AutoRefresh, value); }
		}

		public int AutoRefreshIntervalInSeconds
		{
			get { return GetPropertyValue(_AutoRefreshIntervalInSeconds); }
			set { SetPropertyValue(_AutoRefreshIntervalInSeconds, value); }
		}

		public int BrowserWidth
		{
			get { return GetPropertyValue(_BrowserWidth); }
			set { SetPropertyValue(_BrowserWidth, value); }
		}

		public int BrowserHeight
		{
			get { return GetPropertyValue(_BrowserHeight); }
			set { SetPropertyValue(_BrowserHeight, value); }
		}

		public string CustomUserAgentString
		{
			get { return this.GetPropertyValue(_CustomUserAgentString); }
			set { this.SetPropertyValue(_CustomUserAgentString, value); }
		}

		public int CookieStorageMode
		{
			get { return GetPropertyValue(_CookieStorageMode); }
			set { SetPropertyValue(_CookieStorageMode, value); }
		}

		public int WebKitEngineMode
		{
			get { return GetPropertyValue(_WebKitEngineMode); }
			set { SetPropertyValue(_WebKitEngineMode, value); }
		}

		public int Timeout
		{
			get { return GetPropertyValue(_Timeout); }
			set { SetPropertyValue(_Timeout, value); }
		}

		public string Content
		{
			get { return this.GetPropertyValue(_Content); }
			set { this.SetPropertyValue(_Content, value); }
		}

		public bool UseCustomContent
		{
			get { return this.GetPropertyValue(_UseCustomContent); }
			set { this.SetPropertyValue(_UseCustomContent, value); }
		}

		public bool DashboardShowPage
		{
			get { return this.GetPropertyValue(_DashboardShowPage); }
			set { this.SetPropertyValue(_DashboardShowPage, value); }
		}

		public bool UseDedicatedEngine
		{
			get { return this.GetPropertyValue(_UseDedicatedEngine); }
			set { this.SetPropertyValue(_UseDedicatedEngine, value); }
		}

		public bool LoadImages
		{
			get { return this.GetPropertyValue(_LoadImages); }
			set { this.SetPropertyValue(_LoadImages, value); }
		}

		public bool AllowZooming
		{
			get { return this.GetPropertyValue(_AllowZooming); }
			set { this.SetPropertyValue(_AllowZooming, value); }
		}

		public bool AllowJavaScript
		{
			get { return this.GetPropertyValue(_AllowJavaScript); }
			set { this.SetPropertyValue(_AllowJavaScript, value); }
		}

		public bool AllowClipboardAccess
		{
			get { return this.GetPropertyValue(_AllowClipboardAccess); }
			set { this.SetPropertyValue(_AllowClipboardAccess, value); }
		}

		public bool AllowOpenWindow
		{
			get { return this.GetPropertyValue(_AllowOpenWindow); }
			set { this.SetPropertyValue(_AllowOpenWindow, value); }
		}

		public bool AllowCloseWindow
		{
			get { return this.GetPropertyValue(_AllowCloseWindow); }
			set { this.SetPropertyValue(_AllowCloseWindow, value); }
		}

		public bool AllowPlugins
		{
			get { return this.GetPropertyValue(_AllowPlugins); }
			set { this.SetPropertyValue(_AllowPlugins, value); }
		}

		public bool DisableBuiltInPlugins
		{
			get { return this.GetPropertyValue(_DisableBuiltInPlugins); }
			set { this.SetPropertyValue(_DisableBuiltInPlugins, value); }
		}

		public bool ScanCommonPlugins
		{
			get { return this.GetPropertyValue(_ScanCommonPlugins); }
			set { this.SetPropertyValue(_ScanCommonPlugins, value); }
		}

		public string[] AdditionalPluginDirs
		{
			get { return this.GetPropertyValue(_AdditionalPluginDirs); }
			set { this.SetPropertyValue(_AdditionalPluginDirs, value); }
		}

		public int ProxyMode
		{
			get { return this.GetPropertyValue(_ProxyMode); }
			set { this.SetPropertyValue(_ProxyMode, value); }
		}

		public string ProxyHostname
		{
			get { return this.GetPropertyValue(_ProxyHostname); }
			set { this.SetPropertyValue(_ProxyHostname, value); }
		}

		public int ProxyPort
		{
			get { return this.GetPropertyValue(_ProxyPort); }
			set { this.SetPropertyValue(_ProxyPort, value); }
		}

		public int ProxyCredentialMode
		{
			get { return this.GetPropertyValue(_ProxyCredentialMode); }
			set { this.SetPropertyValue(_ProxyCredentialMode, value); }
		} 
		
		public Guid ProxyCredentialID
		{
			get { return this.GetPropertyValue(_ProxyCredentialID); }
			set { this.SetPropertyValue(_ProxyCredentialID, value); }
		}

		public string ProxyCredentialName
		{
			get { return this.GetPropertyValue(_ProxyCredentialName); }
			set { this.SetPropertyValue(_ProxyCredentialName, value); }
		}

		public string ProxyUserName
		{
			get { return this.GetPropertyValue(_ProxyUserName); }
			set { this.SetPropertyValue(_ProxyUserName, value); }
		}

		/// <summary>
		/// Stored through a RoyalPasswordProperty descriptor, which is also registered in the
		/// password registry.
		/// </summary>
		public string ProxyPassword
		{
			get { return this.GetPropertyValue(_ProxyPassword); }
			set { this.SetPropertyValue(_ProxyPassword, value); }
		}

		public string ProxyBypass
		{
			get { return this.GetPropertyValue(_ProxyBypass); }
			set { this.SetPropertyValue(_ProxyBypass, value); }
		}

		public bool DisableGPU
		{
			get { return this.GetPropertyValue(_DisableGPU); }
			set { this.SetPropertyValue(_DisableGPU, value); }
		}

		public bool DisableSpellChecker
		{
			get { return this.GetPropertyValue(_DisableSpellChecker); }
			set { this.SetPropertyValue(_DisableSpellChecker, value); }
		}

		public bool DisableWebSecurity
		{
			get { return this.GetPropertyValue(_DisableWebSecurity); }
			set { this.SetPropertyValue(_DisableWebSecurity, value); }
		}

		public bool DisableXSSAuditor
		{
			get { return this.GetPropertyValue(_DisableXSSAuditor); }
			set { this.SetPropertyValue(_DisableXSSAuditor, value); }
		}

		public string CachePath
		{
			get { return this.GetPropertyValue(_CachePath); }
			set { this.SetPropertyValue(_CachePath, value); }
		}

		public string CustomCSS
		{
			get { return this.GetPropertyValue(_CustomCSS); }
			set { this.SetPropertyValue(_CustomCSS, value); }
		}

		/// <summary>
		/// These four are plain auto-properties with no descriptor, so they are not in
		/// RegisteredProperties and do not go through GetPropertyValue or SetPropertyValue.
		/// </summary>
		public bool TempAutoRefresh { get; set; }
		public int TempAutoRefreshInterval { get; set; }

		public int TempBrowserWidth { get; set; }
		public int TempBrowserHeight { get; set; }

		#endregion

		/// <summary>
		/// Builds the static registries on first use and assigns them to the instance. Later
		/// instances skip the build and reuse the same dictionary objects.
		/// </summary>
		protected override void InitializeProperties()
		{
			// Runs the base registration first, so the assignments below replace whatever the base
			// set on this instance.
			base.InitializeProperties();

			// The null test makes the merge run once. Every later instance shares the dictionary
			// built here.
			if (AllProperties == null)
			{
				// Copies the base class's registry into a new dictionary, so adding local entries
				// does not change the base class's shared dictionary.
				Dictionary<string, RoyalPropertyBase> properties = new Dictionary<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
				
				foreach (var property in LocalProperties.ToList())
				{
					// Indexer assignment instead of Add means a local descriptor replaces a base
					// descriptor with the same key rather than throwing.
					properties[property.Key] = property.Value;
				}

				AllProperties = properties;
			}

			// Every instance gets the same shared dictionary reference.
			RegisteredProperties = AllProperties;

			// Password descriptors are merged the same way, starting from a copy of
			// RoyalConnection.PasswordProperties and adding ProxyPassword and ProxyBypass.
			if (PasswordProperties == null)
			{
				Dictionary<string, RoyalPasswordProperty> passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);

				foreach (var property in LocalPasswordProperties.ToList())
				{
					passwordProperties[property.Key] = property.Value;
				}

				PasswordProperties = passwordProperties;
			}

			// Set after the merge, so the instance sees both the inherited password descriptors
			// and this class's two.
			RegisteredPasswordProperties = PasswordProperties;
		}
	}
}
