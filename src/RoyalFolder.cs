/*
 * Keeps a folder's ordered child objects and works on that tree: adding, removing, moving,
 * sorting, counting, saving and listing. Order among siblings is held in each child's PositionNr,
 * which is kept at even values 2, 4, 6 and so on. To insert next to a sibling, the new child gets
 * that sibling's number plus or minus one, and Resort then sorts by number and renumbers. Add,
 * Remove and moves also keep the owning RoyalStore's object cache and events in step with the
 * child list. Most queries and save methods recurse into child folders, and each one skips trash,
 * default settings or ad hoc folders in its own way.
 */
#region Import directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using CytaTro.Utils;

#endregion

namespace TaltaBex
{
    public class RoyalFolder : RoyalObject
    {
        #region Constructors

        /// <summary>
        /// Direct children only, in PositionNr order after every Resort or Sort; nested objects sit
        /// in the child folders' own lists.
        /// </summary>
        private readonly List<RoyalBase> _royalObjects;

        public RoyalFolder(RoyalStore royalStore) : base(royalStore)
        {
            // The list must exist before InitializeProperties runs, because property code may
            // reach members that read it.
            _royalObjects = new List<RoyalBase>();
            InitializeProperties();
        }

        #endregion

        #region Methods

        #region Common

        /// <summary>
        /// Same key string under which the _IsExpanded property is registered.
        /// </summary>
        public const string IsExpandedKey = "IsExpanded";

        #endregion

        #region Add (public and internal)

        /// <summary>
        /// Orders siblings by the store's sort argument; Sort uses it before renumbering positions.
        /// </summary>
        private class SortComparer: IComparer<RoyalBase>
        {
            private RoyalStore.SortArgument Argument;

            public SortComparer(RoyalStore.SortArgument sortArgument)
            {
                Argument = sortArgument;
            }

            public int Compare(RoyalBase x, RoyalBase y)
            {
                return Argument.CompareRoyalObjects(x, y);
            }
        }

        /// <summary>
        /// Orders siblings by their current PositionNr, so an odd number given to an inserted
        /// object places it between its two even neighbours.
        /// </summary>
        private class ResortComparer: IComparer<RoyalBase>
        {
            public ResortComparer()
            {
            }

            public int Compare(RoyalBase x, RoyalBase y)
            {
                return x.PositionNr - y.PositionNr;
            }
        }

        /// <summary>
        /// Adds an object to this folder, optionally right after a given sibling. An object with no
        /// parent is attached directly, while one that already has a parent is moved here through
        /// the store. Unless noGuiCallback is set, ObjectAdded is raised in either case.
        /// </summary>
        public void Add(RoyalBase royalObjectToAdd, Guid royalObjectToInsertAfterId = default(Guid), bool noGuiCallback = false, bool raiseLicenseCheck = true)
        {
            // An ad hoc folder holds no subfolders, so a folder is rejected before anything
            // changes.
            if (IsAdHoc && royalObjectToAdd is RoyalFolder)
                throw new Exception("AdHoc folder does not allow folders to be added");

            if (royalObjectToAdd.GetParent() == null)
            {
                AddInternal(false, royalObjectToAdd, royalObjectToInsertAfterId, Guid.Empty, raiseLicenseCheck);
                if (!noGuiCallback)
                    Store.RaiseObjectAdded(new RoyalEventArgs(royalObjectToAdd));
            }
            else
            {
                // Filled by MoveTo but not used here.
                HashSet<DallaRex> modifiedDocuments;
                Store.MoveTo(royalObjectToAdd, this, royalObjectToInsertAfterId, Guid.Empty, false, true, false, null, out modifiedDocuments);
                if (!noGuiCallback)
                    Store.RaiseObjectAdded(new RoyalEventArgs(royalObjectToAdd));
            }
        }

        /// <summary>
        /// Attaches an object as the last child, or next to a given sibling. When both IDs are
        /// given, the before ID wins. Throws if the license check cancels, and in that case the
        /// list is left unchanged.
        /// </summary>
        internal void AddInternal(bool isMoveOperation, RoyalBase royalObjectToAdd, Guid royalObjectToInsertAfterId = default(Guid), Guid royalObjectToInsertBeforeId = default(Guid), bool raiseLicenseCheck = true)
        {
            RoyalEventArgs royalEventArgs = new RoyalEventArgs(royalObjectToAdd);
            // ParentID is set before the license check so that handlers see the object as already
            // under this folder. On a cancel it is cleared again.
            royalObjectToAdd.ParentID = ID;
            royalEventArgs.RoyalStore = Store;
            if (raiseLicenseCheck)
            {
                Store.RaiseLicenseCheck(royalEventArgs);
                if (royalEventArgs.Cancel)
                {
                    royalObjectToAdd.ParentID = Guid.Empty;
                    throw new Exception("Operation stopped by licence check");
                }
            }
            // Computed before the Add below, so it is the slot just past the current last child.
            // With three children at 2, 4 and 6 it gives 8.
            int newPositionNr = GetNextPositionNrForAppend();
            _royalObjects.Add(royalObjectToAdd);
            // A move keeps the object in the store cache, so only new objects are added to it.
            if (!isMoveOperation)
                Store.RoyalObjectCacheAdd(royalObjectToAdd);

            bool resortObjects = false;
            if (royalObjectToInsertAfterId != Guid.Empty || royalObjectToInsertBeforeId != Guid.Empty)
            {
                bool insertBefore = royalObjectToInsertBeforeId != Guid.Empty;
                // The position object is looked up across the whole store, trash included. If it
                // is not found, the new child just stays appended.
                RoyalBase royalBasePositionObject = _royalStore.GetObjectByID(insertBefore ? royalObjectToInsertBeforeId : royalObjectToInsertAfterId, ObjectScopes.IncludeTrashcan);
                if (royalBasePositionObject != null)
                {
                    // Example: siblings at 2, 4 and 6, inserting after the one at 4, gives 5.
                    // Resort then orders them 2, 4, 5, 6 and renumbers them 2, 4, 6, 8. Inserting
                    // before the one at 4 gives 3 instead.
                    newPositionNr = royalBasePositionObject.PositionNr + (insertBefore ? -1 : 1);
                    resortObjects = true;
                }
            }
            royalObjectToAdd.PositionNr = newPositionNr;
            // Resort is recursive by default, so it renumbers this whole subtree, not only this
            // folder.
            if (resortObjects)
                Resort();
        }

        /// <summary>
        /// Variant for callers that already know the target slot. destinationPositionNr should fall
        /// between two existing even numbers, or past them, because Resort always runs and
        /// renumbers.
        /// </summary>
        internal void AddInternal(bool isMoveOperation, RoyalBase royalObjectToAdd, int destinationPositionNr, bool raiseLicenseCheck = true)
        {
            RoyalEventArgs royalEventArgs = new RoyalEventArgs(royalObjectToAdd);
            royalObjectToAdd.ParentID = ID;
            royalEventArgs.RoyalStore = Store;
            if (raiseLicenseCheck)
            {
                Store.RaiseLicenseCheck(royalEventArgs);
                if (royalEventArgs.Cancel)
                {
                    royalObjectToAdd.ParentID = Guid.Empty;
                    throw new Exception("Operation stopped by licence check");
                }
            }
            _royalObjects.Add(royalObjectToAdd);
            if (!isMoveOperation)
                Store.RoyalObjectCacheAdd(royalObjectToAdd);
            royalObjectToAdd.PositionNr = destinationPositionNr;
            Resort();
        }

        #endregion

        #region Remove (public and internal)

        /// <summary>
        /// Detaches a child that is about to be moved. It stays in the store cache, ObjectDeleted
        /// is raised, and its ParentID is cleared afterwards. Throws if the object is not a direct
        /// child.
        /// </summary>
        public void RemoveForMove(RoyalBase royalObjectToRemove)
        {
            if (_royalObjects.Contains(royalObjectToRemove))
            {
                _royalObjects.Remove(royalObjectToRemove);
                Resort();
                Store.RaiseObjectDeleted(new RoyalEventArgs(royalObjectToRemove));
                // Cleared after the event, so handlers still see the old parent.
                royalObjectToRemove.ParentID = Guid.Empty;
            }
            else
                throw new Exception("Object to be deleted not found");
        }

        public void Remove(RoyalBase royalObjectToRemove)
        {
            RemoveInternal(royalObjectToRemove);
        }

        /// <summary>
        /// Detaches a direct child for good and drops it from the store cache. Its ParentID is left
        /// unchanged and no event is raised. Throws if the object is not a direct child.
        /// </summary>
        public void RemoveInternal(RoyalBase royalObjectToRemove)
        {
            if (_royalObjects.Contains(royalObjectToRemove))
            {
                _royalObjects.Remove(royalObjectToRemove);
                Resort();
                Store.RoyalObjectCacheRemove(royalObjectToRemove);
            }
            else
                throw new Exception("Object to be deleted not found");
        }

        #endregion

        /// <summary>
        /// After the new ID is set, every child still carries the old ID as ParentID. The orphan
        /// pass below takes up exactly those children.
        /// </summary>
        public void ChangeID(Guid newID)
        {
            ID = newID;
            PlaceOphansInFosterFolders();
        }

        /// <summary>
        /// Finds children whose ParentID does not match this folder, gives them this folder's ID,
        /// and then moves each one to the folder named by its old ParentID. The moves are only
        /// collected during the loop, because moving changes _royalObjects and would break the
        /// foreach. Child folders are handled first, and the collected moves run last.
        /// </summary>
        public void PlaceOphansInFosterFolders()
        {
            Dictionary<RoyalBase, RoyalFolder> royalObjectsToMove = new Dictionary<RoyalBase, RoyalFolder>();
            List<RoyalFolder> childFolders = new List<RoyalFolder>();

            foreach (RoyalBase royalBase in _royalObjects)
            {
                if (royalBase.ParentID != ID)
                {
                    // The cast throws if the object found under that ID is not a folder.
                    RoyalFolder foster = (RoyalFolder) Store.GetObjectByID(royalBase.ParentID, ObjectScopes.IncludeTrashcan);
                    royalBase.ParentID = ID;
                    royalObjectsToMove.Add(royalBase, foster);
                }
                if (royalBase is RoyalFolder)
                    childFolders.Add((RoyalFolder) royalBase);
            }

            foreach (RoyalFolder childFolder in childFolders)
                childFolder.PlaceOphansInFosterFolders();

            foreach (KeyValuePair<RoyalBase, RoyalFolder> keyValuePair in royalObjectsToMove)
                Store.MoveTo(new RoyalBase[] {keyValuePair.Key}, keyValuePair.Value, keyValuePair.Key.GetPrevObjectID(), keyValuePair.Key.GetNextObjectID());
        }

        /// <summary>
        /// Collects, depth first, all descendants that are of the given type, folders included when
        /// they match. The type parameter is named Type, so inside this method Type means that
        /// parameter, not System.Type.
        /// </summary>
        public List<Type> GetRoyalObject<Type>(ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
            where Type : RoyalBase
        {
            List<Type> royalObjects = new List<Type>();
            // Iterates a snapshot copy of the list, so changes made to it during the walk do not
            // break the loop.
            foreach (var royalBase in _royalObjects.ToArray())
            {
                // An object in the trash is skipped together with its whole subtree.
                if (objectScope == ObjectScopes.ExcludeTrashcan && royalBase.IsInTrash())
                    continue;
                if (royalBase is Type) 
                    royalObjects.Add((Type) royalBase);
                if (royalBase is RoyalFolder) 
                    royalObjects.AddRange(((RoyalFolder) royalBase).GetRoyalObject<Type>(objectScope));
            }
            return royalObjects;
        }

        /// <summary>
        /// Lists children for display, in tree order. Trashed objects and the RoyalTrash folder are
        /// left out unless trash is included. Ad hoc folders with no connection anywhere beneath
        /// them are always left out.
        /// </summary>
        public List<RoyalBase> GetChildren(bool recursive, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            List<RoyalBase> royalObjects = new List<RoyalBase>();
            foreach (RoyalBase royalBase in _royalObjects)
            {
                if (objectScope == ObjectScopes.ExcludeTrashcan && (royalBase.IsInTrash() || royalBase is RoyalTrash))
                    continue;
                if (royalBase is RoyalFolder && royalBase.IsAdHoc && !((RoyalFolder)royalBase).HasChildrenOfType<RoyalConnection>())
                    continue;
                // Application settings are not listed, but a recursive call can still look inside
                // them if they are folders.
                if (!(royalBase is RoyalApplicationSetting))
                    royalObjects.Add(royalBase);
                if (recursive && royalBase is RoyalFolder)
                    royalObjects.AddRange(((RoyalFolder)royalBase).GetChildren(recursive, objectScope));
            }
            return royalObjects;
        }

        /// <summary>
        /// Counts real connections in the subtree. Default settings, templates and plugin overrides
        /// are not counted, and the RoyalTrash folder is not searched.
        /// </summary>
        public int GetConnectionCount()
        {
            int connectionCount = 0;
            foreach (RoyalBase royalBase in _royalObjects)
            {
                if (royalBase is RoyalConnection && !((RoyalConnection)royalBase).IsDefaultSetting && !((RoyalConnection)royalBase).IsConnectionTemplate && !((RoyalConnection)royalBase).IsPluginOverride)
                    connectionCount++;
                if (!(royalBase is RoyalTrash) && royalBase is RoyalFolder)
                    connectionCount += ((RoyalFolder)royalBase).GetConnectionCount();
            }
            return connectionCount;
        }

        /// <summary>
        /// Same walk as GetConnectionCount, for credentials, leaving out default settings.
        /// </summary>
        public int GetCredentialCount()
        {
            int credentialCount = 0;
            foreach (RoyalBase royalBase in _royalObjects)
            {
                if (royalBase is RoyalCredential && !((RoyalCredential)royalBase).IsDefaultSetting)
                    credentialCount++;
                if (!(royalBase is RoyalTrash) && royalBase is RoyalFolder)
                    credentialCount += ((RoyalFolder)royalBase).GetCredentialCount();
            }
            return credentialCount;
        }

        /// <summary>
        /// Adds to the counters the caller passes in, without resetting them, so the caller must
        /// start them at zero. Unlike GetConnectionCount, this counts template connections.
        /// </summary>
        public void GetConnectionAndConnectedCount(ref int connectionCount, ref int connectedConnectionCount)
        {
            foreach (RoyalBase royalBase in _royalObjects)
            {
                if (royalBase is RoyalConnection && !((RoyalConnection)royalBase).IsDefaultSetting && !((RoyalConnection)royalBase).IsPluginOverride)
                {
                    connectionCount++;
                    if (royalBase.IsConnected)
                        connectedConnectionCount++;
                }
                if (!(royalBase is RoyalTrash) && royalBase is RoyalFolder)
                    ((RoyalFolder)royalBase).GetConnectionAndConnectedCount(ref connectionCount, ref connectedConnectionCount);
            }
        }

        /// <summary>
        /// Writes this folder and then each child in list order, giving a flat pre-order sequence.
        /// An ad hoc folder writes nothing, and neither do any of its contents.
        /// </summary>
        internal override void Save(List<DocumentKeyValuePair> kvpList)
        {
            if (IsAdHoc)
                return;

            // Save the actual folder
            base.Save(kvpList);

            // Save all royal objects in the folder
            foreach (RoyalBase royalBase in _royalObjects)
                royalBase.Save(kvpList);
        }

        /// <summary>
        /// Same order and ad hoc rule as Save, written to an XML stream.
        /// </summary>
        public override void SaveRtsz(XmlWriter xmlWriter, RoyalEventArgs e)
        {
            if (IsAdHoc)
                return;

            // Save the actual folder
            base.SaveRtsz(xmlWriter, e);

            // Save all royal objects in the folder
            foreach (RoyalBase royalBase in _royalObjects)
                royalBase.SaveRtsz(xmlWriter, e);
        }

        public override void UpdateSavedToDiskStatus()
        {
            base.UpdateSavedToDiskStatus();
            foreach (RoyalBase royalBase in _royalObjects)
                royalBase.UpdateSavedToDiskStatus();
        }

        /// <summary>
        /// New folders start collapsed.
        /// </summary>
        public override void InitRequiredFileds()
        {
            base.InitRequiredFileds();
            IsExpanded = false;
        }

        #endregion

        #region Properties

        #region General

        public override string ObjectType { get { return ObjectTypeName; } }

        public override string ObjectTypeFull
        {
            get { return ObjectTypeFullName; }
        }

        public override string ObjectTypeShort { get { return ObjectTypeShortName; } }

        public override string ObjectTypeHirachy
        {
            // Example: if the base gives "X", this gives "X/RoyalFolder".
            get { return base.ObjectTypeHirachy + "/" + ObjectTypeName; }
        }

        /// <summary>
        /// Depth-first search that returns at the first match, so it stops early in large trees.
        /// </summary>
        public bool HasChildrenOfType<Type>()
            where Type : RoyalBase
        {
            foreach (RoyalBase royalBase in _royalObjects)
            {
                if (royalBase is Type)
                    return true;
                if (royalBase is RoyalFolder && ((RoyalFolder) royalBase).HasChildrenOfType<Type>())
                    return true;
            }
            return false;
        }

        public bool HasTaskChildren { get { return HasChildrenOfType<RoyalTask>(); } }
        public bool HasCredentialChildren { get { return HasChildrenOfType<RoyalCredential>(); } }
        public bool HasToDoChildren { get { return HasChildrenOfType<RoyalToDo>(); } }

        /// <summary>
        /// True for any direct child at all, including trash or settings objects that GetChildren
        /// would hide.
        /// </summary>
        public override bool HasChildren
        {
            get
            {
                if (_royalObjects.Count > 0)
                    return true;
                return false;
            }
        }

        public override bool CanAddConnection
        {
            get
            {
                // Ad hoc folders are allowed here, unlike for folders and other actions.
                if (IsDefaultSetting || GetDocument().IsApplicationDocument)
                    return false;
                return true;
            }
        }

        public override bool CanAddFolder
        {
            get
            {
                if (IsAdHoc)
                    return false;
                if (IsDefaultSetting)
                    return false;
                return true;
            }
        }

        public override bool CanAddConfigElement
        {
            get
            {
                if (IsAdHoc)
                    return false;
                if (IsDefaultSetting)
                    return false;
                return true;
            }
        }

        public override bool CanAdvancedEdit
        {
            get
            {
                if (IsAdHoc)
                    return false;
                if (IsDefaultSetting)
                    return false;
                return true;
            }
        }

        public override bool CanConnect
        {
            get { return false; }
        }

        public override bool CanDelete
        {
            get
            {
                if (IsAdHoc)
                    return false;
                // The document object itself is also a folder and can never be deleted.
                if (IsDefaultSetting || this == GetDocument())
                    return false;
                return true;
            }
        }

        public override bool CanDuplicate
        {
            get
            {
                if (IsAdHoc)
                    return false;
                if (IsDefaultSetting)
                    return false;
                return true;
            }
        }

        public override bool CanEdit
        {
            get
            {
                if (IsAdHoc)
                    return false;
                // A default-setting folder can only be edited when it sits directly in the store's
                // default settings folder.
                if (IsDefaultSetting && GetParent() != Store.DefaultSettingsFolder)
                    return false;
                return true;
            }
        }

        public override bool CanHaveChildren
        {
            get
            {
                if (IsDefaultSetting)
                    return false;
                return true;
            }
        }

        public override bool CanRename
        {
            get
            {
                if (IsAdHoc)
                    return false;
                if (IsDefaultSetting)
                    return false;
                return true;
            }
        }

        public override bool CanSort
        {
            get
            {
                if (IsAdHoc)
                    return false;
                if (IsDefaultSetting)
                    return false;
                return true;
            }
        }

        public override int RoyalObjectTypeSortOrder { get { return 1000; } }

        public override bool HasSibling { get { return false; } }

        /// <summary>
        /// Each child folder's IsConnected recurses too, so this is true if any descendant is
        /// connected.
        /// </summary>
        public override bool IsConnected
        {
            get
            {
                foreach (RoyalBase royalBase in _royalObjects)
                {
                    if (royalBase.IsConnected)
                        return true;
                }

                return false;
            }
        }

        /// <summary>
        /// When the document stores expand state in the user configuration, that configuration is
        /// read and written instead of the folder property. Expanding a folder then leaves the
        /// folder itself unchanged.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                DallaRex document = GetDocument();
                if (document != null && document.StoreFolderExpandStateInUserConfig && document.UserConfiguration != null)
                    return document.UserConfiguration.IsFolderExpanded(ID);
                return GetPropertyValue<bool>(_IsExpanded);
            }

            set
            {
                DallaRex document = GetDocument();
                if (document != null && document.StoreFolderExpandStateInUserConfig && document.UserConfiguration != null)
                    document.UserConfiguration.SetFolderExpanded(ID, value);
                else
                    SetPropertyValue(_IsExpanded, value);
            }
        }

        #endregion

        #region IsModified

        /// <summary>
        /// Copies this folder and, unless includeContainingObjects is false, deep copies the
        /// children in the same order. Each copy is added right after the previous copy, and the
        /// first one is appended. Add is called with callbacks on, so ObjectAdded is raised once
        /// for each copied child.
        /// </summary>
        public override RoyalBase DuplicateObject(bool includeContainingObjects = true)
        {
            RoyalFolder newObject = (RoyalFolder)base.DuplicateObject();
            newObject._royalObjects.Clear();  // there should be nothing, but just to be sure
            Guid royalObjectToInsertAfterId = Guid.Empty;
            if (!includeContainingObjects)
                return newObject;
            foreach (RoyalBase royalObjectToDuplicate in _royalObjects)
            {
                // Called with the default argument, so nested folders are copied with all their
                // contents.
                RoyalBase duplicatedObject = royalObjectToDuplicate.DuplicateObject();
                newObject.Add(duplicatedObject, royalObjectToInsertAfterId, false);
                royalObjectToInsertAfterId = duplicatedObject.ID;
            }
            return newObject;
        }

        /// <summary>
        /// The base call runs first so that this folder already has its new ID, which is then
        /// passed down as each child's new parent ID. The documents that need saving from the whole
        /// subtree are merged into docsToSave.
        /// </summary>
        public override void GiveNewIDAfterMove(DallaRex sourceDoc, bool fixReferenceIds, IEnumerable<RoyalBase> objectReferences, Guid newParentID, out HashSet<DallaRex> docsToSave)
        {
            base.GiveNewIDAfterMove(sourceDoc, fixReferenceIds, objectReferences, newParentID, out docsToSave);
            foreach (RoyalBase royalBase in _royalObjects)
            {
                HashSet<DallaRex> otherDocsToSave;
                royalBase.GiveNewIDAfterMove(sourceDoc, fixReferenceIds, objectReferences, ID, out otherDocsToSave);
                docsToSave.UnionWith(otherDocsToSave);
            }
        }

        /// <summary>
        /// Returns at the first modified object. The folder itself is checked first, then each
        /// child's subtree.
        /// </summary>
        public override bool IsModified(bool includeSkippedProperties)
        {
            if (base.IsModified(includeSkippedProperties))
                return true;
            foreach (RoyalBase royalBase in _royalObjects)
            {
                if (royalBase.IsModified(includeSkippedProperties))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// A maxRecords of zero or less means no limit.
        /// </summary>
        public List<DisplayRow> FolderObjectsAsDisplayRowList(bool recursive, int maxRecords = 0)
        {
            List<DisplayRow> displayRows = new List<DisplayRow>();
            FillListWithDisplayRows(displayRows, recursive, maxRecords);
            return displayRows;
        }

        /// <summary>
        /// Appends rows depth first, stopping once the list holds maxRecords rows. A row is built
        /// before the limit is checked, so the last one built may be thrown away. The RoyalTrash
        /// folder and plugin overrides are skipped along with their contents.
        /// </summary>
        private void FillListWithDisplayRows(List<DisplayRow> list, bool recursive, int maxRecords = 0)
        {
            foreach (RoyalBase royalBase in _royalObjects.ToList())
            {
                if (royalBase is RoyalFolder && royalBase.IsAdHoc && !((RoyalFolder)royalBase).HasChildrenOfType<RoyalConnection>())
                    continue;
                if (royalBase is RoyalTrash || royalBase.IsPluginOverride)
                    continue;
                if (!(royalBase is RoyalApplicationSetting))
                {
                    DisplayRow displayRow = new DisplayRow();
                    royalBase.FillInDisplayRowDataForList(ref displayRow);
                    if (maxRecords > 0 && list.Count >= maxRecords)
                        return;
                    list.Add(displayRow);
                }
                // Default-setting folders are listed but never opened, even when recursive is set.
                if (royalBase is RoyalFolder && !royalBase.IsDefaultSetting && recursive)
                {
                    if (maxRecords > 0 && list.Count >= maxRecords)
                        return;
                    ((RoyalFolder)royalBase).FillListWithDisplayRows(list, recursive, maxRecords);
                }
            }
        }

        protected override string ListInfoAutomaticLogon
        {
            get { return CredentialAutologon.ToHumanReadableString(); }
        }

        protected override string ListInfoPassword
        {
            get { return GetPropertyIsThereAValueByName(_CredentialPassword.Name); }
        }

        protected override string ListInfoUserName
        {
            get { return EffectiveUsername; }
        }

        protected override string ListInfoHasManagementEndpoint
        {
            get { return (ManagementEndpointID != Guid.Empty).ToHumanReadableString(); }
        }

        protected override string ListInfoManagementEndpointName
        {
            get { return EffectiveManagementEndpointName; }
        }

        #endregion

        #region CredentialOverride Handling

        /// <summary>
        /// Id mode matches either the credential's ID or its name. InheritId matches only the ID,
        /// and InheritName matches only the name. Example: in InheritName mode a credential with
        /// the same name but a different ID still counts as assigned.
        /// </summary>
        public override bool IsCredentialAssigned(RoyalCredential credential)
        {
            return ((CredentialMode == CredentialModeEnum.Id || (CredentialMode == CredentialModeEnum.InheritId)) && CredentialId == credential.ID) ||
                ((CredentialMode == CredentialModeEnum.Id || (CredentialMode == CredentialModeEnum.InheritName)) && CredentialName == credential.Name);
        }

        #endregion

        #region ManagementHandler

        /// <summary>
        /// Empty when no endpoint is set, or when the ID does not resolve outside the trash to a
        /// management endpoint.
        /// </summary>
        public string EffectiveManagementEndpointName
        {
            get
            {
                string endpointName = string.Empty;
                if (ManagementEndpointID != Guid.Empty)
                {
                    RoyalManagementEndpoint managementEndpoint = Store.GetObjectByID(ManagementEndpointID, ObjectScopes.ExcludeTrashcan) as RoyalManagementEndpoint;
                    if (managementEndpoint != null)
                        endpointName = managementEndpoint.Name;
                }
                return endpointName;
            }
        }

        #endregion

        #region Sorting

        /// <summary>
        /// Sorts by the given argument and renumbers to 2, 4, 6 and so on, so later inserts can use
        /// the odd numbers in between. List.Sort is not stable, so items that compare equal may
        /// swap.
        /// </summary>
        public void Sort(RoyalStore.SortArgument sortArgument)
        {
            _royalObjects.Sort(new SortComparer(sortArgument));
            RenumberObjects();
            if (sortArgument.ApplyToSubfolders)
            {
                foreach (RoyalBase royalObject in _royalObjects)
                {
                    if (royalObject is RoyalFolder)
                        ((RoyalFolder)royalObject).Sort(sortArgument);
                }
            }
        }

        // resorts in PositionNr order
        public void Resort(bool recursive = true)
        {
            // Orders by the current PositionNr and then restores the even spacing. Add, insert and
            // remove all rely on this step.
            _royalObjects.Sort(new ResortComparer());
            RenumberObjects();
            if (recursive)
            {
                foreach (RoyalBase royalObject in _royalObjects)
                {
                    if (royalObject is RoyalFolder)
                        ((RoyalFolder)royalObject).Resort(recursive);
                }
            }
        }

        /// <summary>
        /// Example: with four children this gives 10, the position the next child gets after
        /// renumbering.
        /// </summary>
        public int GetNextPositionNrForAppend()
        {
            return _royalObjects.Count*2+2;
        }

        /// <summary>
        /// Numbers run 2, 4, 6 and so on, leaving each odd number free so one object can be
        /// inserted between two siblings.
        /// </summary>
        private void RenumberObjects()
        {
            int positionNr = 2; //two times the position of the object 
            foreach (RoyalBase royalObject in _royalObjects)
            {
                royalObject.PositionNr = positionNr;
                positionNr += 2;
            }
        }

        #endregion

        #region IsExpanded

        /// <summary>
        /// Hidden, and skipped by modification checks, so opening or closing a folder does not mark
        /// the document as changed.
        /// </summary>
        private static readonly RoyalProperty<bool> _IsExpanded = new RoyalProperty<bool>
        (
             "IsExpanded",
             false
        )
        {
            DefaultValue = false,
            Category = "Folder",
            FriendlyName = "Folder Expanded",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = true
        };

        #endregion

        #region IsDynamic

        private static readonly RoyalProperty<bool> _IsDynamic = new RoyalProperty<bool>
        (
            "IsDynamic",
            false
        )
        {
            DefaultValue = false,
            Category = "Folder",
            FriendlyName = "Dynamic Folder",
            SortOrder = 0,
            IsCommonField = false,
            IsIdReferenceField = false,
            IsHiddenProperty = true,
            SkipIsModifiedCheck = true
        };

        public bool IsDynamic
        {
            get { return GetPropertyValue<bool>(_IsDynamic); }
            set { SetPropertyValue(_IsDynamic, value); }
        }

        #endregion

        #region InitializeProperties

        /// <summary>
        /// Properties this type adds on top of RoyalObject's. They are merged once into the static
        /// AllProperties dictionary below.
        /// </summary>
        private static readonly Dictionary<string, RoyalPropertyBase> LocalProperties = new Dictionary<string, RoyalPropertyBase>
        {
            {"IsExpanded", _IsExpanded},
            {"IsDynamic", _IsDynamic}
        };

        /// <summary>
        /// Built on first use and then shared by every RoyalFolder instance.
        /// </summary>
        protected static Dictionary<string, RoyalPropertyBase> AllProperties = null;
        private static readonly Dictionary<string, RoyalPasswordProperty> LocalPasswordProperties = new Dictionary<string, RoyalPasswordProperty>();
        protected static Dictionary<string, RoyalPasswordProperty> PasswordProperties = null;

        /// <summary>
        /// The base call runs first, then its registration is replaced with the merged folder set.
        /// An entry here with the same key as a RoyalObject entry overrides it.
        /// </summary>
        protected override void InitializeProperties()
        {
            base.InitializeProperties();

            #region RoyalPropertyBase

            if (AllProperties == null)
            {
                Dictionary<string, RoyalPropertyBase> mergedProperties = new Dictionary<string, RoyalPropertyBase>(RoyalObject.AllProperties);
                foreach (KeyValuePair<string, RoyalPropertyBase> keyValuePair in LocalProperties.ToList())
                    mergedProperties[keyValuePair.Key] = keyValuePair.Value;
                AllProperties = mergedProperties;
            }
            RegisteredProperties = AllProperties;

            #endregion

            #region RoyalPasswordProperty

            if (PasswordProperties == null)
            {
                Dictionary<string, RoyalPasswordProperty> mergedProperties = new Dictionary<string, RoyalPasswordProperty>(RoyalObject.PasswordProperties);
                foreach (KeyValuePair<string, RoyalPasswordProperty> keyValuePair in LocalPasswordProperties.ToList())
                    mergedProperties[keyValuePair.Key] = keyValuePair.Value;
                PasswordProperties = mergedProperties;
            }
            RegisteredPasswordProperties = PasswordProperties;

            #endregion
        }
        #endregion

        #endregion

        #region Constants

        /// <summary>
        /// Type identifiers returned by the ObjectType properties above.
        /// </summary>
        public const string ObjectTypeName = "RoyalFolder";
        public const string ObjectTypeFullName = "Folder";
        public const string ObjectTypeShortName = "Folder";

        /// <summary>
        /// Fixed names used for the store's standard folders.
        /// </summary>
        public const string DEFAULT_FOLDER_NAME_CONNECTIONS = "Connections";
        public const string DEFAULT_FOLDER_NAME_CREDENTIALS = "Credentials";
        public const string DEFAULT_FOLDER_NAME_TASKS = "Tasks";
        public const string DEFAULT_FOLDER_NAME_ADHOC = "Ad Hoc";
        public const string DEFAULT_FOLDER_NAME_DEFAULTSETTINGS = "Default Settings";
        public const string DEFAULT_FOLDER_NAME_TRASHCAN = "Trashcan";
        public const string DEFAULT_FOLDER_NAME_SETTINGS = "Options";

        #endregion
    }
}
