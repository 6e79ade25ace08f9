/*
 * Describes a VNC connection entry in a RoyalStore by declaring one static RoyalProperty
 * descriptor per VNC setting, with its default, category, friendly name and sort order. The
 * constructor calls InitializeProperties. On the first instance, that method merges these
 * descriptors with the RoyalConnection ones into static dictionaries, then points the instance's
 * registered tables at them. Every typed property below only forwards its static descriptor to the
 * inherited GetPropertyValue or SetPropertyValue, so a new setting needs a descriptor, a
 * LocalProperties entry and a wrapper.
 */
using System;
using System.Xml.Serialization;
using System.Linq;

namespace TaltaBex
{
	// ###################################################################################
	/// <summary>
	/// Contains all information of a <c>RoyalVNCConnection</c> for 
	/// a <see cref="RoyalStore"/>.
	/// This class is for connections using the VNC Protocol.
	/// </summary>
	public class RoyalVNCConnection : RoyalConnection
	{
		// =================================================================================
		// Static Attributes
		// ---------------------------------------------------------------------------------
		/// <summary>
		/// The type of the object.
		/// </summary>
		public const string ObjectTypeName = "RoyalVNCConnection";
		/// <summary>
		/// Display names returned by the ObjectTypeFull and ObjectTypeShort overrides, while
		/// ObjectTypeName is the key used by ObjectType and in the type hierarchy string.
		/// </summary>
		public const string ObjectTypeFullName = "VNC Connection";
		public const string ObjectTypeShortName = "VNC";

		// ---------------------------------------------------------------------------------
		// Static Properties and Methods
		// ---------------------------------------------------------------------------------
		#region Property Definitions

		// ---------------------------------------------------------------------------------
		private static readonly RoyalProperty<string> _Encoding = new RoyalProperty<string>("Encoding", false)
		{
			DefaultValue = String.Empty,
			Category = "Advanced",
			FriendlyName = "Encoding",
			SortOrder = 100
		};

		/// <summary>
		/// SortOrder orders entries within a Category, so 105 places Scale Mode right after
		/// Encoding (100) in Advanced, even though Port also uses 105 in General.
		/// </summary>
		private static readonly RoyalProperty<int> _ScaleMode = new RoyalProperty<int>("ScaleMode", false)
		{
			DefaultValue = 0,
			Category = "Advanced",
			FriendlyName = "Scale Mode",
			SortOrder = 105
		};

		/// <summary>
		/// Scale, Compression and JpegQuality default to -1 while the other integer settings
		/// default to 0 or higher; the descriptor carries the value as given.
		/// </summary>
		private static readonly RoyalProperty<int> _Scale = new RoyalProperty<int>("Scale", false)
		{
			DefaultValue = -1,
			Category = "Advanced",
			FriendlyName = "Scale by",
			SortOrder = 110
		};

		private static readonly RoyalProperty<bool> _ScaleOSX = new RoyalProperty<bool>("ScaleOSX", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Scale (macOS)",
			SortOrder = 115
		};

		private static readonly RoyalProperty<int> _Compression = new RoyalProperty<int>("Compression", false)
		{
			DefaultValue = -1,
			Category = "Advanced",
			FriendlyName = "Compression",
			SortOrder = 120
		};

		private static readonly RoyalProperty<int> _JpegQuality = new RoyalProperty<int>("JpegQuality", false)
		{
			DefaultValue = -1,
			Category = "Advanced",
			FriendlyName = "JPEG Quality",
			SortOrder = 130
		};

		private static readonly RoyalProperty<int> _ScreenQuality = new RoyalProperty<int>("ScreenQuality", false)
		{
			DefaultValue = 0,
			Category = "Advanced",
			FriendlyName = "Screen Quality",
			SortOrder = 135
		};

		private static readonly RoyalProperty<bool> _CopyRect = new RoyalProperty<bool>("CopyRect", false)
		{
			DefaultValue = true,
			Category = "Advanced",
			FriendlyName = "CopyRect Encoding",
			SortOrder = 140
		};

		private static readonly RoyalProperty<bool> _EightBitMode = new RoyalProperty<bool>("EightBitMode", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Limit to 256 Colors",
			SortOrder = 150
		};

		/// <summary>
		/// The constructor arguments are a property key and a flag; the key must match the string
		/// used for this descriptor in LocalProperties.
		/// </summary>
		private static readonly RoyalProperty<bool> _DisableClipboardTransfer = new RoyalProperty<bool>(
			"DisableClipboardTransfer", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Disable Clipboard Redirection",
			SortOrder = 160
		};

		private static readonly RoyalProperty<bool> _SharedConnection = new RoyalProperty<bool>("SharedConnection", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Shared Session",
			SortOrder = 170
		};

		private static readonly RoyalProperty<bool> _DeiconifyOnBell = new RoyalProperty<bool>("DeiconifyOnBell", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Deiconify on Remote Bell",
			SortOrder = 180
		};

		private static readonly RoyalProperty<bool> _HideToolbar = new RoyalProperty<bool>("HideToolbar", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Hide Toolbar",
			SortOrder = 190
		};

		private static readonly RoyalProperty<bool> _SSHTunnelEnabled = new RoyalProperty<bool>("SSHTunnelEnabled", false)
		{
			DefaultValue = false,
			Category = "Advanced",
			FriendlyName = "Use SSH Tunnel",
			SortOrder = 200
		};

		private static readonly RoyalProperty<string> _SSHTunnelHost = new RoyalProperty<string>("SSHTunnelHost", false)
		{
			DefaultValue = String.Empty,
			Category = "Advanced",
			FriendlyName = "SSH Tunnel Host",
			SortOrder = 210
		};

		/// <summary>
		/// 5900 is the usual port for display 0 in the VNC/RFB convention; IsCommonField is set
		/// here and on PhysicalAddress, but on none of the Advanced or Input settings.
		/// </summary>
		private static readonly RoyalProperty<int> _Port = new RoyalProperty<int>("Port", false)
		{
			DefaultValue = 5900,
			Category = "General",
			FriendlyName = "Port",
			SortOrder = 105,
			IsCommonField = true
		};

		/// <summary>
		/// Backs the list-info override ListInfoPhysicalAddressString, which returns this value
		/// unchanged, so an unset entry shows the empty default.
		/// </summary>
		private static readonly RoyalProperty<string> _PhysicalAddress = new RoyalProperty<string>("PhysicalAddress",
			false)
		{
			DefaultValue = String.Empty,
			Category = "General",
			FriendlyName = "MAC Address",
			SortOrder = 110,
			IsCommonField = true
		};

		private static readonly RoyalProperty<bool> _SwapMouseButtons = new RoyalProperty<bool>("SwapMouseButtons",
			false)
		{
			DefaultValue = false,
			Category = "Input",
			FriendlyName = "Swap Mouse Buttons",
			SortOrder = 100
		};

		private static readonly RoyalProperty<bool> _EmulateThreeMouseButtons = new RoyalProperty<bool>("EmulateThreeMouseButtons", false)
		{
			DefaultValue = false,
			Category = "Input",
			FriendlyName = "Emulate Three Mouse Buttons",
			SortOrder = 110
		};

		private static readonly RoyalProperty<bool> _ViewOnly = new RoyalProperty<bool>("ViewOnly", false)
		{
			DefaultValue = false,
			Category = "Input",
			FriendlyName = "View Only",
			SortOrder = 120
		};

		private static readonly RoyalProperty<int> _PanningMode = new RoyalProperty<int>("PanningMode", false)
		{
			DefaultValue = 0,
			Category = "Input",
			FriendlyName = "Panning Mode",
			SortOrder = 125
		};

		private static readonly RoyalProperty<int> _RemoteCursorMode = new RoyalProperty<int>("RemoteCursorMode", false)
		{
			DefaultValue = 0,
			Category = "Input",
			FriendlyName = "Mouse Cursor",
			SortOrder = 130
		};

		private static readonly RoyalProperty<int> _TrackingMode = new RoyalProperty<int>("TrackingMode", false)
		{
			DefaultValue = 0,
			Category = "Input",
			FriendlyName = "Mouse Tracking",
			SortOrder = 135
		};

		/// <summary>
		/// LocalCursorShape defaults to 2 and KeyboardMode to 1; the numbers are stored as plain
		/// ints with no enum shown to name them.
		/// </summary>
		private static readonly RoyalProperty<int> _LocalCursorShape = new RoyalProperty<int>("LocalCursorShape", false)
		{
			DefaultValue = 2,
			Category = "Input",
			FriendlyName = "Local Cursor Shape",
			SortOrder = 140
		};

		private static readonly RoyalProperty<int> _InteractionMode = new RoyalProperty<int>("InteractionMode", false)
		{
			DefaultValue = 0,
			Category = "Input",
			FriendlyName = "Interaction Mode",
			SortOrder = 145
		};

		/// <summary>
		/// LocalCursorMode has the same SortOrder of 145 as InteractionMode, so SortOrder alone
		/// does not decide which of the two comes first in Input.
		/// </summary>
		private static readonly RoyalProperty<int> _LocalCursorMode = new RoyalProperty<int>("LocalCursorMode", false)
		{
			DefaultValue = 0,
			Category = "Input",
			FriendlyName = "Local Cursor",
			SortOrder = 145
		};

		private static readonly RoyalProperty<int> _KeyboardMode = new RoyalProperty<int>("KeyboardMode", false)
		{
			DefaultValue = 1,
			Category = "Input",
			FriendlyName = "Keyboard Input",
			SortOrder = 150
		};
		#endregion

		// ---------------------------------------------------------------------------------
		#region Property Dictionaries

		// ----------------------------------------------------------------------------

		private static readonly System.Collections.Generic.Dictionary<string, RoyalPropertyBase> LocalProperties
			= new System.Collections.Generic.Dictionary<string, RoyalPropertyBase>
			{
				{"Encoding", _Encoding},
				{"ScaleMode", _ScaleMode},
				{"Scale", _Scale},
				{"ScaleOSX", _ScaleOSX},
				{"Compression", _Compression},
				{"JpegQuality", _JpegQuality},
				{"ScreenQuality", _ScreenQuality},
				{"CopyRect", _CopyRect},
				{"EightBitMode", _EightBitMode},
				{"DisableClipboardTransfer", _DisableClipboardTransfer},
				{"SharedConnection", _SharedConnection},
				{"DeiconifyOnBell", _DeiconifyOnBell},
				{"HideToolbar", _HideToolbar},
				{"SSHTunnelEnabled", _SSHTunnelEnabled},
				{"SSHTunnelHost", _SSHTunnelHost},
				{"Port", _Port},
				{"PhysicalAddress", _PhysicalAddress},
				{"SwapMouseButtons", _SwapMouseButtons},
				{"EmulateThreeMouseButtons", _EmulateThreeMouseButtons},
				{"ViewOnly", _ViewOnly},
				{"PanningMode", _PanningMode},
				{"RemoteCursorMode", _RemoteCursorMode},
				{"LocalCursorShape", _LocalCursorShape},
				{"KeyboardMode", _KeyboardMode},
				{"InteractionMode", _InteractionMode},
				{"TrackingMode", _TrackingMode},
				{"LocalCursorMode", _LocalCursorMode},
			};

		/// <summary>
		/// Static cache of the merged property table, null until the first instance runs
		/// InitializeProperties. It has the same name as the base class table, which is why
		/// InitializeProperties writes RoyalConnection.AllProperties to reach the base one.
		/// </summary>
		protected static System.Collections.Generic.Dictionary
			<string, RoyalPropertyBase> AllProperties = null;

		/// <summary>
		/// No VNC-specific password settings exist, so this stays empty and the merged password
		/// table holds only the base class entries.
		/// </summary>
		private static readonly System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>
			LocalPasswordProperties
				= new System.Collections.Generic.Dictionary<string, RoyalPasswordProperty>();

		/// <summary>
		/// Static cache of the merged password table, built on first initialization and shared by
		/// all instances.
		/// </summary>
		protected static System.Collections.Generic.Dictionary
			<string, RoyalPasswordProperty> PasswordProperties = null;
		#endregion

		// =================================================================================
		// Constructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="royalStore">The store the object belongs to.</param>
		public RoyalVNCConnection(RoyalStore royalStore) : base(royalStore)
		{
			// InitializeProperties is virtual, so this call runs the override below, which in turn
			// runs the base version first.
			InitializeProperties();
		}

		// =================================================================================
		// Properties

		// ---------------------------------------------------------------------------------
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
			// Appends this type's name to the parent's path, for example a base value of "A/B"
			// yields "A/B/RoyalVNCConnection".
			get { return base.ObjectTypeHirachy + @"/" + ObjectTypeName; }
		}

		protected override string ListInfoPortString
		{
			// Formats the Port setting as text, so the default yields "5900".
			get { return Port.ToString(); }
		}

		protected override string ListInfoPhysicalAddressString
		{
			get { return PhysicalAddress; }
		}

		public override int RoyalObjectTypeSortOrder
		{
			// Fixed rank for this object type relative to other object types; it is independent of
			// the per-property SortOrder values.
			get { return 1200; }
		}

		// ---------------------------------------------------------------------------------
		public string Encoding
		{
			// Each wrapper passes its typed static descriptor to the inherited accessor, so the
			// RoyalProperty<T> type argument fixes the property's C# type. Renaming a wrapper does
			// not change the stored key, which comes from the descriptor.
			get { return GetPropertyValue(_Encoding); }
			set { SetPropertyValue(_Encoding, value); }
		}

		public int ScaleMode
		{
			get { return GetPropertyValue(_ScaleMode); }
			set { SetPropertyValue(_ScaleMode, value); }
		}

		public int Scale
		{
			get { return GetPropertyValue(_Scale); }
			set { SetPropertyValue(_Scale, value); }
		}

		public bool ScaleOSX
		{
			get { return GetPropertyValue(_ScaleOSX); }
			set { SetPropertyValue(_ScaleOSX, value); }
		}

		public int Compression
		{
			get { return GetPropertyValue(_Compression); }
			set { SetPropertyValue(_Compression, value); }
		}

		public int JpegQuality
		{
			get { return GetPropertyValue(_JpegQuality); }
			set { SetPropertyValue(_JpegQuality, value); }
		}

		public int ScreenQuality
		{
			get { return GetPropertyValue(_ScreenQuality); }
			set { SetPropertyValue(_ScreenQuality, value); }
		}

		public bool CopyRect
		{
			get { return GetPropertyValue(_CopyRect); }
			set { SetPropertyValue(_CopyRect, value); }
		}

		public bool EightBitMode
		{
			get { return GetPropertyValue(_EightBitMode); }
			set { SetPropertyValue(_EightBitMode, value); }
		}

		public bool DisableClipboardTransfer
		{
			get { return GetPropertyValue(_DisableClipboardTransfer); }
			set { SetPropertyValue(_DisableClipboardTransfer, value); }
		}

		public bool SharedConnection
		{
			get { return GetPropertyValue(_SharedConnection); }
			set { SetPropertyValue(_SharedConnection, value); }
		}

		public bool DeiconifyOnBell
		{
			get { return GetPropertyValue(_DeiconifyOnBell); }
			set { SetPropertyValue(_DeiconifyOnBell, value); }
		}

		public bool HideToolbar
		{
			get { return GetPropertyValue(_HideToolbar); }
			set { SetPropertyValue(_HideToolbar, value); }
		}

		public bool SSHTunnelEnabled
		{
			get { return GetPropertyValue(_SSHTunnelEnabled); }
			set { SetPropertyValue(_SSHTunnelEnabled, value); }
		}

		public string SSHTunnelHost
		{
			get { return GetPropertyValue(_SSHTunnelHost); }
			set { SetPropertyValue(_SSHTunnelHost, value); }
		}

		/// <summary>
		/// Typed as int, so any int passes through the setter; no range check on port numbers is
		/// made here.
		/// </summary>
		public int Port
		{
			get { return GetPropertyValue(_Port); }
			set { SetPropertyValue(_Port, value); }
		}

		public string PhysicalAddress
		{
			get { return GetPropertyValue(_PhysicalAddress); }
			set { SetPropertyValue(_PhysicalAddress, value); }
		}

		public bool SwapMouseButtons
		{
			get { return GetPropertyValue(_SwapMouseButtons); }
			set { SetPropertyValue(_SwapMouseButtons, value); }
		}

		public bool EmulateThreeMouseButtons
		{
			get { return GetPropertyValue(_EmulateThreeMouseButtons); }
			set { SetPropertyValue(_EmulateThreeMouseButtons, value); }
		}

		public bool ViewOnly
		{
			get { return GetPropertyValue(_ViewOnly); }
			set { SetPropertyValue(_ViewOnly, value); }
		}

		public int PanningMode
		{
			get { return GetPropertyValue(_PanningMode); }
			set { SetPropertyValue(_PanningMode, value); }
		}

		public int RemoteCursorMode
		{
			get { return GetPropertyValue(_RemoteCursorMode); }
			set { SetPropertyValue(_RemoteCursorMode, value); }
		}

		public int TrackingMode
		{
			get { return GetPropertyValue(_TrackingMode); }
			set { SetPropertyValue(_TrackingMode, value); }
		}

		public int LocalCursorShape
		{
			get { return GetPropertyValue(_LocalCursorShape); }
			set { SetPropertyValue(_LocalCursorShape, value); }
		}

		public int InteractionMode
		{
			get { return GetPropertyValue(_InteractionMode); }
			set { SetPropertyValue(_InteractionMode, value); }
		}

		public int LocalCursorMode
		{
			get { return GetPropertyValue(_LocalCursorMode); }
			set { SetPropertyValue(_LocalCursorMode, value); }
		}

		public int KeyboardMode
		{
			get { return GetPropertyValue(_KeyboardMode); }
			set { SetPropertyValue(_KeyboardMode, value); }
		}

		// =================================================================================
		// Methods

		protected override void InitializeProperties()
		{
			// The base method runs first so that its own registration is done before
			// RegisteredProperties and RegisteredPasswordProperties are replaced below.
			base.InitializeProperties();
			// Only the first VNC instance builds the table; every later instance skips straight to
			// the assignment and reuses the cached dictionary.
			if (AllProperties == null)
			{
				// Copying the base dictionary into a new one leaves RoyalConnection.AllProperties
				// unchanged when VNC entries are added.
				var newDict =
					new System.Collections.Generic.Dictionary
						<string, RoyalPropertyBase>(RoyalConnection.AllProperties);
				// Override with local values
				foreach (var item in LocalProperties.ToList())
				{
					// The indexer replaces an existing key instead of throwing as Add would, so a
					// VNC descriptor whose key matches a base one (such as Port) takes precedence
					// over the base definition.
					newDict[item.Key] = item.Value;
				}

				// Assigned only after the merge loop finishes, so the static field is never seen
				// half-filled by code on this thread.
				AllProperties = newDict;
			}

			// Every instance gets a reference to the same static dictionary, not its own copy, so
			// a change to one instance's RegisteredProperties would show up in all instances.
			RegisteredProperties = AllProperties;

			// Add all password properties to the list
			if (PasswordProperties == null)
			{
				// Same merge as above for password settings, copying the base table first so the
				// base static stays untouched.
				var newPasswordDict =
					new System.Collections.Generic.Dictionary
						<string, RoyalPasswordProperty>(RoyalConnection.PasswordProperties);
				// Override with local values
				foreach (var item in LocalPasswordProperties.ToList())
				{
					// With LocalPasswordProperties empty this loop does nothing; any entry added
					// there would override a base entry with the same key.
					newPasswordDict[item.Key] = item.Value;
				}

				// Cached once and reused, like AllProperties.
				PasswordProperties = newPasswordDict;
			}

			// Shares the cached password table by reference across all VNC instances.
			RegisteredPasswordProperties = PasswordProperties;
		}
	}

	// ====================================================================================
}
