/*
 * Base for task objects: registers credential fields (mode, name, ID, username, password) and
 * favorite and confirmation flags as typed properties, and merges them once with
 * RoyalConfigElement's into static dictionaries that subclasses copy and extend. CanAssignObject
 * limits assignment to credentials on ordinary objects, which the subclasses' AssignObject relies
 * on. GetAssignedObjectList asks the store for objects that reference this task, and Favorite
 * routes the favorite flag either to the document's user configuration or to the task's own
 * properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	public class RoyalTask : RoyalConfigElement
	{
		public const string ObjectTypeName = "RoyalTask";
		public const string ObjectTypeFullName = "Task";
		public const string ObjectTypeShortName = "Task";

		/// <summary>
		/// Built on the first InitializeProperties call from RoyalConfigElement's set plus
		/// LocalProperties, and read by subclasses as the starting point for their own merged
		/// copies.
		/// </summary>
		protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		/// <summary>
		/// Held as an int; subclasses compare it with their own mode constants to decide whether
		/// CredentialId or CredentialName identifies the credential.
		/// </summary>
		private static readonly RoyalProperty<int> _CredentialMode
		= new RoyalProperty<int>(@"CredentialMode", false)
		{
			DefaultValue = 0,
			Category = "Credentials",
			FriendlyName = "Credential Mode",
			SortOrder = 10,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<string> _CredentialName
		= new RoyalProperty<string>(@"CredentialName", false)
		{
			DefaultValue = String.Empty,
			Category = "Credentials",
			FriendlyName = "Credential Name",
			SortOrder = 20,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		/// <summary>
		/// The only field in this class marked as an ID reference; defaults to Guid.Empty.
		/// </summary>
		private static readonly RoyalProperty<Guid> _CredentialId
		= new RoyalProperty<Guid>(@"CredentialId", false)
		{
			DefaultValue = Guid.Empty,
			Category = "Credentials",
			FriendlyName = "Credential ID",
			SortOrder = 30,
			IsCommonField = false,
			IsIdReferenceField = true,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<string> _CredentialUsername
		= new RoyalProperty<string>(@"CredentialUsername", false)
		{
			DefaultValue = String.Empty,
			Category = "Credentials",
			FriendlyName = "Username",
			SortOrder = 40,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		/// <summary>
		/// A RoyalPasswordProperty, listed in both LocalProperties and LocalPasswordProperties so
		/// it appears in both merged dictionaries.
		/// </summary>
		private static readonly RoyalPasswordProperty _CredentialPassword
		= new RoyalPasswordProperty(@"CredentialPassword")
		{
			DefaultValue = String.Empty,
			Category = "Credentials",
			FriendlyName = "Password",
			SortOrder = 50,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		/// <summary>
		/// Backs Favorite only when the document does not keep favorites in its user configuration.
		/// </summary>
		private static readonly RoyalProperty<bool> _ShowInFavoriteTasks
		= new RoyalProperty<bool>(@"ShowInFavoriteTasks", false)
		{
			DefaultValue = false,
			Category = "General",
			FriendlyName = "Show in Favorites",
			SortOrder = 100,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly RoyalProperty<bool> _NoConfirmationRequired
		= new RoyalProperty<bool>(@"NoConfirmationRequired", false)
		{
			DefaultValue = false,
			Category = "General",
			FriendlyName = "No Confirmation Required",
			SortOrder = 110,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
			{ "CredentialMode", _CredentialMode },
			{ "CredentialName", _CredentialName },
			{ "CredentialId", _CredentialId },
			{ "CredentialUsername", _CredentialUsername },
			{ "CredentialPassword", _CredentialPassword },
			{ "ShowInFavoriteTasks", _ShowInFavoriteTasks },
			{ "NoConfirmationRequired", _NoConfirmationRequired },
		};

		/// <summary>
		/// Registered separately so the password dictionary passed on to every subclass contains
		/// it.
		/// </summary>
		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{
			{ "CredentialPassword", _CredentialPassword },
		};

		public RoyalTask(RoyalStore royalStore):
			base(royalStore)
		{
			// Virtual call: for a subclass instance it runs the subclass override, which in turn
			// reaches this class's version through base.InitializeProperties.
			InitializeProperties();
		}

		public override string ObjectTypeFull
		{
			get { return ObjectTypeFullName; }
		}

		public override string ObjectTypeShort
		{
			get { return ObjectTypeShortName; }
		}

		public override string ObjectType
		{
			get { return ObjectTypeName; }
		}

		public override string ObjectTypeHirachy
		{
			get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; }
		}

		public override bool CanAssignObject(RoyalBase objectToBeAssigned)
		{
			// Rejects when this task is a default setting, dynamic, ad hoc, trash or a plugin
			// override, or when the target refuses assignment; any remaining object passes only if
			// it is a credential.
			if (this.IsDefaultSetting || this.IsDynamicObject || this.IsAdHoc || this.IsTrash || this.IsPluginOverride || !objectToBeAssigned.CanBeAssignedToAnotherObject)
				return false;

			return objectToBeAssigned is RoyalCredential;
		}

		/// <summary>
		/// Lists objects outside the trash that reference this task. DallaRex instances and ad hoc
		/// objects are skipped.
		/// </summary>
		public IEnumerable<RoyalBase> GetAssignedObjectList()
		{
			// Lazy: the store is queried again on each enumeration, and IsTaskAssigned is
			// evaluated per object.
			return Store.GetObjectList<RoyalBase>(ObjectScopes.ExcludeTrashcan).Where(o => !(o is DallaRex) && !o.IsAdHoc && o.IsTaskAssigned(this));
		}
		public override bool Favorite
		{
			get
			{
				var doc = GetDocument();
				// User-configuration storage is used only when the document exists, opts in and
				// has a UserConfiguration; otherwise the flags on the task decide.
				if (doc != null && doc.StoreFavoritesInUserConfig && doc.UserConfiguration != null)
				{
					return doc.UserConfiguration.IsFavorite(ID);
				}
				else
				{
					// Either flag is enough, e.g. ShowInFavoriteTasks true with base.Favorite
					// false reads as true.
					return ShowInFavoriteTasks || base.Favorite;
				}
			}
			set
			{
				var doc = GetDocument();
				if (doc != null && doc.StoreFavoritesInUserConfig && doc.UserConfiguration != null)
				{
					// In this mode ShowInFavoriteTasks and base.Favorite stay untouched, so
					// turning the document setting off later can show a different favorite state.
					doc.UserConfiguration.SetFavorite(ID, value);
				}
				else
				{
					// Both are set so the OR in the getter returns exactly the assigned value.
					ShowInFavoriteTasks = value;
					base.Favorite = value;
				}
			}
		}

		public int CredentialMode
		{
			get { return GetPropertyValue<int>(_CredentialMode); }
			set { SetPropertyValue(_CredentialMode, value); }
		}

		public string CredentialName
		{
			get { return GetPropertyValue<string>(_CredentialName); }
			set { SetPropertyValue(_CredentialName, value); }
		}

		public Guid CredentialId
		{
			get { return GetPropertyValue<Guid>(_CredentialId); }
			set { SetPropertyValue(_CredentialId, value); }
		}
		
		public string CredentialUsername
		{
			get { return GetPropertyValue<string>(_CredentialUsername); }
			set { SetPropertyValue(_CredentialUsername, value); }
		}
		
		public string CredentialPassword
		{
			get { return GetPropertyValue<string>(_CredentialPassword); }
			set { SetPropertyValue(_CredentialPassword, value); }
		}

		public bool ShowInFavoriteTasks
		{
			get { return GetPropertyValue<bool>(_ShowInFavoriteTasks); }
			set { SetPropertyValue(_ShowInFavoriteTasks, value); }
		}

		public bool NoConfirmationRequired
		{
			get { return GetPropertyValue<bool>(_NoConfirmationRequired); }
			set { SetPropertyValue(_NoConfirmationRequired, value); }
		}
		
		/// <summary>
		/// Same merge order as the subclasses: base first so RoyalConfigElement.AllProperties
		/// exists before it is copied, then local entries overwrite same keys, and the result is
		/// cached in this class's static field.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			
			if (AllProperties == null)
			{
				var properties = new Dictionary<string, RoyalPropertyBase>(RoyalConfigElement.AllProperties);
				foreach (var p in LocalProperties.ToList())
				{
					properties[p.Key] = p.Value;
				}
				AllProperties = properties;
			}
			
			RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
				var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalConfigElement.PasswordProperties);
				foreach (var p in LocalPasswordProperties.ToList())
				{
					passwordProperties[p.Key] = p.Value;
				}
				PasswordProperties = passwordProperties;
			}
			
			RegisteredPasswordProperties = PasswordProperties;			
		}
	}
}
