/*
 * Defines a task that stores a key sequence text and an integer execution mode on top of the
 * credential and favorite properties inherited from RoyalTask. Its two property descriptors are
 * merged once into a static dictionary shared by all instances, and a credential assigned through
 * AssignObject is recorded by ID so that IsCredentialAssigned later matches it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	public class RoyalKeySequenceTask : RoyalTask
	{
		public const string ObjectTypeName = "RoyalKeySequenceTask";
		public const string ObjectTypeFullName = "Key Sequence Task";
		public const string ObjectTypeShortName = "Key Sequence Task";

		protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		private static readonly RoyalProperty<string> _KeySequence
		= new RoyalProperty<string>(@"KeySequence", false)
		{
			DefaultValue = String.Empty,
			Category = "Key Sequence",
			FriendlyName = "Key Sequence",
			SortOrder = 10,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		/// <summary>
		/// Stored as a plain int with default 0; nothing here checks its range, so any int is
		/// accepted.
		/// </summary>
		private static readonly RoyalProperty<int> _ExecutionMode
		= new RoyalProperty<int>(@"ExecutionMode", false)
		{
			DefaultValue = 0,
			Category = "Key Sequence",
			FriendlyName = "Execution Mode",
			SortOrder = 50,
			IsCommonField = false,
			IsIdReferenceField = false,
			IsHiddenProperty = false,
			SkipIsModifiedCheck = false,
		};

		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
			{ "KeySequence", _KeySequence },
			{ "ExecutionMode", _ExecutionMode },
		};

		/// <summary>
		/// Empty, leaving CredentialPassword from RoyalTask as the only password property.
		/// </summary>
		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{
		};

		public RoyalKeySequenceTask(RoyalStore royalStore):
			base(royalStore)
		{
			// Runs a second time after RoyalTask's constructor has already dispatched to this
			// override; the filled static caches make the repeat only reassign them.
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
			get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; }
		}

		public override bool IsCredentialAssigned(RoyalCredential credential)
		{
			// Uses the CredentialModeEnum constants: an ID match counts under Automatically, a
			// name match under ByNameKeyword, and any other mode returns false.
			return (CredentialMode == CredentialModeEnum.Automatically && CredentialId == credential.ID) || (CredentialMode == CredentialModeEnum.ByNameKeyword && CredentialName == credential.Name);
		}

		public override int RoyalObjectTypeSortOrder
		{
			// Ranks next to command tasks, which use 11000.
			get { return 11100; }
		}

		public override bool AssignObject(RoyalBase objectToBeAssigned)
		{
			if (CanAssignObject(objectToBeAssigned))
			{
				var objectToAssignId = objectToBeAssigned.ID;
				if (objectToBeAssigned is RoyalCredential)
				{
					// Assignment always picks Automatically, the mode under which
					// IsCredentialAssigned compares IDs.
					CredentialMode = CredentialModeEnum.Automatically;
					CredentialId = objectToAssignId;

					return true;
				}
			}
			return false;
		}

		public string KeySequence
		{
			get { return GetPropertyValue<string>(_KeySequence); }
			set { SetPropertyValue(_KeySequence, value); }
		}
		public int ExecutionMode
		{
			get { return GetPropertyValue<int>(_ExecutionMode); }
			set { SetPropertyValue(_ExecutionMode, value); }
		}
		
		/// <summary>
		/// Same merge as in the other task classes: base first, then copy RoyalTask's dictionaries
		/// once and lay KeySequence and ExecutionMode over them.
		/// </summary>
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			
			if (AllProperties == null)
			{
				var properties = new Dictionary<string, RoyalPropertyBase>(RoyalTask.AllProperties);
				foreach (var p in LocalProperties.ToList())
				{
					properties[p.Key] = p.Value;
				}
				AllProperties = properties;
			}
			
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
			
			RegisteredPasswordProperties = PasswordProperties;			
		}
	}
}
