/*
 * Defines a task that holds a command line, arguments and working directory separately for Windows
 * and macOS, plus two credential options, all read and written as typed properties through
 * GetPropertyValue and SetPropertyValue. The static property descriptors are merged once with
 * those inherited from RoyalTask into a shared dictionary, which every instance registers in
 * InitializeProperties. ToClipboardString turns the fields of the store's platform, or of a given
 * one, into a single shell line that also serves as the list info string. AssignObject attaches a
 * credential by recording its ID and switching the credential mode, so IsCredentialAssigned then
 * recognizes it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	/// <summary>
	/// Adds nine properties on top of those RoyalTask registers; the static dictionaries below hide
	/// the base-class fields of the same name.
	/// </summary>
	public class RoyalCommandTask : RoyalTask
	{
		public const string ObjectTypeName = "RoyalCommandTask";
		public const string ObjectTypeFullName = "Command Task";
		public const string ObjectTypeShortName = "Command Task";

		/// <summary>
		/// Shared by all instances and filled on the first InitializeProperties call with
		/// RoyalTask's merged properties plus LocalProperties; code in this class reaches the base
		/// dictionary only by qualifying it as RoyalTask.AllProperties.
		/// </summary>
		protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		/// <summary>
		/// The macOS fields form their own category with sort orders 10 to 40, next to the Windows
		/// fields at 10 to 30.
		/// </summary>
		private static readonly RoyalProperty<string> _CommandLineOSX
		= new RoyalProperty<string>(@"CommandLineOSX", false)
		{
			DefaultValue = String.Empty,
			Category = "Command on macOS",
			FriendlyName = "Command Line",
			SortOrder = 10,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<string> _ArgumentsOSX
		= new RoyalProperty<string>(@"ArgumentsOSX", false)
		{
			DefaultValue = String.Empty,
			Category = "Command on macOS",
			FriendlyName = "Arguments",
			SortOrder = 20,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<string> _WorkingDirectoryOSX
		= new RoyalProperty<string>(@"WorkingDirectoryOSX", false)
		{
			DefaultValue = String.Empty,
			Category = "Command on macOS",
			FriendlyName = "Working Directory",
			SortOrder = 30,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		/// <summary>
		/// Defaults to true; RunAsCredential is the only other boolean in this class with a true
		/// default.
		/// </summary>
		private static readonly RoyalProperty<bool> _ExecuteInTerminalOSX
		= new RoyalProperty<bool>(@"ExecuteInTerminalOSX", false)
		{
			DefaultValue = true,
			Category = "Command on macOS",
			FriendlyName = "Execute in Terminal",
			SortOrder = 40,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<string> _CommandLine
		= new RoyalProperty<string>(@"CommandLine", false)
		{
			DefaultValue = String.Empty,
			Category = "Command on Windows",
			FriendlyName = "Command Line",
			SortOrder = 10,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<string> _Arguments
		= new RoyalProperty<string>(@"Arguments", false)
		{
			DefaultValue = String.Empty,
			Category = "Command on Windows",
			FriendlyName = "Arguments",
			SortOrder = 20,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<string> _WorkingDirectory
		= new RoyalProperty<string>(@"WorkingDirectory", false)
		{
			DefaultValue = String.Empty,
			Category = "Command on Windows",
			FriendlyName = "Working Directory",
			SortOrder = 30,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		/// <summary>
		/// Placed in the Credentials category at 60 and 70, after the credential fields RoyalTask
		/// defines there at sort orders 10 to 50.
		/// </summary>
		private static readonly RoyalProperty<bool> _LoadUserProfile
		= new RoyalProperty<bool>(@"LoadUserProfile", false)
		{
			DefaultValue = false,
			Category = "Credentials",
			FriendlyName = "Load User Profile",
			SortOrder = 60,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<bool> _RunAsCredential
		= new RoyalProperty<bool>(@"RunAsCredential", false)
		{
			DefaultValue = true,
			Category = "Credentials",
			FriendlyName = "Run as Credential",
			SortOrder = 70,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		/// <summary>
		/// Keys equal the names passed to each RoyalProperty; InitializeProperties writes them over
		/// any same key inherited from RoyalTask.
		/// </summary>
		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
			{ "CommandLineOSX", _CommandLineOSX },
			{ "ArgumentsOSX", _ArgumentsOSX },
			{ "WorkingDirectoryOSX", _WorkingDirectoryOSX },
			{ "ExecuteInTerminalOSX", _ExecuteInTerminalOSX },
			{ "CommandLine", _CommandLine },
			{ "Arguments", _Arguments },
			{ "WorkingDirectory", _WorkingDirectory },
			{ "LoadUserProfile", _LoadUserProfile },
			{ "RunAsCredential", _RunAsCredential },
		};

		/// <summary>
		/// Empty, so this class's PasswordProperties ends up as a copy of RoyalTask's, holding only
		/// CredentialPassword.
		/// </summary>
		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{
		};

		public RoyalCommandTask(RoyalStore royalStore):
			base(royalStore)
		{
			// RoyalTask's constructor already makes this virtual call, which dispatches to the
			// override here, so it runs twice per instance; the second run finds the static caches
			// filled and only reassigns them.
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
			// Each level appends its own name, so this yields the inherited chain followed by
			// "/RoyalTask/RoyalCommandTask".
			get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; }
		}

		protected override string ListInfoURIString
		{
			// No override is passed, so the string is built for the store's platform.
			get { return ToClipboardString(); }
		}

		public string ToClipboardString(Platforms overridePlatform = Platforms.Undefined)
		{
			string result = string.Empty;

			// Platforms.Undefined means no override; a platform other than Windows or OSX matches
			// no case and the method returns an empty string.
			var currentPlatform = overridePlatform != Platforms.Undefined ? overridePlatform : Store.Platform;
			switch (currentPlatform)
			{
				case Platforms.Windows:
					if (!string.IsNullOrWhiteSpace(WorkingDirectory))
					{
						// Windows joins the directory change and the quoted command with &, e.g.
						// WorkingDirectory C:\tools and CommandLine run.exe give cd "C:\tools" &
						// "run.exe".
						result = string.Format("cd \"{0}\" & \"{1}\"", WorkingDirectory, CommandLine);
					}
					else
					{
						// The command is quoted so a path with spaces stays one token for the
						// shell; arguments are appended unquoted.
						result = string.Format("\"{0}\"", CommandLine);
					}
					// Whitespace-only arguments are dropped; otherwise they follow after one
					// space, e.g. -v turns the line above into cd "C:\tools" & "run.exe" -v.
					if (!string.IsNullOrWhiteSpace(Arguments))
					{
						result += string.Format(" {0}", Arguments);
					}
					break;

				case Platforms.OSX:
					if (!string.IsNullOrWhiteSpace(WorkingDirectoryOSX))
					{
						// macOS joins with ; and quotes neither path, e.g. /tmp, ls and arguments
						// -l give cd /tmp; ls -l.
						result = string.Format("cd {0}; {1}", WorkingDirectoryOSX, CommandLineOSX);
					}
					else
					{
						result = CommandLineOSX;
					}
					if (!string.IsNullOrWhiteSpace(ArgumentsOSX))
					{
						result += string.Format(" {0}", ArgumentsOSX);
					}
					break;
			}

			return result;
		}

		public override bool IsCredentialAssigned(RoyalCredential credential)
		{
			// True when the mode is ID-based and the stored ID equals the credential's, or when
			// the mode is by store name and the stored name equals its Name; a matching value
			// under the other mode does not count.
			return (CredentialMode == CredentialModes.CredentialIdByID && CredentialId == credential.ID) || (CredentialMode == CredentialModes.UseFromStore && CredentialName == credential.Name);
		}

		public override int RoyalObjectTypeSortOrder
		{
			// Fixed rank used to order object types; key sequence tasks use 11100.
			get { return 11000; }
		}

		/// <summary>
		/// Only credentials pass RoyalTask.CanAssignObject, and only when this task is not a
		/// default setting, dynamic, ad hoc, trash or plugin override object.
		/// </summary>
		public override bool AssignObject(RoyalBase objectToBeAssigned)
		{
			if (CanAssignObject(objectToBeAssigned))
			{
				var objectToAssignId = objectToBeAssigned.ID;
				if (objectToBeAssigned is RoyalCredential)
				{
					// Switching to the ID mode makes IsCredentialAssigned match this credential by
					// ID; CredentialName keeps its old value but is not consulted in this mode.
					CredentialMode = CredentialModes.CredentialIdByID;
					CredentialId = objectToAssignId;

					return true;
				}
			}
			// Rejected objects leave every property unchanged.
			return false;
		}

		public string CommandLineOSX
		{
			get { return GetPropertyValue<string>(_CommandLineOSX); }
			set { SetPropertyValue(_CommandLineOSX, value); }
		}
		public string ArgumentsOSX
		{
			get { return GetPropertyValue<string>(_ArgumentsOSX); }
			set { SetPropertyValue(_ArgumentsOSX, value); }
		}
		public string WorkingDirectoryOSX
		{
			get { return GetPropertyValue<string>(_WorkingDirectoryOSX); }
			set { SetPropertyValue(_WorkingDirectoryOSX, value); }
		}
		public bool ExecuteInTerminalOSX
		{
			get { return GetPropertyValue<bool>(_ExecuteInTerminalOSX); }
			set { SetPropertyValue(_ExecuteInTerminalOSX, value); }
		}
		public string CommandLine
		{
			get { return GetPropertyValue<string>(_CommandLine); }
			set { SetPropertyValue(_CommandLine, value); }
		}
		public string Arguments
		{
			get { return GetPropertyValue<string>(_Arguments); }
			set { SetPropertyValue(_Arguments, value); }
		}
		public string WorkingDirectory
		{
			get { return GetPropertyValue<string>(_WorkingDirectory); }
			set { SetPropertyValue(_WorkingDirectory, value); }
		}
		public bool LoadUserProfile
		{
			get { return GetPropertyValue<bool>(_LoadUserProfile); }
			set { SetPropertyValue(_LoadUserProfile, value); }
		}
		public bool RunAsCredential
		{
			get { return GetPropertyValue<bool>(_RunAsCredential); }
			set { SetPropertyValue(_RunAsCredential, value); }
		}
		
		/// <summary>
		/// Must call base.InitializeProperties first so RoyalTask.AllProperties is built before it
		/// is copied; copying a null dictionary would throw ArgumentNullException.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			
			if (AllProperties == null)
			{
				// Copying leaves RoyalTask's dictionary untouched, so other RoyalTask subclasses
				// do not see these properties.
				var properties = new Dictionary<string, RoyalPropertyBase>(RoyalTask.AllProperties);
				foreach (var p in LocalProperties.ToList())
				{
					properties[p.Key] = p.Value;
				}
				AllProperties = properties;
			}
			
			// Replaces what the base call just registered, so the instance works with the full
			// merged set.
			RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
				var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalTask.PasswordProperties);
				foreach (var p in LocalPasswordProperties.ToList())
				{
					passwordProperties[p.Key] = p.Value;
				}
				PasswordProperties = passwordProperties;
			}
			
			// Same pattern for password properties, registered after the base assignment.
			RegisteredPasswordProperties = PasswordProperties;			
		}
	}
}
