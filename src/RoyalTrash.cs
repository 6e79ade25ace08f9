using System;
using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
	/// <summary>
	/// This class holds deleted *ConfigElements.
	/// </summary>
	public class RoyalTrash : RoyalFolder
	{
		public const string ObjectTypeName = "RoyalTrash";
		public const string ObjectTypeFullName = "Deleted Objects";
		public const string ObjectTypeShortName = "Trash";

		protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
		protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

		private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
		{
		};

		private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>
		{
		};

		public RoyalTrash(RoyalStore royalStore):
			base(royalStore)
		{
			InitializeProperties();
		}

		/// <summary>
		/// Check RoyalObject is in trash
		/// </summary>
		/// <param name="obj">Object to check</param>
		/// <returns></returns>
		public bool ContainsRoyalObject(RoyalBase obj)
		{
			return obj.IsInFolder(this);
		}

		/// <summary>
		/// Take out the trash!
		/// </summary>
		public void TakeOutTheTrash()
		{
			// Without a document no retention setting is available, so nothing is removed.
			var doc = GetDocument();
			if (doc == null)
				return;

			var limit = doc.DeletedObjectRetention;

			// Capped at 999 days. A limit of 0 removes every direct child modified before the
			// current time.
			if (limit > 999)
				limit = 999;

			var folderChildren = new List<RoyalBase>();
			var objectChildren = new List<RoyalBase>();

			// Subfolders are flattened. Their non-folder descendants are gathered so they can be
			// moved to the trash root, and the folders are then deleted. Age is afterwards checked
			// per object, not per folder.
			foreach(var tmpchild in GetChildren(false, ObjectScopes.IncludeTrashcan))
			{
				var childFolder = (tmpchild as RoyalFolder);
				if(childFolder != null)
				{
					folderChildren.Add(childFolder);
					foreach (var childObject in childFolder.GetChildren(true, ObjectScopes.IncludeTrashcan))
					{
						if(!(childObject is RoyalFolder))
						{
							objectChildren.Add(childObject);
						}
					}
				}
			}

			// The move happens after enumeration is complete, so the child list is not changed
			// while it is being walked.
			Store.MoveTo(objectChildren, this , Guid.Empty , Guid.Empty);

			// Folders are deleted only after their contents have been moved out, so the objects
			// survive the folder deletion.
			foreach (var folder in folderChildren)
			{
				Store.DeleteRoyalObject(folder);
			}

			// The list is reused to collect expired items. Deleting inside the enumeration would
			// change the collection being walked.
			folderChildren.Clear();

			//delete remaining children older than the retention limit
			foreach (var child in GetChildren(false,ObjectScopes.IncludeTrashcan))
			{
				// Age is taken from the Modified time. For example, with a limit of 30 days, an
				// item last modified 31 days ago is deleted.
				if (child.Modified < DateTime.Now.AddDays(-limit))
				{
					folderChildren.Add(child);
				}
			}
			foreach (var child in folderChildren)
			{
				Store.DeleteRoyalObject(child);
			}
		}


		/// <summary>
		/// Empty the Trash
		/// </summary>
		public void PurgeTrash()
		{
			// ToList takes a snapshot, because each deletion changes the trash's children.
			foreach(var child in GetChildren(false, ObjectScopes.IncludeTrashcan).ToList())
			{
				Store.DeleteRoyalObject(child);
			}
		}

		public override bool IsTrash
		{
			get
			{
				return true;
			}
		}

		/// <summary>
		/// The trash itself can never be deleted, duplicated, edited or renamed.
		/// </summary>
		public override bool CanDelete
		{
			get
			{
				return false;
			}
		}
		/// <summary>
		/// Returns <c>false</c> if object cannot be duplicated (is a dynamic object or trashcan)
		/// </summary>
		public override bool CanDuplicate
		{
			get { return false; }
		}
		/// <summary>
		/// Returns <c>false</c> if object cannot be edited (is a dynamic object or trashcan)
		/// </summary>
		public override bool CanEdit
		{
			get { return false; }
		}

		/// <summary>
		/// Returns <c>false</c> if object cannot be renamed (is a dynamic object or trashcan)
		/// </summary>
		public override bool CanRename
		{
			get { return false; }
		}
		/// <summary>
		/// A low value that orders the trash ahead of the task types (11000 and above).
		/// </summary>
		public override int RoyalObjectTypeSortOrder
		{
			get { return 100; }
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
		
		protected override void InitializeProperties()
		{
			base.InitializeProperties();
			
			if (AllProperties == null)
			{
				var properties = new Dictionary<string, RoyalPropertyBase>(RoyalFolder.AllProperties);
				foreach (var p in LocalProperties.ToList())
				{
					properties[p.Key] = p.Value;
				}
				AllProperties = properties;
			}
			
			RegisteredProperties = AllProperties;

			if (PasswordProperties == null)
			{
				var passwordProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalFolder.PasswordProperties);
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
