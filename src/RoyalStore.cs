/*
 * Keeps every open DallaRex document in DallaRexs and every registered object in one Guid-keyed
 * cache, and builds, loads, merges, saves and moves those objects. Loading turns the key/value
 * pairs from DallaRexHelper into objects, gives clashing IDs new values, attaches each object to
 * its parent and, for the Application document, fills the Default* templates and Options. The
 * private CreateNew* factories copy those templates once they are set. Saving takes a lock file,
 * may merge the disk copy first, then writes a temp file and swaps it in with File.Replace. Event
 * handlers steer many steps by setting Cancel, Command or Value on the shared args.
 */
namespace TaltaBex
{
    using CytaTro.Utils;
    using TaltaBex.Utils;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Linq.Expressions;
    using System.Text;

    // store = a set of documents
    public class RoyalStore
    {
        /// <summary>
        /// Compared in VerifySignature with the hash that SecurityInterface.GetPasswordHash returns
        /// for the current user's PasswordHash, and also passed as the second argument of that same
        /// call. A mismatch makes SecurityFeatureEnabled report every feature of a locked-down
        /// document as enabled without asking the QuerySecurityFeature handlers.
        /// </summary>
        private readonly string _signatureHash = "SIGNATURE_HASH_PLACEHOLDER";
        /// <summary>
        /// Capability keys given to the constructor. LoadDocumentFromFileContent compares the part
        /// before the first ';' of each lockdown feature a document uses against this list, and
        /// aborts the load with NotSupportedException when the key is not here.
        /// </summary>
        private readonly List<string> _caps = new List<string>();
        /// <summary>
        /// Registry of objects by ID, shared by all open documents, with trashcan contents
        /// included; GetObjectByID, GetObjectsByName, GetObjectList and the reference scan for
        /// moves all read it. RoyalObjectCacheAdd refuses a second object with the same ID, which
        /// is why loading a file whose IDs are already open gives the clashing objects new IDs
        /// first.
        /// </summary>
        private readonly Dictionary<Guid, RoyalBase> _royalObjectCache;

        /// <summary>
        /// Side files are built from the document's directory and its file name without extension,
        /// so "dir/work.xml" uses "dir/work.lock", "dir/work.temp" and "dir/work.backup".
        /// </summary>
        private const string LockSuffix = ".lock";
        private const string TempSuffix = ".temp";
        private const string BackupSuffix = ".backup";

        /// <summary>
        /// Used by GenerateSignatureHash for the signature check; value encryption goes through
        /// each document's own SecurityInterface instead (see EncryptValue and DecryptValue).
        /// SecurityInterfaceLegacy is only stored by the constructor in this class.
        /// </summary>
        internal IRoyalSecurityInterface SecurityInterface { get; private set; }
        internal IRoyalSecurityInterface SecurityInterfaceLegacy { get; private set; }
        internal Dictionary<int, PropertyInfo> PropertyInfoStore { get; set; } = new Dictionary<int, PropertyInfo>();

        ///////////////////
        // public objects
        public RoyalFolder AdHocFolder { get; private set; }
        /// <summary>
        /// Set by InitNewApplicationDocument or by loading a document whose DocumentType is
        /// "Application"; a second such load while it is set aborts with an exception.
        /// ResetOptions, VerifyApplicationDocument and GetPluginOverrideObject all need it to be
        /// set.
        /// </summary>
        public DallaRex ApplicationDocument { get; private set; }
        /// <summary>
        /// Always created by the constructor from the given login and password hash; its
        /// PasswordHash is the input to VerifySignature.
        /// </summary>
        internal RoyalUser CurrentUser { get; set; }

        /// <summary>
        /// Returns the login of CurrentUser; the exception is only reachable if CurrentUser is
        /// later set to null, since the constructor always assigns it.
        /// </summary>
        public string CurrentUserName
        {
            get
            {
                if (this.CurrentUser != null)
                {
                    return this.CurrentUser.Login;
                }
                throw new Exception("No user logged in when access is made to document");
            }
        }

        /// <summary>
        /// Located among the Application document's default-setting objects when it loads, or found
        /// or created by VerifyApplicationDocument; VerifyDefaultSettingObject adds missing default
        /// objects into this folder, so it must be set before that runs.
        /// </summary>
        public RoyalFolder DefaultSettingsFolder { get; private set; }
        /// <summary>
        /// The Default* objects below are templates: the CreateNew* method of each type returns a
        /// DuplicateObject copy of it, with Name and, for connections, URI cleared, when
        /// fromDefaultSettings is true and the template is set, and a blank object otherwise. All
        /// start null in the constructor.
        /// </summary>
        public RoyalFolder DefaultRoyalFolder { get; private set; }
        public RoyalRDSConnection DefaultRoyalRDSConnection { get; private set; }
        public RoyalVNCConnection DefaultRoyalVNCConnection { get; private set; }
        public RoyalTeamViewerConnection DefaultRoyalTeamViewerConnection { get; private set; }
        public RoyalSSHConnection DefaultRoyalSSHConnection { get; private set; }
        public RoyalFileTransferConnection DefaultRoyalFileTransferConnection { get; private set; }
        public RoyalWebConnection DefaultRoyalWebConnection { get; private set; }
        public RoyalAppConnection DefaultRoyalAppConnection { get; private set; }
        public RoyalPerformanceConnection DefaultRoyalPerformanceConnection { get; private set; }
        public RoyalWindowsEventsConnection DefaultRoyalWindowsEventsConnection { get; private set; }
        public RoyalTerminalServicesConnection DefaultRoyalTerminalServicesConnection { get; private set; }
        public RoyalHyperVConnection DefaultRoyalHyperVConnection { get; private set; }
        public RoyalVMwareConnection DefaultRoyalVMwareConnection { get; private set; }
        public RoyalWindowsServicesConnection DefaultRoyalWindowsServicesConnection { get; private set; }
        public RoyalWindowsProcessesConnection DefaultRoyalWindowsProcessesConnection { get; private set; }
        public RoyalPowerShellConnection DefaultRoyalPowerShellConnection { get; private set; }

        // true if at least one open document is in a connected state
        public bool IsConnected
        {
            get
            {
                // Stops at the first connected document; with no open documents the result is
                // false.
                foreach (DallaRex doc in this.DallaRexs)
                {
                    if (doc.IsConnected)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// The single default-setting RoyalApplicationSetting found on load, or the one
        /// VerifyApplicationDocument finds or creates. GetAdHocConnection reads the ad hoc
        /// identifier settings from it when it builds a connection in the ad hoc folder.
        /// </summary>
        public RoyalApplicationSetting Options { get; private set; }
        /// <summary>
        /// Chooses which plugin fields GetPluginOverrideObject matches and sets: PlugInOSX for OSX,
        /// PlugInWin for Windows.
        /// </summary>
        public Platforms Platform { get; set; }
        /// <summary>
        /// Open documents in the order they were created or loaded, the Application document
        /// included. CreateNewDocument appends and ForceCloseDocument removes; the count, search
        /// and display helpers iterate this list.
        /// </summary>
        public List<DallaRex> DallaRexs { get; private set; }
        /// <summary>
        /// Set when a new workspace is initialised or a Workspace document is loaded.
        /// </summary>
        public DallaRex SelectedDocument { get; set; }
        /// <summary>
        /// VerifyApplicationDocument creates and positions the second group of default objects,
        /// DefaultRoyalFolder among them, only when this is greater than 1.
        /// </summary>
        public int StoreVersion { get; set; }

        /// <summary>
        /// Every event starts with an empty delegate, so raising it never needs a null check.
        /// Handlers answer through the args: document creation, loading, closing and moving read
        /// Cancel afterwards, duplicate handling reads Command, and QuerySecurityFeature returns
        /// its answer in Value.
        /// </summary>
        public event EventHandler<RoyalEventArgs> LicenseCheck = delegate { };
        public event EventHandler<RoyalEventArgs> MultipleCredentials = delegate { };
        public event EventHandler<RoyalEventArgs> ObjectAdded = delegate { };
        public event EventHandler<RoyalEventArgs> ObjectChanged = delegate { };
        public event EventHandler<RoyalEventArgs> ObjectDeleted = delegate { };
        public event EventHandler<RoyalEventArgs> BeforeCrossDocumentMove = delegate { };
        public event EventHandler<RoyalEventArgs> AfterCrossDocumentMove = delegate { };
        public event EventHandler<RoyalEventArgs> ObjectMoving = delegate { };
        public event EventHandler<RoyalEventArgs> ObjectMoved = delegate { };
        public event EventHandler<RoyalEventArgs> ObjectConnected = delegate { };
        public event EventHandler<RoyalEventArgs> ObjectDisconnected = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentAlreadyOpen = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentProgress = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentLoading = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentLoaded = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentSaved = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentSaveRequested = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentClosing = delegate { };
        public event EventHandler<RoyalEventArgs> DocumentClosed = delegate { };
        public event EventHandler<RoyalEventArgs> DuplicateObjectDuringLoad = delegate { };
        public event EventHandler<RoyalEventArgs> MergeAtSave = delegate { };
        public event EventHandler<RoyalEventArgs> EncryptionFailed = delegate { };
        public event EventHandler<RoyalEventArgs> DecryptionFailed = delegate { };
        public event EventHandler<RoyalSecurityEventArgs> QuerySecurityFeature = delegate { };
        public event EventHandler<RoyalEventArgs> LoadDocumentUserConfig = delegate { };
        public event EventHandler<RoyalEventArgs> SaveDocumentUserConfig = delegate { };

        ///////////////////
        // event raisers
        #region event raisers
        public void RaiseLicenseCheck(RoyalEventArgs e)
        {
            // The Raise* methods call the event with this store as sender.
            // BeforeCrossDocumentMove, ObjectMoving, AfterCrossDocumentMove,
            // DocumentSaveRequested, EncryptionFailed, DecryptionFailed and QuerySecurityFeature
            // have no raiser and are invoked directly where they occur.
            this.LicenseCheck(this, e);
        }

        public void RaiseMultipleCredentials(RoyalEventArgs e)
        {
            this.MultipleCredentials(this, e);
        }

        public void RaiseObjectAdded(RoyalEventArgs e)
        {
            this.ObjectAdded(this, e);
        }

        public void RaiseObjectChanged(RoyalEventArgs e)
        {
            this.ObjectChanged(this, e);
        }

        public void RaiseObjectDeleted(RoyalEventArgs e)
        {
            this.ObjectDeleted(this, e);
        }

        public void RaiseObjectMoved(RoyalEventArgs e)
        {
            this.ObjectMoved(this, e);
        }

        public void RaiseObjectConnected(RoyalEventArgs e)
        {
            this.ObjectConnected(this, e);
        }

        public void RaiseObjectDisconnected(RoyalEventArgs e)
        {
            this.ObjectDisconnected(this, e);
        }

        public void RaiseDocumentAlreadyOpen(RoyalEventArgs e)
        {
            this.DocumentAlreadyOpen(this, e);
        }

        public void RaiseDocumentProgress(RoyalEventArgs e)
        {
            this.DocumentProgress(this, e);
        }

        public void RaiseDocumentLoading(RoyalEventArgs e)
        {
            this.DocumentLoading(this, e);
        }

        public void RaiseDocumentLoaded(RoyalEventArgs e)
        {
            this.DocumentLoaded(this, e);
        }

        public void RaiseDocumentSaved(RoyalEventArgs e)
        {
            this.DocumentSaved(this, e);
        }

        public void RaiseDocumentClosing(RoyalEventArgs e)
        {
            this.DocumentClosing(this, e);
        }

        public void RaiseDocumentClosed(RoyalEventArgs e)
        {
            this.DocumentClosed(this, e);
        }

        public void RaiseDuplicateObjectDuringLoad(RoyalEventArgs e)
        {
            this.DuplicateObjectDuringLoad(this, e);
        }

        public void RaiseMergeAtSave(RoyalEventArgs e)
        {
            this.MergeAtSave(this, e);
        }

        public void RaiseLoadDocumentUserConfig(RoyalEventArgs e)
        {
            this.LoadDocumentUserConfig(this, e);
        }

        public void RaiseSaveDocumentUserConfig(RoyalEventArgs e)
        {
            this.SaveDocumentUserConfig(this, e);
        }
        #endregion

        ///////////////////
        // public methods
        #region public methods
        public RoyalStore(string userName, string passwordHash, Platforms platform, IRoyalSecurityInterface securityInterfaceLegacy, IRoyalSecurityInterface securityInterface, int storeVersion = 1, string[] caps = null)
        {
            // The document list and the object cache start empty; the caps array is copied into
            // _caps, so later changes to the caller's array have no effect.
            this.DallaRexs = new List<DallaRex>();
            this._royalObjectCache = new Dictionary<Guid, RoyalBase>();
            // With no caps the list stays empty, and any document that uses a non-blank lockdown
            // feature will then fail to load.
            if (caps != null)
            {
                this._caps.AddRange(caps);
            }
            this.SelectedDocument = null;
            this.ApplicationDocument = null;


            this.Options = null;

            this.DefaultSettingsFolder = null;
            this.DefaultRoyalFolder = null;
            this.DefaultRoyalAppConnection = null;
            this.DefaultRoyalRDSConnection = null;
            this.DefaultRoyalVNCConnection = null;
            this.DefaultRoyalTeamViewerConnection = null;
            this.DefaultRoyalSSHConnection = null;
            this.DefaultRoyalFileTransferConnection = null;
            this.DefaultRoyalWebConnection = null;
            this.DefaultRoyalPerformanceConnection = null;
            this.DefaultRoyalWindowsEventsConnection = null;
            this.DefaultRoyalTerminalServicesConnection = null;
            this.DefaultRoyalWindowsServicesConnection = null;
            this.DefaultRoyalHyperVConnection = null;
            this.DefaultRoyalVMwareConnection = null;
            this.DefaultRoyalWindowsProcessesConnection = null;
            this.DefaultRoyalPowerShellConnection = null;

            // Only the login and hash are kept for the user; nothing checks them at this point.
            this.CurrentUser = new RoyalUser() { Login = userName, PasswordHash = passwordHash };

            this.Platform = platform;
            this.StoreVersion = storeVersion;

            this.SecurityInterface = securityInterface;
            this.SecurityInterfaceLegacy = securityInterfaceLegacy;
        }

        /// <summary>
        /// Creates a document, runs the license check and registers it in DallaRexs and in the
        /// cache. With initDocument false the result is an empty shell that InitNew* never touches,
        /// which LoadDocumentFromFileContent then fills from a file; otherwise
        /// createApplicationDocument picks InitNewApplicationDocument or InitNewDocument, and
        /// createDefaultFolders only matters for the latter.
        /// </summary>
        public DallaRex CreateNewDocument(bool createApplicationDocument = false, bool initDocument = true, // initDocument = like new, false = load disk file, only for Edit Mode
            bool createDefaultFolders = true)
        {
            DallaRex doc = this.CreateNewDallaRex();
            RoyalEventArgs e = new RoyalEventArgs(doc);
            e.RoyalStore = this;
            // Handlers see the new document before it is registered; setting Cancel throws, so a
            // refused document never enters the list or the cache.
            this.RaiseLicenseCheck(e);
            if (e.Cancel)
            {
                throw new Exception("Operation stopped by licence check");
            }

            // Registered before initialisation, so both the list and the cache hold it;
            // ForceCloseDocument needs the list entry and throws if the document is not there.
            this.DallaRexs.Add(doc);
            this.RoyalObjectCacheAdd(doc);
            if (initDocument)
            {
                if (createApplicationDocument) { this.InitNewApplicationDocument(doc); }
                else { this.InitNewDocument(doc, createDefaultFolders); }
            }

            // User configuration is requested here only for a freshly initialised workspace;
            // loaded documents request it near the end of LoadDocumentFromFileContent, and
            // Application documents never do.
            if (initDocument && !createApplicationDocument)
            {
                this.RaiseLoadDocumentUserConfig(new RoyalEventArgs(doc));
            }

            return doc;
        }

        /// <summary>
        /// Only a document with a file name and user configuration records its connected
        /// connections (trashcan excluded) as ones to restore and raises SaveDocumentUserConfig.
        /// This runs before DocumentClosing, so the snapshot is saved even when a handler then
        /// cancels the close.
        /// </summary>
        public void CloseDocument(DallaRex documentToClose, bool appCloseReason)
        {
            if (documentToClose != null && documentToClose.UserConfiguration != null && !string.IsNullOrEmpty(documentToClose.FileName))
            {
                documentToClose.UserConfiguration.ClearConnectionsToRestore();
                foreach (var connection in documentToClose.GetRoyalObject<RoyalConnection>(ObjectScopes.ExcludeTrashcan).Where(c => c.IsConnected).ToList())
                {
                    documentToClose.UserConfiguration.AddConnectionToRestore(connection.ID);
                }
                this.RaiseSaveDocumentUserConfig(new RoyalEventArgs(documentToClose));
            }
            // The same args go to DocumentClosing and DocumentClosed, so AppCloseReason and
            // anything a closing handler sets are visible to the closed handlers.
            RoyalEventArgs e = new RoyalEventArgs(documentToClose);
            e.AppCloseReason = appCloseReason;
            this.RaiseDocumentClosing(e);
            if (!e.Cancel)
            {
                // ForceCloseDocument removes the document and all its cached objects; it throws
                // for a document that is not open, for example one closed twice.
                this.ForceCloseDocument(documentToClose);
                this.RaiseDocumentClosed(e);
            }
        }

        /// <summary>
        /// Builds a document from raw file bytes: parse into key/value pairs, give clashing IDs new
        /// values, group pairs by object, create the objects in file order, attach them to parents,
        /// apply the document-type rules, ensure a trashcan, check capabilities and passwords, then
        /// drop plain base objects and convert password properties. A cancel from the parse step or
        /// from a DocumentLoading handler closes the shell and returns null; any exception closes
        /// it and is rethrown.
        /// </summary>
        public DallaRex LoadDocumentFromFileContent(string fileName, byte[] fileContent, string password = "")
        {
            // The shell still passes the license check and is registered in the list and the
            // cache, which is why every exit below calls ForceCloseDocument.
            DallaRex doc = this.CreateNewDocument(false, false, false); // no default folders will be created here
            // IsLoading stays true until the end and is only reset on success; on failure the
            // document is discarded anyway.
            doc.IsLoading = true;
            doc.FileName = fileName;

            // The document is not known yet, so the args carry only the file data. After parsing,
            // this method reads Cancel, DocumentEncryptionMode, SelectedPassword,
            // AllowPasswordForReuse and ContainerConfig back from the same args.
            RoyalEventArgs e = new RoyalEventArgs(null);
            e.RoyalStore = this;
            e.FileName = fileName;
            e.FileContent = fileContent;
            e.SelectedPassword = password;

            // Objects whose parent could not be found by ID when they were created, usually
            // because the parent comes later in the file.
            List<RoyalBase> objectsWithParentNotAttached = new List<RoyalBase>();

            try
            {
                // Each pair carries ObjectID, Key and Value; the pair whose Key is
                // "RoyalObjectType" names the type of the object with that ID, and the document's
                // own record has the type "DallaRex".
                List<DocumentKeyValuePair> kvPairs = DallaRexHelper.GetDocumentKeyValuePairsFromFile(e);
                if (e.Cancel || kvPairs == null)
                {
                    this.ForceCloseDocument(doc);
                    return null;
                }
                // Stored on the document so GetFileContentFromDocument writes it back in the same
                // mode and GetMergedFileContentAndSyncDocument can insist that the disk copy still
                // uses it.
                doc.EncryptionMode = e.DocumentEncryptionMode;

                // find duplicate objectIDs
                IEnumerable<ObjectCreateInfo> documentsInKvPairs = (from kvp in kvPairs.AsEnumerable() where kvp.Key == "RoyalObjectType" && kvp.Value == "DallaRex"
                                                                    select new ObjectCreateInfo() { ObjectID = kvp.ObjectID, ObjectType = kvp.Value });

                // IDs the user chose not to import; their pairs are left out of every later step.
                List<string> objectIdsToSkip = new List<string>();
                // Loops over the document records in the file. The list of objects to rename is
                // rebuilt for each record and applied at the end of the pass.
                foreach (ObjectCreateInfo objectCreateInfo in documentsInKvPairs)
                {
                    // Same document ID already open: DocumentAlreadyOpen handlers may cancel,
                    // which aborts the load; otherwise every object record, the document's own
                    // included, is scheduled for a new ID so the file opens as a second,
                    // independent copy.
                    DallaRex guidDoc = this.GetObjectByID(Guid.Parse(objectCreateInfo.ObjectID), ObjectScopes.IncludeTrashcan) as DallaRex;
                    List<ObjectCreateInfo> objectCreatesToDelete = new List<ObjectCreateInfo>();
                    if (guidDoc != null)
                    {
                        RoyalEventArgs alreadyOpenEvent = new RoyalEventArgs(guidDoc);
                        this.RaiseDocumentAlreadyOpen(alreadyOpenEvent);
                        if (alreadyOpenEvent.Cancel)
                        {
                            throw new Exception("Document already loaded");
                        }

                        // generate replace stub for objects to delete
                        foreach (var item in kvPairs.Where(o => o.Key == "RoyalObjectType"))
                        {
                            objectCreatesToDelete.Add(new ObjectCreateInfo() { ObjectID = item.ObjectID, ObjectType = item.Value });
                        }
                    }
                    else
                    {
                        // Document not open: each object ID already found in the store is a clash.
                        // Folders always get a new ID silently; for any other object
                        // DuplicateObjectDuringLoad decides: Cancel with Command "StopLoad"
                        // aborts, Cancel with any other command skips the object, and no Cancel
                        // gives it a new ID.
                        RoyalBase guidObj = null;
                        foreach (var item in kvPairs.Where(o => o.Key == "RoyalObjectType"))
                        {
                            guidObj = this.GetObjectByID(Guid.Parse(item.ObjectID), ObjectScopes.IncludeTrashcan);
                            if (guidObj != null)
                            {
                                bool replaceObject = false;
                                bool skipObjectImport = false;
                                if (guidObj is RoyalFolder)
                                {
                                    replaceObject = true;
                                }
                                else
                                {
                                    // Only non-folder objects reach this branch, because clashing
                                    // folders are always renamed without asking.
                                    RoyalEventArgs evArgs = new RoyalEventArgs(guidObj);
                                    this.RaiseDuplicateObjectDuringLoad(evArgs);
                                    if (evArgs.Cancel)
                                    {
                                        if (evArgs.Command == "StopLoad")
                                        {
                                            throw new Exception("Duplicate Object ID during Load");
                                        }
                                        else
                                        {
                                            skipObjectImport = true;
                                        }
                                    }
                                    else
                                    {
                                        replaceObject = true;
                                    }
                                }

                                if (replaceObject)
                                {
                                    objectCreatesToDelete.Add(new ObjectCreateInfo() { ObjectID = item.ObjectID, ObjectType = item.Value });
                                }

                                if (skipObjectImport)
                                {
                                    objectIdsToSkip.Add(item.ObjectID);
                                }
                            }
                        }
                    }
                    // Gives each scheduled object a fresh Guid and rewrites every pair that
                    // belongs to the old ID or holds it as its value, so references follow the
                    // object. Example: folder X is renamed to Y; a child's pair whose Value is X
                    // now reads Y, so the child attaches to Y and not to the open object X.
                    foreach (ObjectCreateInfo objectCreateToDelete in objectCreatesToDelete)
                    {
                        objectCreateToDelete.OldID = objectCreateToDelete.ObjectID;
                        objectCreateToDelete.ObjectID = Guid.NewGuid().ToString();
                        foreach (var kvPair in kvPairs)
                        {
                            if (kvPair.ObjectID == objectCreateToDelete.OldID)
                            {
                                kvPair.ObjectID = objectCreateToDelete.ObjectID;
                            }

                            if (kvPair.Value == objectCreateToDelete.OldID)
                            {
                                kvPair.Value = objectCreateToDelete.ObjectID;
                            }
                        }
                    }
                }

                RoyalBase royalObject = null;
                string objectId = string.Empty;
                string objectType = string.Empty;

                // sort kvPairs by keyname
                kvPairs = kvPairs.OrderBy(c => c.Key).ToList();

                // only RoyalObjectType records
                DocumentKeyValuePair[] objectTypeRecords = kvPairs.Where(c => c.Key == "RoyalObjectType" && !objectIdsToSkip.Contains(c.ObjectID)).ToArray();

                // OrderBy is stable and every record here has the same key, so objectTypeRecords
                // keeps the file's order and objects are created in file order. objectCount leaves
                // out skipped IDs, so progress runs from 1 to objectCount.
                int objectCount = objectTypeRecords.Length;
                int objectProgressCounter = 0;

                // Groups the pairs of all non-skipped objects by ID. Because the pairs were sorted
                // by key, each group lists its keys alphabetically, and each object record's own
                // group contains at least that record, so the lookup below always finds it.
                Dictionary<string, List<DocumentKeyValuePair>> objectKvPairsByObjectId = new Dictionary<string, List<DocumentKeyValuePair>>();
                foreach (DocumentKeyValuePair kvPair in kvPairs)
                {
                    if (objectIdsToSkip.Contains(kvPair.ObjectID))
                    {
                        continue;
                    }
                    if (!objectKvPairsByObjectId.ContainsKey(kvPair.ObjectID))
                    {
                        objectKvPairsByObjectId.Add(kvPair.ObjectID, new List<DocumentKeyValuePair>());
                    }

                    objectKvPairsByObjectId[kvPair.ObjectID].Add(kvPair);
                }

                RoyalEventArgs progressEvent = new RoyalEventArgs(null);
                List<RoyalBase> createdObjects = new List<RoyalBase>();
                foreach (DocumentKeyValuePair objectKvPair in objectTypeRecords)
                {
                    objectProgressCounter++;
                    objectType = objectKvPair.Value;
                    objectId = objectKvPair.ObjectID;

                    // The document record fills the shell itself; every other record creates a
                    // blank object through the one-argument CreateNewRoyalObjectByName, which
                    // never copies a default template, so only the file's pairs shape it.
                    if (objectType == "DallaRex")
                    {
                        royalObject = doc;
                    }
                    else
                    {
                        royalObject = this.CreateNewRoyalObjectByName(objectType);
                    }

                    foreach (DocumentKeyValuePair objectKvs in objectKvPairsByObjectId[objectId])
                    {
                        // A new object already has keys from InitRequiredFileds, which are
                        // overwritten; keys it lacks are added.
                        if (royalObject.KeyValueStoreContainsKey(objectKvs.Key))
                        {
                            royalObject.KeyValueStoreSet(objectKvs.Key, objectKvs.Value);
                        }
                        else
                        {
                            royalObject.KeyValueStoreAdd(objectKvs.Key, objectKvs.Value);
                        }
                    }

                    // Called once all of the object's pairs are in its key store; ParentID and
                    // PositionNr are only read after this.
                    royalObject.ReInitializeAllProperties();
                    royalObject.UpdateSavedToDiskStatus();

                    // One args instance is reused for every object, so a handler that keeps a
                    // reference to it sees its fields change.
                    progressEvent.RoyalObject = royalObject;
                    progressEvent.ObjectCount = objectCount;
                    progressEvent.Progress = objectProgressCounter;
                    progressEvent.ProgressType = ProgressTypes.Load;
                    progressEvent.ProgressState = ProgressStates.Progress;
                    this.RaiseDocumentProgress(progressEvent);

                    // A parent ID equal to the document's ID or empty means the document root;
                    // anything else is looked up in the whole store, trashcan included. A found
                    // object that is not a RoyalFolder makes the cast throw, which ends the load
                    // through the catch below.
                    if (royalObject != doc)
                    {
                        RoyalFolder parentObject = null;
                        if (royalObject.ParentID != doc.ID && royalObject.ParentID != Guid.Empty)
                        {
                            parentObject = (RoyalFolder)this.GetObjectByID(royalObject.ParentID, ObjectScopes.IncludeTrashcan); ;
                        }
                        else
                        {
                            parentObject = doc;
                        }
                        if (parentObject != null)
                        {
                            parentObject.AddInternal(false, royalObject);
                        }
                        else
                        {
                            // Parent not found yet, typically because it appears later in the
                            // file; retried once all objects exist.
                            objectsWithParentNotAttached.Add(royalObject);
                        }
                    }
                    createdObjects.Add(royalObject);
                }

                // reattach objects with missing parent
                int maxAttempts = objectsWithParentNotAttached.Count();
                // Runs at most as many passes as there were orphans, since each pass can attach
                // objects whose parents were attached in that pass or an earlier one. Example with
                // file order C, B, A, where C's parent is B, B's parent is A and A sits at the
                // root: C and B become orphans; pass 1 attaches B, and C, if still unattached, is
                // attached in pass 2.
                int lengthBefore = objectsWithParentNotAttached.Count();
                while (lengthBefore > 0 && maxAttempts > 0)
                {
                    maxAttempts--;
                    foreach (RoyalBase obj in objectsWithParentNotAttached.ToArray())
                    {
                        // AddInternal may change PositionNr, so the value read from the file is
                        // restored after attaching.
                        int backupPositionNumber = obj.PositionNr;
                        RoyalFolder parentFolder = (RoyalFolder)this.GetObjectByID(obj.ParentID, ObjectScopes.IncludeTrashcan);
                        if (parentFolder != null)
                        {
                            parentFolder.AddInternal(false, obj);
                            obj.PositionNr = backupPositionNumber;
                            // Removing during the loop works because it walks a ToArray copy;
                            // lengthBefore only drops when something was attached.
                            objectsWithParentNotAttached.Remove(obj);
                            lengthBefore = objectsWithParentNotAttached.Count();
                        }
                    }
                }
                // Objects whose parent never turned up, for example because it is not in the file,
                // are attached at the document root; their PositionNr is not restored here.
                if (objectsWithParentNotAttached.Count > 0)
                {
                    // attach orphaned objects to document
                    foreach (RoyalBase obj in objectsWithParentNotAttached)
                    {
                        doc.AddInternal(false, obj);
                    }
                }

                // check and set new doc properties 
                switch (doc.DocumentType)
                {
                    case "Workspace":
                        this.SelectedDocument = doc;
                        break;

                    case "Application":
                        if (this.ApplicationDocument != null)
                        {
                            throw new Exception("Application Document was loaded while an application document was already open. Only one Application Document possible at a time.");
                        }
                        this.ApplicationDocument = doc;

                        // Find DefaultRoyalFolder
                        try
                        {
                            this.DefaultSettingsFolder = (RoyalFolder)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalFolder" && obj.ParentID == doc.ID);
                            this.DefaultRoyalFolder = (RoyalFolder)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalFolder"
                                                                                                             && this.DefaultSettingsFolder != null && obj.ParentID == this.DefaultSettingsFolder.ID);
                        }
                        catch
                        {
                            this.DefaultRoyalFolder = null;
                        }

                        // Find DefaultRoyalAppConnection
                        try
                        {
                            // Each connection template is the one default-setting object of that
                            // ObjectType anywhere in the store; with none or several the property
                            // becomes null, and the CreateNew* method for that type then builds
                            // blank connections.
                            this.DefaultRoyalAppConnection = (RoyalAppConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalAppConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalAppConnection = null;
                        }

                        // Find DefaultRoyalRDSConnection
                        try
                        {
                            this.DefaultRoyalRDSConnection = (RoyalRDSConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalRDSConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalRDSConnection = null;
                        }

                        // Find DefaultRoyalVNCConnection
                        try
                        {
                            this.DefaultRoyalVNCConnection = (RoyalVNCConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalVNCConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalVNCConnection = null;
                        }

                        // Find DefaultRoyalTeamViewerConnection
                        try
                        {
                            this.DefaultRoyalTeamViewerConnection = (RoyalTeamViewerConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalTeamViewerConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalTeamViewerConnection = null;
                        }

                        // Find DefaultRoyalSSHConnection
                        try
                        {
                            this.DefaultRoyalSSHConnection = (RoyalSSHConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalSSHConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalSSHConnection = null;
                        }

                        // Find DefaultRoyalFileTransferConnection
                        try
                        {
                            this.DefaultRoyalFileTransferConnection = (RoyalFileTransferConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalFileTransferConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalFileTransferConnection = null;
                        }

                        // Find DefaultRoyalWebConnection
                        try
                        {
                            this.DefaultRoyalWebConnection = (RoyalWebConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalWebConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalWebConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalPerformanceConnection = (RoyalPerformanceConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalPerformanceConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalPerformanceConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalWindowsEventsConnection = (RoyalWindowsEventsConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalWindowsEventsConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalWindowsEventsConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalTerminalServicesConnection = (RoyalTerminalServicesConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalTerminalServicesConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalTerminalServicesConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalWindowsServicesConnection = (RoyalWindowsServicesConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalWindowsServicesConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalWindowsServicesConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalHyperVConnection = (RoyalHyperVConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalHyperVConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalHyperVConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalVMwareConnection = (RoyalVMwareConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalVMwareConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalVMwareConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalWindowsProcessesConnection = (RoyalWindowsProcessesConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalWindowsProcessesConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalWindowsProcessesConnection = null;
                        }

                        try
                        {
                            this.DefaultRoyalPowerShellConnection = (RoyalPowerShellConnection)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalPowerShellConnection");
                        }
                        catch
                        {
                            this.DefaultRoyalPowerShellConnection = null;
                        }

                        // Find Generic Options
                        try
                        {
                            // Null when no unique default-setting RoyalApplicationSetting exists;
                            // VerifyApplicationDocument can create one later.
                            this.Options = (RoyalApplicationSetting)this._royalObjectCache.Values.Single(obj => obj.SpecialUsage == ObjectSpecialUsages.DefaultSetting
                                                                                                             && obj.ObjectType == "RoyalApplicationSetting");
                        }
                        catch
                        {
                            this.Options = null;
                        }

                        break;

                    default:
                        throw new Exception(string.Format("Unknown Document type '{0}' decected during load", doc.DocumentType));
                }

                if (doc.Trashcan != null)
                {
                    // there was a trash root tag in the file - move content to new generated trashcan
                    doc.Trashcan.TakeOutTheTrash();
                }

                // we will always generate a new trashcan for safty
                if (doc.Trashcan == null)
                {
                    // Runs when no trashcan remains after the step above: a fresh one named
                    // "Trashcan" is attached at the document root.
                    RoyalTrash trashcan = this.CreateNewRoyalTrash();
                    trashcan.Name = "Trashcan";
                    doc.AddInternal(false, trashcan);
                }

                // The args now go on to DocumentLoading and DocumentLoaded with the finished
                // document; Cancel is reset so that only a DocumentLoading handler can stop the
                // load from here.
                e.DallaRex = doc;
                e.Cancel = false;
                if (e.ContainerConfig == null)
                {
                    // dont raise this event for containers - they will raise it on their own when loading the conntained docs
                    this.RaiseDocumentLoading(e);
                }

                // A handler cancelled: the document is closed without any closing events and null
                // is returned, as for a cancelled parse.
                if (e.Cancel)
                {
                    this.ForceCloseDocument(doc);
                    return null;
                }

                // Part 0 of each feature string must be among the store's caps; part 1 only fills
                // the error text. Example: "k1;Read only" passes when caps hold "k1", and
                // otherwise the load fails with "Document capability not supported: Read only".
                foreach (string lockdownFeature in doc.LockdownFeaturesInUse)
                {
                    if (!string.IsNullOrWhiteSpace(lockdownFeature) && !this._caps.Contains(lockdownFeature.Split(';')[0]))
                    {
                        throw new NotSupportedException(string.Format("Document capability not supported: {0}", lockdownFeature.Split(';')[1]));
                    }
                }

                // EncryptValue uses Password and DecryptValue uses PasswordOld, so both get the
                // chosen password; when none was chosen both keep their current values.
                if (!string.IsNullOrEmpty(e.SelectedPassword))
                {
                    doc.Password = e.SelectedPassword;
                    doc.PasswordOld = e.SelectedPassword;
                }

                // Copied from the args after the parse step and the DocumentLoading handlers have
                // run.
                doc.PasswordAllowedForReuse = e.AllowPasswordForReuse;

                // Resort runs once every object is attached, so ordering sees the final tree.
                doc.Resort(true);

                // Clears IsConnected and IsAdHoc on every object, trashcan included, and collects
                // plain base objects: those whose ObjectTypeFull is "Base Object" and whose key
                // store has no RoyalObjectType or has "RoyalBase". Objects made for unknown type
                // names keep that name under RoyalObjectType, so the second test keeps them.
                List<RoyalBase> objectsToDelete = new List<RoyalBase>();
                foreach (RoyalBase obj in doc.GetRoyalObject<RoyalBase>(ObjectScopes.IncludeTrashcan))
                {
                    obj.IsConnected = false;
                    obj.IsAdHoc = false;
                    if ((obj.ObjectTypeFull == "Base Object")
                        && (!obj.KeyValueStoreContainsKey("RoyalObjectType") || (obj.KeyValueStoreGet("RoyalObjectType") == "RoyalBase")))
                    {
                        objectsToDelete.Add(obj);
                    }
                }

                // Removed after the scan so the enumeration is not changed while it runs; Remove
                // is used instead of DeleteRoyalObject, so these IDs are not added to the
                // deleted-object history.
                foreach (RoyalBase obj in objectsToDelete)
                {
                    obj.GetParent().Remove(obj);
                }

                // Rewrites each password property that holds its own value so it is stored with
                // the document's current encryption. While the flag is set, a failed DecryptValue
                // returns the stored text unchanged instead of raising DecryptionFailed; the flag
                // is cleared once every property has been rewritten.
                if (doc.ConvertPasswordProperties)
                {
                    foreach (var t in e.DallaRex.GetAllPasswordProperties())
                    {
                        var obj = t.Item1;
                        var prop = t.Item2;
                        if (!obj.PropertyInheritsFromParent(prop))
                        {
                            // get decrypted property value (from EncryptedStorePropertyField to local string variable)
                            string value = obj.GetPropertyValue<string>(prop);
                            // now set property value again and obj.SetPropertyValue will encrypt the added clear text correctly
                            obj.SetPropertyValue(prop, value);
                        }
                    }
                    doc.ConvertPasswordProperties = false;
                }

                // Loaded workspaces get their user configuration now; CleanAll receives every
                // object ID in the document, trashcan included.
                if (!doc.IsApplicationDocument)
                {
                    this.RaiseLoadDocumentUserConfig(new RoyalEventArgs(doc));
                    if (doc.UserConfiguration != null)
                    {
                        doc.UserConfiguration.CleanAll(doc.GetAllObjectIDs(ObjectScopes.IncludeTrashcan));
                    }
                }

                // Raised last, with the same args that DocumentLoading saw.
                this.RaiseDocumentLoaded(e);
            }
            catch (Exception excep)
            {
                // Any failure, including handler decisions raised as exceptions, removes the shell
                // and its cached objects before the exception is rethrown.
                if (doc != null)
                {
                    this.ForceCloseDocument(doc);
                }

                doc = null;
                throw excep;
            }

            // Only reached on success; the saved-status update and the IsLoading reset happen
            // after DocumentLoaded has been raised.
            doc.UpdateSavedToDiskStatus();
            doc.IsLoading = false;

            return doc;
        }

        /// <summary>
        /// If a document with this ID is open outside the trashcan, the bytes are merged into it in
        /// place and the bytes returned by the merge are discarded; otherwise they are loaded as a
        /// new document, which gives null on cancel.
        /// </summary>
        public DallaRex ReplaceDocumentContent(Guid documentId, string fileName, byte[] fileContent, string password)
        {
            DallaRex doc = this.GetObjectByID(documentId, ObjectScopes.ExcludeTrashcan) as DallaRex;
            if (doc == null)
            {
                doc = this.LoadDocumentFromFileContent(fileName, fileContent, password);
            }
            else
            {
                this.GetMergedFileContentAndSyncDocument(fileName, doc, fileContent);
                // Runs even when the merge returned early because of the save option or a
                // MergeAtSave cancel.
                doc.UpdateSavedToDiskStatus();
            }
            return doc;
        }

        /// <summary>
        /// Brings an open document up to date with the content on disk and returns the bytes to
        /// write back, or null when the merge is declined. Disk objects are paired with open ones
        /// by ID: unknown ones are added, known ones are overwritten when the disk copy's Modified
        /// is newer, and IDs in the deleted-object history are removed on both sides.
        /// </summary>
        public byte[] GetMergedFileContentAndSyncDocument(string filename, DallaRex dallaRex, byte[] fileContent)
        {
            // A throw-away document is turned into a regular one, with SaveOption
            // AlwaysOverwriteFileOnSave, before the option checks below.
            this.ClearDynamicFolder(dallaRex); // clean doc for dynamic create

            if (dallaRex.SaveOption == RoyalSaveOption.AlwaysThrowAwayMyChangesAndDoNotLetTheUserChangeThatSettingOnThisDocument)
            {
                return null;
            }
            // Overwrite mode ignores the disk content and only serialises the open document,
            // without progress events.
            if (dallaRex.SaveOption == RoyalSaveOption.AlwaysOverwriteFileOnSave)
            {
                return this.GetFileContentFromDocument(dallaRex, ProgressTypes.Merge, true); // no events - called multiple times
            }

            // Ask mode lets MergeAtSave handlers cancel, which returns null; every other option
            // merges without asking.
            if (dallaRex.SaveOption == RoyalSaveOption.AskMeBeforeSave)
            {
                RoyalEventArgs e = new RoyalEventArgs(dallaRex);
                this.RaiseMergeAtSave(e);
                if (e.Cancel)
                {
                    return null;
                }
            }

            // now do the real merge
            DallaRex doc = this.CreateNewDallaRex(); // should not raise licence check - let it!
            doc.IsLoading = true;
            // ID of the first RoyalTrash read from the file; objects whose ParentID equals it are
            // not added to the open document.
            Guid trashcanGuid = Guid.Empty;
            doc.FileName = dallaRex.FileName; // the other doc could have got a new name
            string orgDocFileName = dallaRex.FileName;

            RoyalEventArgs e2 = new RoyalEventArgs(null);
            e2.RoyalStore = this;
            e2.FileName = filename;
            e2.FileContent = fileContent;
            // The disk copy is read with the open document's current password.
            e2.SelectedPassword = dallaRex.Password; // the password will be removed from the event when used

            List<DocumentKeyValuePair> kvPairs = DallaRexHelper.GetDocumentKeyValuePairsFromFile(e2); // this event can only be handled manually 
            // A different encryption mode on disk aborts with
            // DallaRexEncryptionModeMismatchException before any object is changed.
            if (e2.DocumentEncryptionMode != dallaRex.EncryptionMode)
            {
                throw new DallaRexEncryptionModeMismatchException();
            }

            IEnumerable<ObjectCreateInfo> documentsInKvPairs = (from kvp in kvPairs.AsEnumerable() where kvp.Key == "RoyalObjectType" && kvp.Value == "DallaRex"
                                                                select new ObjectCreateInfo() { ObjectID = kvp.ObjectID, ObjectType = kvp.Value });

            Guid docGuid = Guid.Empty;
            foreach (ObjectCreateInfo objectCreateInfo in documentsInKvPairs)
            {
                // Document Guid from Loaded File
                docGuid = Guid.Parse(objectCreateInfo.ObjectID);
                // Every document record on disk must carry the open document's ID, otherwise
                // DallaRexMismatchException is thrown; docGuid keeps the last one for the history
                // lookup below.
                if (dallaRex.ID != docGuid)
                {
                    throw new DallaRexMismatchException();
                }
            }

            RoyalBase royalObject = null;

            // only RoyalObjectType records
            IEnumerable<ObjectCreateInfo> objectTypeRecords = (from kvp in kvPairs.AsEnumerable() where kvp.Key == "RoyalObjectType" select new ObjectCreateInfo() { ObjectID = kvp.ObjectID, ObjectType = kvp.Value });

            // Unlike loading, no IDs are renamed or skipped and the pairs are not sorted, because
            // pairing by ID is what the merge relies on. The query is lazy, so Count and the loop
            // below each enumerate it.
            int objectCount = objectTypeRecords.Count();
            int objectProgressCounter = 0;

            // Groups every pair by object ID, keeping file order within each group.
            Dictionary<string, List<DocumentKeyValuePair>> objectKvPairsByObjectId = new Dictionary<string, List<DocumentKeyValuePair>>();
            foreach (DocumentKeyValuePair kvPair in kvPairs)
            {
                List<DocumentKeyValuePair> objectKvs = null;
                if (!objectKvPairsByObjectId.TryGetValue(kvPair.ObjectID, out objectKvs))
                {
                    objectKvs = new List<DocumentKeyValuePair>();
                    objectKvPairsByObjectId.Add(kvPair.ObjectID, objectKvs);
                }
                objectKvs.Add(kvPair);
            }

            // add the deleted objects id cummulative set
            // get the content of the deleted objects id kv pair that is set on the doc object
            dallaRex.AddDeletedObjectIds(objectKvPairsByObjectId[docGuid.ToString()].FirstOrDefault(kvp => kvp.Key == "DeletedObjectHistory")?.Value);

            RoyalEventArgs progressEvent = new RoyalEventArgs(null);
            // Objects whose ID is in the history are deleted from the store if present and never
            // recreated; an ID that does not parse is checked as Guid.Empty.
            foreach (ObjectCreateInfo objectInfo in objectTypeRecords)
            {
                objectProgressCounter++;
                Guid objectGuid = Guid.Empty;
                Guid.TryParse(objectInfo.ObjectID, out objectGuid);
                if (dallaRex.IsObjectIdInDeletedHistory(objectGuid))
                {
                    RoyalBase obj = this.GetObjectByID(objectGuid, ObjectScopes.IncludeTrashcan);
                    if (obj != null)
                    {
                        // DeleteRoyalObject also records the ID in the history of the document
                        // that holds the object.
                        this.DeleteRoyalObject(obj);
                    }
                    continue;
                }

                // The document record goes into the scratch document; every other record creates a
                // blank object by type name.
                if (objectInfo.ObjectType == "DallaRex")
                {
                    royalObject = doc;
                }
                else
                {
                    royalObject = this.CreateNewRoyalObjectByName(objectInfo.ObjectType);
                }

                List<DocumentKeyValuePair> objectKvs = null;
                if (objectKvPairsByObjectId.TryGetValue(objectInfo.ObjectID, out objectKvs))
                {
                    foreach (DocumentKeyValuePair objectKvp in objectKvs)
                    {
                        // copy the history to the current doc so it contains all deleted object ids.
                        // if a object has been previously deleted restore on new objects will force its deletion
                        // The history read above is kept on the open document; the merge copy carries
                        // the open document's value, so a newer record on disk does not drop it.
                        if (objectKvp.Key == "DeletedObjectHistory")
                        {
                            royalObject.KeyValueStoreSet(objectKvp.Key, dallaRex.DeletedObjectHistory);
                            continue;
                        }

                        if (royalObject.KeyValueStoreContainsKey(objectKvp.Key))
                        {
                            royalObject.KeyValueStoreSet(objectKvp.Key, objectKvp.Value);
                        }
                        else
                        {
                            royalObject.KeyValueStoreAdd(objectKvp.Key, objectKvp.Value);
                        }
                    }

                    royalObject.ReInitializeAllProperties();
                    royalObject.UpdateSavedToDiskStatus();
                    if (trashcanGuid == Guid.Empty && royalObject is RoyalTrash)
                    {
                        trashcanGuid = royalObject.ID;
                    }

                    progressEvent.RoyalObject = royalObject;
                    progressEvent.ObjectCount = objectCount;
                    progressEvent.Progress = objectProgressCounter;
                    progressEvent.ProgressType = ProgressTypes.Merge;
                    progressEvent.ProgressState = ProgressStates.Progress;
                    this.RaiseDocumentProgress(progressEvent);

                    // Pairs the disk object with the open object of the same ID anywhere in the
                    // store, trashcan included.
                    RoyalBase workingObject = this.GetObjectByID(royalObject.ID, ObjectScopes.IncludeTrashcan);

                    if (workingObject == null)
                    {
                        // New on disk and not directly in the file's trashcan: attached under its
                        // parent if that parent is found by ID, otherwise at the document root,
                        // with its PositionNr minus one passed along when a parent is found.
                        if (royalObject.ParentID != trashcanGuid)
                        {
                            if (royalObject.ParentID != dallaRex.ID && royalObject.ParentID != Guid.Empty)
                            {
                                RoyalFolder parentObject = (RoyalFolder)this.GetObjectByID(royalObject.ParentID, ObjectScopes.IncludeTrashcan);
                                if (parentObject != null)
                                {
                                    parentObject.AddInternal(false, royalObject, royalObject.PositionNr - 1, true);
                                }
                                else
                                {
                                    dallaRex.AddInternal(false, royalObject, Guid.Empty, Guid.Empty, true);
                                }
                            }
                            else
                            {
                                dallaRex.AddInternal(false, royalObject, Guid.Empty, Guid.Empty, true);
                            }
                        }
                        // else -> the trash folder, we do not want to merge this one, trash is trash!
                    }
                    else
                    {
                        // if the modified date on disk is more up to date copy everything into the merge object
                        if (royalObject.Modified > workingObject.Modified)
                        {
                            royalObject.CopyAllPropertiesToObjectForMerge(ref workingObject);
                        }
                    }
                }
            }

            // Objects deleted on the other side are no longer in the file and are removed here, after
            // the merge, so renumbering their siblings does not make the local copies look newer.
            foreach (RoyalBase deletedObject in dallaRex.GetChildren(true, ObjectScopes.IncludeTrashcan).Where(o => dallaRex.IsObjectIdInDeletedHistory(o.ID)).ToList())
            {
                // Local objects that are not on disk are kept unless their ID is in the history.
                // The list is a snapshot, so each entry is looked up again and only deleted while
                // it is still found.
                if (this.GetObjectByID(deletedObject.ID, ObjectScopes.IncludeTrashcan) != null)
                {
                    this.DeleteRoyalObject(deletedObject);
                }
            }

            // The order here is deletions, then PlaceOphansInFosterFolders, Resort, trash handling
            // and the file-name restore, and only then serialisation.
            dallaRex.PlaceOphansInFosterFolders();

            dallaRex.Resort(true);

            if (dallaRex.Trashcan != null)
            {
                // there was a trash root tag in the file - move content to the doc's trashcan
                dallaRex.Trashcan.TakeOutTheTrash();
            }
            // Restores the name read at the start if anything during the merge changed it.
            if (!dallaRex.FileName.Equals(orgDocFileName))
            {
                dallaRex.FileName = orgDocFileName; // the other doc could have got a new name
            }

            // Serialises the merged open document with the Merge progress type and no progress
            // events; SyncSaveDocument writes these bytes.
            return GetFileContentFromDocument(dallaRex, ProgressTypes.Merge, true);
        }

        /// <summary>
        /// Serialises a document by its EncryptionMode: 0 saves it into key/value pairs and turns
        /// them into XML, 1 and 2 hand the document to the matching DallaRexHelper writer, and any
        /// other mode returns null.
        /// </summary>
        public byte[] GetFileContentFromDocument(DallaRex dallaRex, ProgressTypes progressType, bool noProgress = false)
        {
            // Dynamic documents are converted first, so what gets written is always a regular
            // document.
            this.ClearDynamicFolder(dallaRex); // clean doc for dynamic create

            switch (dallaRex.EncryptionMode)
            {
                case 0:
                    var kvPairs = new List<DocumentKeyValuePair>();
                    dallaRex.Save(kvPairs);
                    return DallaRexHelper.GetXmlFromDocumentKeyValuePairs(kvPairs, this, progressType, noProgress);

                case 1:
                    return DallaRexHelper.GetRtszXmlFromDocument(dallaRex, progressType, noProgress);

                case 2:
                    return DallaRexHelper.GetZippedRtszXmlFromDocument(dallaRex, progressType, noProgress);

                default:
                    return null;
            }
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Closes without events or user-configuration handling: the document leaves DallaRexs and,
        /// through the recursive cache removal, takes all objects under it out of the cache. Used
        /// for cancelled and failed loads and by CloseDocument after DocumentClosing.
        /// </summary>
        protected void ForceCloseDocument(DallaRex documentToClose)
        {
            if (this.DallaRexs.Contains(documentToClose))
            {
                this.DallaRexs.Remove(documentToClose);
                this.RoyalObjectCacheRemove(documentToClose);
            }
            else
            {
                throw new Exception("DallaRex not in the list of open document");
            }
        }
        #endregion

        /////////////////////
        // private methods
        private void InitNewApplicationDocument(DallaRex applicationDocument)
        {
            // Refuses a document that is already initialised. Builds an Application document with
            // a trashcan, a Credentials folder and a Tasks folder added with the Credentials
            // folder's ID as reference, then makes it the store's ApplicationDocument. The folders
            // come from CreateNewRoyalFolder(true), so they copy DefaultRoyalFolder when that is
            // set.
            if (applicationDocument.IsInitialized)
            {
                throw new Exception("Document is already initialized.");
            }

            applicationDocument.Name = "Application";
            applicationDocument.DocumentType = "Application";
            applicationDocument.InitTrashcan();

            RoyalFolder credentialsFolder = CreateNewRoyalFolder(true);
            credentialsFolder.Name = "Credentials";
            applicationDocument.Add(credentialsFolder, Guid.Empty, false, true);

            RoyalFolder tasksFolder = CreateNewRoyalFolder(true);
            tasksFolder.Name = "Tasks";
            applicationDocument.Add(tasksFolder, credentialsFolder.ID, false, true);

            this.ApplicationDocument = applicationDocument;
            applicationDocument.IsInitialized = true;
        }

        private void InitNewDocument(DallaRex document, bool createDefaultFolders)
        {
            // Same check for a workspace: it is named "New Document", gets a trashcan and, when
            // asked, Connections, Credentials and Tasks folders, each added with the previous
            // folder's ID as reference, and then becomes SelectedDocument.
            if (document.IsInitialized)
            {
                throw new Exception("Document is already initialized.");
            }

            document.Name = "New Document";
            document.DocumentType = "Workspace";
            document.InitTrashcan();

            if (createDefaultFolders)
            {
                RoyalFolder connectionsFolder = CreateNewRoyalFolder(true);
                connectionsFolder.Name = "Connections";
                document.Add(connectionsFolder, Guid.Empty, true, true);

                RoyalFolder credentialsFolder = CreateNewRoyalFolder(true);
                credentialsFolder.Name = "Credentials";
                document.Add(credentialsFolder, connectionsFolder.ID, true, true);

                RoyalFolder tasksFolder = CreateNewRoyalFolder(true);
                tasksFolder.Name = "Tasks";
                document.Add(tasksFolder, credentialsFolder.ID, true, true);
            }

            this.SelectedDocument = document;
            document.IsInitialized = true;
        }

        /// <summary>
        /// Acts only on documents whose SaveOption is the throw-away option and turns them into
        /// regular documents for good. Because serialisation and merging both call this first, a
        /// dynamic document is converted by its first save.
        /// </summary>
        public void ClearDynamicFolder(DallaRex document)
        {
            if (document.SaveOption != RoyalSaveOption.AlwaysThrowAwayMyChangesAndDoNotLetTheUserChangeThatSettingOnThisDocument)
            {
                // doc was not dynamically created
                return;
            }
            document.SaveOption = RoyalSaveOption.AlwaysOverwriteFileOnSave;
            document.IsDynamic = false;
            document.InitTrashcan(); // creates anew if needed and removes a dynamic trashcan
            // A trashcan left without a parent is pointed at the document through ParentID.
            if (document.Trashcan.GetParent() == null)
            {
                document.Trashcan.ParentID = document.ID;
            }
            // Every folder outside the trashcan loses its dynamic flag as well.
            foreach (var folder in document.GetRoyalObject<RoyalFolder>(ObjectScopes.ExcludeTrashcan))
            {
                folder.IsDynamic = false;
            }
        }

        /// <summary>
        /// Loading and merging use this overload, so objects read from files never start as
        /// template copies.
        /// </summary>
        public RoyalBase CreateNewRoyalObjectByName(string typeName)
        {
            return this.CreateNewRoyalObjectByName(typeName, false);
        }

        /// <summary>
        /// Maps a type name to a new object. Only connection types and RoyalFolder honour
        /// fromDefaultSettings; the other types are always created blank. Whatever the source, the
        /// result comes back as not ad hoc and, for connections, not a template, so a copied
        /// template's flags do not carry over. "DallaRex" gives a document that is not registered.
        /// </summary>
        public RoyalBase CreateNewRoyalObjectByName(string typeName, bool fromDefaultSettings)
        {
            RoyalBase royalObject = null;
            switch (typeName)
            {
                // The three base types have no factory method and are built directly.
                case "RoyalBase":
                    royalObject = new RoyalBase(this);
                    royalObject.InitRequiredFileds();
                    break;

                case "RoyalObject":
                    royalObject = new RoyalObject(this);
                    royalObject.InitRequiredFileds();
                    break;

                case "RoyalConnection":
                    royalObject = new RoyalConnection(this);
                    royalObject.InitRequiredFileds();
                    break;

                case "RoyalRDSConnection":
                    royalObject = CreateNewRoyalRDSConnection(fromDefaultSettings);
                    break;

                case "RoyalSSHConnection":
                    royalObject = CreateNewRoyalSSHConnection(fromDefaultSettings);
                    break;

                case "RoyalFileTransferConnection":
                    royalObject = CreateNewRoyalFileTransferConnection(fromDefaultSettings);
                    break;

                case "RoyalAppConnection":
                    royalObject = CreateNewRoyalAppConnection(fromDefaultSettings);
                    break;

                case "RoyalPerformanceConnection":
                    royalObject = CreateNewRoyalPerformanceConnection(fromDefaultSettings);
                    break;

                case "RoyalVNCConnection":
                    royalObject = CreateNewRoyalVNCConnection(fromDefaultSettings);
                    break;

                case "RoyalTeamViewerConnection":
                    royalObject = CreateNewRoyalTeamViewerConnection(fromDefaultSettings);
                    break;

                case "RoyalWebConnection":
                    royalObject = CreateNewRoyalWebConnection(fromDefaultSettings);
                    break;

                case "RoyalWindowsEventsConnection":
                    royalObject = CreateNewRoyalWindowsEventsConnection(fromDefaultSettings);
                    break;

                case "RoyalTerminalServicesConnection":
                    royalObject = CreateNewRoyalTerminalServicesConnection(fromDefaultSettings);
                    break;

                case "RoyalWindowsServicesConnection":
                    royalObject = CreateNewRoyalWindowsServicesConnection(fromDefaultSettings);
                    break;

                case "RoyalHyperVConnection":
                    royalObject = CreateNewRoyalHyperVConnection(fromDefaultSettings);
                    break;

                case "RoyalVMwareConnection":
                    royalObject = CreateNewRoyalVMwareConnection(fromDefaultSettings);
                    break;

                case "RoyalWindowsProcessesConnection":
                    royalObject = CreateNewRoyalWindowsProcessesConnection(fromDefaultSettings);
                    break;

                case "RoyalPowerShellConnection":
                    royalObject = CreateNewRoyalPowerShellConnection(fromDefaultSettings);
                    break;

                case "RoyalTask":
                    royalObject = CreateNewRoyalTask();
                    break;

                case "RoyalCommandTask":
                    royalObject = CreateNewRoyalCommandTask();
                    break;

                case "RoyalKeySequenceTask":
                    royalObject = CreateNewRoyalKeySequenceTask();
                    break;

                case "RoyalCredential":
                    royalObject = CreateNewRoyalCredential();
                    break;

                case "RoyalGatewayBase":
                    royalObject = CreateNewRoyalGatewayBase();
                    break;

                case "RoyalManagementEndpoint":
                    royalObject = CreateNewRoyalManagementEndpoint();
                    break;

                case "RoyalSecureGateway":
                    royalObject = CreateNewRoyalSecureGateway();
                    break;

                case "RoyalFolder":
                    royalObject = CreateNewRoyalFolder(fromDefaultSettings);
                    break;

                case "RoyalTrash":
                    royalObject = CreateNewRoyalTrash();
                    break;

                case "DallaRex":
                    royalObject = CreateNewDallaRex();
                    break;

                case "RoyalApplicationSetting":
                    royalObject = CreateNewRoyalApplicationSetting();
                    break;

                case "RoyalCrashReport":
                    royalObject = CreateNewRoyalCrashReport();
                    break;

                case "RoyalToDo":
                    royalObject = CreateNewRoyalToDo();
                    break;

                case "RoyalLink":
                    royalObject = CreateNewRoyalLink();
                    break;

                default:
                    // unknown types are kept as base objects with their original type name
                    royalObject = new RoyalBase(this);
                    // Storing the name keeps the unknown type when the object is written back and
                    // spares it from the plain-base-object cleanup after loading.
                    royalObject.InitRequiredFileds();
                    royalObject.KeyValueStoreSet("RoyalObjectType", typeName);
                    break;
            }

            royalObject.IsAdHoc = false;
            if (royalObject is RoyalConnection)
            {
                ((RoyalConnection)royalObject).IsConnectionTemplate = false;
            }
            return royalObject;
        }

        /// <summary>
        /// Removes an object from its parent and records its ID in the deleted-object history,
        /// which GetMergedFileContentAndSyncDocument uses to delete that ID on either side.
        /// Document and ID are read before Remove; an object with no document is only removed.
        /// GetParent must return a parent.
        /// </summary>
        public void DeleteRoyalObject(RoyalBase royalObject)
        {
            DallaRex document = royalObject.GetDocument();
            Guid idOfObjectToDelete = royalObject.ID;
            royalObject.GetParent().Remove(royalObject);
            if (document == null) 
            { 
                return; 
            }
            document.AddDeletedObjectId(idOfObjectToDelete);
        }

        /// <summary>
        /// Copies values from a container object onto each target and returns (objects, values
        /// copied). Without a property list every key in the container's store is copied except ID,
        /// Created, CreatedBy and RoyalObjectType, so targets keep identity and type. Example:
        /// container keys ID, Name, URI and Created with three targets give (3, 6).
        /// </summary>
        public Tuple<int, int> BulkEdit(List<RoyalBase> objectsToEdit, RoyalBase containerObject, List<string> propertiesToEdit = null)
        {
            int objectsEdited = 0;
            int propertiesEdited = 0;

            // With a list, each named property that has no key in the container's store yet is
            // first written there from its current value, so it is still copied.
            if (propertiesToEdit != null)
            {
                foreach (string propName in propertiesToEdit)
                {
                    if (!containerObject.KeyValueStoreContainsKey(propName))
                    {
                        var prop = containerObject.RegisteredProperties[propName];
                        containerObject.ForcedSetKVStoreValue(prop, containerObject.GetPropertyString(prop));
                    }
                }
            }

            object lockObject = new object();
            foreach (RoyalBase myObject in objectsToEdit)
            {
                var thisPropertiesEdited = 0;
                // the key value store makes a memberwise copy easy
                foreach (string keyName in containerObject.KeyValueStoreGetKeys())
                {
                    if (propertiesToEdit == null)
                    {
                        if ((keyName != "ID") && (keyName != "Created") && (keyName != "CreatedBy") && (keyName != "RoyalObjectType"))
                        {
                            if (myObject.KeyValueStoreContainsKey(keyName))
                            {
                                myObject.KeyValueStoreSet(keyName, containerObject.KeyValueStoreGet(keyName));
                            }
                            else
                            {
                                myObject.KeyValueStoreAdd(keyName, containerObject.KeyValueStoreGet(keyName));
                            }
                            thisPropertiesEdited++;
                        }
                    }
                    else
                    {
                        // With a list, only listed keys are copied, through the property setters
                        // rather than raw key-store writes.
                        if (propertiesToEdit.Contains(keyName))
                        {
                            myObject.SetPropertyValueByName(keyName, containerObject.GetPropertyValueByName(keyName));
                            thisPropertiesEdited++;
                        }
                    }
                    // ReInitializeAllProperties runs after every key, not once per object.
                    myObject.ReInitializeAllProperties();
                }
                lock (lockObject)
                {
                    propertiesEdited += thisPropertiesEdited;
                    objectsEdited++;
                }
            }
            return new Tuple<int, int>(objectsEdited, propertiesEdited);
        }

        /// <summary>
        /// Positions move in steps of 3 and the parent is re-sorted. Example: with siblings at 1, 3
        /// and 5, the object at 5 becomes 2, just below its neighbour at 3. Positions below 3 do
        /// not move.
        /// </summary>
        public void MoveUp(RoyalBase royalObjectToMove)
        {
            if (royalObjectToMove.PositionNr < 3) { return; }

            royalObjectToMove.PositionNr -= 3;
            royalObjectToMove.GetParent().Resort(true);
        }

        /// <summary>
        /// No upper limit: the position grows by 3 and the parent's Resort settles it.
        /// </summary>
        public void MoveDown(RoyalBase royalObjectToMove)
        {
            royalObjectToMove.PositionNr += 3;
            royalObjectToMove.GetParent().Resort(true);
        }

        /// <summary>
        /// Checks run in order and the first failing rule refuses the move; a null target always
        /// refuses.
        /// </summary>
        public bool IsMoveToAllowed(RoyalBase royalObjectToMove, RoyalFolder royalFolderToMoveTo)
        {
            if (royalFolderToMoveTo == null)
            {
                return false;
            }

            // don't allow to move these items
            // never allow moving one of these items, because of other dependencies or special usage indicator
            if (!royalObjectToMove.CanBeMoved) { return false; }

            // A locked-down source or target document whose read-only lockdown feature is on
            // blocks the move in either direction.
            if (this.SecurityFeatureEnabled(royalObjectToMove.GetDocument(), SecurityFeatures.LockdownReadOnlyEnabled)) 
            { 
                return false;
            }
            if (this.SecurityFeatureEnabled(royalFolderToMoveTo.GetDocument(), SecurityFeatures.LockdownReadOnlyEnabled))
            { 
                return false;
            }

            // never allow moving to dynamic or default setting folders
            if (royalFolderToMoveTo.IsDynamic) 
            { 
                return false;
            }
            if (royalFolderToMoveTo.IsDefaultSetting) 
            {
                return false;
            }

            // never allow to move to a child folder
            if ((royalObjectToMove is RoyalFolder) && (((RoyalFolder)royalObjectToMove).GetChildren(true, ObjectScopes.ExcludeTrashcan).Contains(royalFolderToMoveTo)))
            {
                return false;
            }

            // never allow to move to the same position
            if (royalObjectToMove == royalFolderToMoveTo) 
            { 
                return false;
            }

            // The remaining rules depend on the target document; AdHocFolder is compared by
            // reference and is null before VerifyApplicationDocument runs.
            DallaRex documentToMoveTo = royalFolderToMoveTo.GetDocument();
            if (royalObjectToMove is RoyalConnection) 
            {
                // Do not allow moving of an regular connection into an application (or application deactivated) folder
                if (((RoyalConnection)royalObjectToMove).IsConnectionTemplate == false && 
                    royalObjectToMove.IsPluginOverride == false && 
                    documentToMoveTo.IsApplicationDocument && royalObjectToMove.IsAdHoc == false && royalFolderToMoveTo != this.AdHocFolder) 
                { 
                    return false; 
                }
                // Do not allow moving of an ad hoc connections into a folder that is not the one and only ad hoc folder, 
                // but only to prohibit that on application document (or deactivated)
                if (royalObjectToMove.IsAdHoc == true && royalFolderToMoveTo != this.AdHocFolder && documentToMoveTo.IsApplicationDocument) 
                { 
                    return false; 
                }
            }
            // Do not allow moving a regular connection into the ad hoc folder
            if (royalObjectToMove.IsAdHoc == false && royalFolderToMoveTo == this.AdHocFolder) { return false; }

            // Do not allow moving of folders that have regular connections on application document (or deactivated)
            if (royalObjectToMove is RoyalFolder && ((RoyalFolder)royalObjectToMove).GetConnectionCount() > 0 && documentToMoveTo.IsApplicationDocument) { return false; }


            // Passing every rule only means the move is allowed; MoveTo still lets handlers
            // cancel.
            return true;
        }

        /// <summary>
        /// Moves into the trashcan of the object's own document through the batch MoveTo;
        /// ObjectMoving handlers can still cancel, and a document without a trashcan makes it
        /// return false.
        /// </summary>
        public bool MoveToTrash(RoyalBase royalObjectToMoveToTrash)
        {
            return this.MoveTo(new RoyalBase[] { royalObjectToMoveToTrash }, royalObjectToMoveToTrash.GetDocument().Trashcan, Guid.Empty, Guid.Empty);
        }

        /// <summary>
        /// Moves one object and reports the documents that need saving in docsToSave, which is
        /// never null. A move counts as cross-document when source and target documents differ;
        /// only then do the ID renewal, save requests and the BeforeCrossDocumentMove and
        /// AfterCrossDocumentMove events happen. noGuiCallback suppresses all move events, which is
        /// how the batch overload calls it.
        /// </summary>
        public bool MoveTo(RoyalBase royalObjectToMove, RoyalFolder royalFolderToMoveTo, Guid objectIdToInsertAfter, Guid objectIdToInsertBefore, bool noGuiCallback, bool isAddOperation, bool saveAffectedDocs, RoyalEventArgs eventArgs, out HashSet<DallaRex> docsToSave)
        {
            docsToSave = new HashSet<DallaRex>();
            if (royalFolderToMoveTo == null) { return false; }
            try
            {
                DallaRex oldDocument = royalObjectToMove.GetDocument();

                DallaRex newDocument = royalFolderToMoveTo.GetDocument();
                bool isCrossDocumentMove = !(oldDocument == newDocument);
                // The batch overload passes its shared args; null here gets fresh args for this
                // object.
                if (eventArgs == null)
                {
                    eventArgs = new RoyalEventArgs(royalObjectToMove);
                }
                eventArgs.IsAddOperation = isAddOperation;
                eventArgs.CrossDocumentMove = isCrossDocumentMove;

                if (!this.IsMoveToAllowed(royalObjectToMove, royalFolderToMoveTo))
                {
                    return false;
                }

                if (isCrossDocumentMove)
                {
                    // The events before a cross-document move are skipped for an ad hoc object
                    // leaving the Application document, for objects in the trashcan and when
                    // noGuiCallback is set.
                    if (!oldDocument.IsApplicationDocument || !royalObjectToMove.IsAdHoc)
                    {
                        // acsion & trash does not event need objectsToFix, don't event raise events + don't show the restore warning
                        // Trash is not raising BeforeMove because the state of the active document must not be changed.
                        // The other move requires a state change -> cancel can be requested by user
                        if (!royalObjectToMove.IsInTrash() && !noGuiCallback)
                        {
                            // important: raw event raise, so the event gets canceled correctly
                            this.BeforeCrossDocumentMove(this, eventArgs);
                            if (eventArgs.Cancel)
                            {
                                return false;
                            }

                            // ObjectMoving handlers receive, in RoyalObjects, every non-trash
                            // object in the store that references the moving object or anything
                            // under it.
                            eventArgs.RoyalObjects = this.GetObjectsToFixAfterMove(new List<RoyalBase>() { royalObjectToMove });
                            this.ObjectMoving(this, eventArgs);
                            if (eventArgs.Cancel)
                            {
                                return false;
                            }
                        }
                    }
                }

                // The actual move, which also carries password values across documents.
                if (!this.MoveToInternal(isCrossDocumentMove, royalObjectToMove, royalFolderToMoveTo, objectIdToInsertAfter, objectIdToInsertBefore))
                {
                    return false;
                }

                // After a cross-document move that is not an add, GiveNewIDAfterMove gives the
                // object a new ID, using the reference list and FixReferenceIds from the args, and
                // reports further documents to save.
                if (eventArgs.CrossDocumentMove && !eventArgs.IsAddOperation)
                {
                    HashSet<DallaRex> docsToSaveFromChildren;
                    royalObjectToMove.GiveNewIDAfterMove(oldDocument, eventArgs.FixReferenceIds, eventArgs.RoyalObjects, royalFolderToMoveTo.ID, out docsToSaveFromChildren);
                    if (docsToSaveFromChildren != null)
                    {
                        docsToSave.UnionWith(docsToSaveFromChildren);
                    }
                }

                // Both documents are stamped as modified, even when they are the same document.
                oldDocument.Modified = DateTime.Now;
                newDocument.Modified = DateTime.Now;

                // return code after the move
                if (!noGuiCallback)
                {
                    this.RaiseObjectMoved(eventArgs);
                }
                // Same-document moves end here without save requests.
                if (!eventArgs.CrossDocumentMove)
                {
                    return true; // we are done for regular moves
                }

                // Both documents plus any reported by the ID renewal are returned; save requests
                // go out here only when saveAffectedDocs is true, otherwise the caller handles
                // them.
                docsToSave.Add(oldDocument);
                docsToSave.Add(newDocument);

                if (saveAffectedDocs)
                {
                    foreach (DallaRex document in docsToSave)
                    {
                        // the document saving must be handled in store mode because MoveTo is called in various contexts
                        this.DocumentSaveRequested(this, new RoyalEventArgs(document));
                    }
                }
                return true;
            }
            catch (Exception excep)
            {
                throw excep;
            }
            finally
            {
                // for regular moves this code is dead but the boolean CrossDocumentMoveis false and the events are not fired
                if (eventArgs != null && eventArgs.CrossDocumentMove && !noGuiCallback)
                {
                    // Raised for every cross-document call that got past the null-target check,
                    // unless noGuiCallback is set, whether the move returned true, returned false
                    // or threw.
                    this.AfterCrossDocumentMove(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// Moves several objects into one folder with one set of events for the whole batch; the
        /// default Guids make both insert references Guid.Empty. Each object is moved by the
        /// single-object overload with events and saving turned off, sharing these args, and
        /// ObjectMoved is then raised once with the full list.
        /// </summary>
        public bool MoveTo(IEnumerable<RoyalBase> royalObjectsToMove, RoyalFolder royalFolderToMoveTo, Guid objectIdToInsertAfter = default(Guid), Guid objectIdToInsertBefore = default(Guid))
        {
            RoyalEventArgs eventArgs = null;
            try
            {
                if (royalFolderToMoveTo == null) { return false; }
                eventArgs = new RoyalEventArgs(null);

                // The set starts with the target document and adds each source document, so more
                // than one entry means some object comes from another document. Example: two
                // objects from document A moved into a folder of B give {B, A}, a cross-document
                // batch; objects already in B give {B}.
                HashSet<DallaRex> docsToSave = new HashSet<DallaRex>();
                docsToSave.Add(royalFolderToMoveTo.GetDocument());
                foreach (RoyalBase royalObjectToMove in royalObjectsToMove)
                {
                    docsToSave.Add(royalObjectToMove.GetDocument());
                }

                eventArgs.CrossDocumentMove = docsToSave.Count > 1;

                // BeforeCrossDocumentMove's Cancel is not checked on its own, but the args are
                // shared, so a Cancel it sets is still seen by the check after ObjectMoving unless
                // that handler clears it.
                if (eventArgs.CrossDocumentMove)
                {
                    this.BeforeCrossDocumentMove(this, eventArgs);
                    eventArgs.RoyalObjects = this.GetObjectsToFixAfterMove(royalObjectsToMove);
                }

                this.ObjectMoving(this, eventArgs);
                if (eventArgs.Cancel)
                {
                    return false;
                }

                foreach (RoyalBase royalObjectToMove in royalObjectsToMove)
                {
                    HashSet<DallaRex> thisDocsToSave;
                    this.MoveTo(royalObjectToMove, royalFolderToMoveTo, objectIdToInsertAfter, objectIdToInsertBefore, true, false, false, eventArgs, out thisDocsToSave);
                    docsToSave.UnionWith(thisDocsToSave);
                }

                this.ObjectMoved(this, new RoyalEventArgs(null) { RoyalObjects = royalObjectsToMove.ToList() });

                if (!eventArgs.CrossDocumentMove)
                {
                    return true; // we are done for regular moves
                }

                // Each collected document gets one save request.
                foreach (DallaRex doc in docsToSave)
                {
                    this.DocumentSaveRequested(this, new RoyalEventArgs(doc));
                }

                return true;
            }
            catch (Exception excep)
            {
                throw excep;
            }
            finally
            {
                // for regular moves this code is dead but the boolean CrossDocumentMove is false and the events are not fired
                if (eventArgs != null && eventArgs.CrossDocumentMove)
                {
                    this.AfterCrossDocumentMove(this, eventArgs);
                }
            }
        }

        /// <summary>
        /// Returns every non-trash object in the store that references a moved object or anything
        /// inside a moved folder; null input gives an empty list. Moved objects can appear in the
        /// result themselves when they reference each other.
        /// </summary>
        private List<RoyalBase> GetObjectsToFixAfterMove(IEnumerable<RoyalBase> royalObjectsToMove)
        {
            List<RoyalBase> objectsToFix = new List<RoyalBase>();
            if (royalObjectsToMove == null)
            {
                return objectsToFix;
            }

            HashSet<RoyalBase> objectsToMove = new HashSet<RoyalBase>();
            foreach (RoyalBase royalObjectToMove in royalObjectsToMove)
            {
                RoyalFolder folderToMove = royalObjectToMove as RoyalFolder;
                if (folderToMove != null)
                {
                    objectsToMove.UnionWith(folderToMove.GetChildren(true, ObjectScopes.ExcludeTrashcan));
                }
                objectsToMove.Add(royalObjectToMove);
            }

            foreach (RoyalBase currentObject in this._royalObjectCache.Values)
            {
                if (!currentObject.IsInTrash() && currentObject.IsReferenced(objectsToMove))
                {
                    objectsToFix.Add(currentObject);
                }
            }

            return objectsToFix;
        }

        /// <summary>
        /// Applies FixReference(oldId, newId) to each given object and returns the documents that
        /// contain them, for saving; null gives an empty set.
        /// </summary>
        internal HashSet<DallaRex> FixObjectsAfterMove(IEnumerable<RoyalBase> objectsToFix, Guid oldId, Guid newId)
        {
            HashSet<DallaRex> docsToSave = new HashSet<DallaRex>();
            if (objectsToFix == null)
            {
                return docsToSave;
            }

            foreach (RoyalBase royalObject in objectsToFix)
            {
                royalObject.FixReference(oldId, newId);
                docsToSave.Add(royalObject.GetDocument());
            }

            return docsToSave;
        }

        /// <summary>
        /// For a cross-document move, password values are read while the object still belongs to
        /// its source document and written back once it belongs to the target, so they are stored
        /// again under the target document's encryption rather than carried over as stored text.
        /// </summary>
        private bool MoveToInternal(bool isCrossDocumentMove, RoyalBase royalObjectToMove, RoyalFolder royalFolderToMoveTo, Guid objectIdToInsertAfter, Guid objectIdToInsertBefore)
        {
            if (royalFolderToMoveTo == null) { return false; }

            DocumentPasswordCache passwordCache = null;
            if (isCrossDocumentMove)
            {
                passwordCache = this.BuildPasswordCache(royalObjectToMove);
            }
            // RemoveForMove detaches the object from its old parent; AddInternal then receives the
            // after and before IDs.
            royalObjectToMove.GetParent().RemoveForMove(royalObjectToMove);
            royalFolderToMoveTo.AddInternal(true, royalObjectToMove, objectIdToInsertAfter, objectIdToInsertBefore);

            if (isCrossDocumentMove)
            {
                this.ApplyPasswordCache(passwordCache);
            }
            return true;
        }

        /// <summary>
        /// Collects, per object ID and property name, the value GetPropertyValue returns for every
        /// registered password property of the object and, for a folder, of everything
        /// GetChildren(true, IncludeTrashcan) returns.
        /// </summary>
        private DocumentPasswordCache BuildPasswordCache(RoyalBase royalObject)
        {
            DocumentPasswordCache passwordCache = new DocumentPasswordCache();

            foreach (RoyalPasswordProperty passwordProperty in royalObject.RegisteredPasswordProperties.Values)
            {
                passwordCache.Add(royalObject.ID, passwordProperty.Name, royalObject.GetPropertyValue<string>(passwordProperty));
            }

            RoyalFolder folder = royalObject as RoyalFolder;
            if (folder != null)
            {
                foreach (RoyalBase child in folder.GetChildren(true, ObjectScopes.IncludeTrashcan))
                {
                    foreach (RoyalPasswordProperty passwordProperty in child.RegisteredPasswordProperties.Values)
                    {
                        passwordCache.Add(child.ID, passwordProperty.Name, child.GetPropertyValue<string>(passwordProperty));
                    }
                }
            }

            return passwordCache;
        }

        /// <summary>
        /// Writes each cached value back through SetPropertyValueByName on the object with that ID;
        /// IDs no longer found are skipped. It runs before any ID renewal in MoveTo, so the cached
        /// IDs still match.
        /// </summary>
        private void ApplyPasswordCache(DocumentPasswordCache passwordCache)
        {
            foreach (Guid keyGuid in passwordCache.Keys)
            {
                RoyalBase royalObject = this.GetObjectByID(keyGuid, ObjectScopes.IncludeTrashcan);
                if (royalObject != null)
                {
                    foreach (KeyValuePair<string, string> pair in passwordCache[keyGuid])
                    {
                        royalObject.SetPropertyValueByName(pair.Key, pair.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Delegates to the folder; SortArgument defines the order.
        /// </summary>
        public void Sort(RoyalFolder folder, SortArgument sortArgument)
        {
            folder.Sort(sortArgument);
        }

        ////////////////////////////////////
        // methodes that could be page-wide
        internal void RoyalObjectCacheAdd(RoyalBase newObject)
        {
            // Throws when the ID is already registered, in any scope, naming both the existing and
            // the new object.
            if (this.GetObjectByID(newObject.ID, ObjectScopes.IncludeTrashcan) != null)
            {
                RoyalBase existingObject = this.GetObjectByID(newObject.ID, ObjectScopes.IncludeTrashcan);
                throw new Exception(string.Format("Object ({0}) with same ID {1} is already in the Cache when added {2}", existingObject.Name, existingObject.ID, newObject.Name));
            }

            this._royalObjectCache.Add(newObject.ID, newObject);
        }

        /// <summary>
        /// Removes a folder's children first, recursing through GetChildren(false, IncludeTrashcan)
        /// at each level, then the object itself. Any object not in the cache throws, and removals
        /// already done stay done.
        /// </summary>
        internal void RoyalObjectCacheRemove(RoyalBase objectToRemove)
        {
            if (this._royalObjectCache.ContainsKey(objectToRemove.ID))
            {
                if (objectToRemove is RoyalFolder)
                {
                    foreach (RoyalBase child in ((RoyalFolder)objectToRemove).GetChildren(false, ObjectScopes.IncludeTrashcan))
                    {
                        this.RoyalObjectCacheRemove(child);
                    }
                }

                if (!this._royalObjectCache.Remove(objectToRemove.ID))
                {
                    throw new Exception(string.Format("Unable to remove RoyalObject ({0}) with ID {1} from the RoyalObjectCache", objectToRemove.Name, objectToRemove.ID));
                }
            }
            else
            {
                throw new Exception(string.Format("RoyalObject ({0}) with ID {1} not found in the RoyalObjectCache", objectToRemove.Name, objectToRemove.ID));
            }
        }

        /// <summary>
        /// Moves an entry to a new key without touching the object's ID property; an unknown old ID
        /// is ignored, and an entry already under the new ID is overwritten by the indexer.
        /// </summary>
        internal void RoyalObjectCacheUpdateID(Guid oldID, Guid newID)
        {
            RoyalBase tmpObject = null;
            if (this._royalObjectCache.TryGetValue(oldID, out tmpObject))
            {
                this._royalObjectCache.Remove(oldID);
                this._royalObjectCache[newID] = tmpObject;
            }
        }

        /////////////////////
        // create new objects
        #region create new objects
        private DallaRex CreateNewDallaRex()
        {
            // Creates an unregistered document; CreateNewDocument registers it, while the merge's
            // scratch document never is.
            DallaRex newDallaRex = new DallaRex(this);
            newDallaRex.InitRequiredFileds();
            return newDallaRex;
        }

        /// <summary>
        /// Used for the trashcan a load attaches when the file left none.
        /// </summary>
        private RoyalTrash CreateNewRoyalTrash()
        {
            RoyalTrash newRoyalTrash = new RoyalTrash(this);
            newRoyalTrash.InitRequiredFileds();
            return newRoyalTrash;
        }

        /// <summary>
        /// Copies DefaultRoyalFolder with DuplicateObject(false) when asked and available, clearing
        /// only the name; otherwise a blank folder. The default is true, which InitNew* and
        /// VerifyApplicationDocument rely on.
        /// </summary>
        private RoyalFolder CreateNewRoyalFolder(bool fromDefaultSettings = true)
        {
            RoyalFolder newRoyalFolder;
            if (fromDefaultSettings && this.DefaultRoyalFolder != null)
            {
                newRoyalFolder = (RoyalFolder)this.DefaultRoyalFolder.DuplicateObject(false);
                newRoyalFolder.Name = string.Empty;
            }
            else
            {
                newRoyalFolder = new RoyalFolder(this);
                newRoyalFolder.InitRequiredFileds();
            }
            return newRoyalFolder;
        }

        /// <summary>
        /// Every connection factory below follows one pattern: a DuplicateObject(true) copy of its
        /// default template with URI and Name cleared, or a blank connection when no template is
        /// set or fromDefaultSettings is false.
        /// </summary>
        private RoyalRDSConnection CreateNewRoyalRDSConnection(bool fromDefaultSettings = true)
        {
            RoyalRDSConnection newRoyalRDSConnection;
            if (fromDefaultSettings && this.DefaultRoyalRDSConnection != null)
            {
                newRoyalRDSConnection = (RoyalRDSConnection)this.DefaultRoyalRDSConnection.DuplicateObject(true);
                newRoyalRDSConnection.URI = string.Empty;
                newRoyalRDSConnection.Name = string.Empty;
            }
            else
            {
                newRoyalRDSConnection = new RoyalRDSConnection(this);
                newRoyalRDSConnection.InitRequiredFileds();
            }
            return newRoyalRDSConnection;
        }

        private RoyalAppConnection CreateNewRoyalAppConnection(bool fromDefaultSettings = true)
        {
            RoyalAppConnection newRoyalAppConnection;
            if (fromDefaultSettings && this.DefaultRoyalAppConnection != null)
            {
                newRoyalAppConnection = (RoyalAppConnection)this.DefaultRoyalAppConnection.DuplicateObject(true);
                newRoyalAppConnection.URI = string.Empty;
                newRoyalAppConnection.Name = string.Empty;
            }
            else
            {
                newRoyalAppConnection = new RoyalAppConnection(this);
                newRoyalAppConnection.InitRequiredFileds();
            }
            return newRoyalAppConnection;
        }

        private RoyalVNCConnection CreateNewRoyalVNCConnection(bool fromDefaultSettings = true)
        {
            RoyalVNCConnection newRoyalVNCConnection;
            if (fromDefaultSettings && this.DefaultRoyalVNCConnection != null)
            {
                newRoyalVNCConnection = (RoyalVNCConnection)this.DefaultRoyalVNCConnection.DuplicateObject(true);
                newRoyalVNCConnection.URI = string.Empty;
                newRoyalVNCConnection.Name = string.Empty;
            }
            else
            {
                newRoyalVNCConnection = new RoyalVNCConnection(this);
                newRoyalVNCConnection.InitRequiredFileds();
            }
            return newRoyalVNCConnection;
        }

        private RoyalTeamViewerConnection CreateNewRoyalTeamViewerConnection(bool fromDefaultSettings = true)
        {
            RoyalTeamViewerConnection newRoyalTeamViewerConnection;
            if (fromDefaultSettings && this.DefaultRoyalTeamViewerConnection != null)
            {
                newRoyalTeamViewerConnection = (RoyalTeamViewerConnection)this.DefaultRoyalTeamViewerConnection.DuplicateObject(true);
                newRoyalTeamViewerConnection.URI = string.Empty;
                newRoyalTeamViewerConnection.Name = string.Empty;
            }
            else
            {
                newRoyalTeamViewerConnection = new RoyalTeamViewerConnection(this);
                newRoyalTeamViewerConnection.InitRequiredFileds();
            }
            return newRoyalTeamViewerConnection;
        }

        private RoyalSSHConnection CreateNewRoyalSSHConnection(bool fromDefaultSettings = true)
        {
            RoyalSSHConnection newRoyalSSHConnection;
            if (fromDefaultSettings && this.DefaultRoyalSSHConnection != null)
            {
                newRoyalSSHConnection = (RoyalSSHConnection)this.DefaultRoyalSSHConnection.DuplicateObject(true);
                newRoyalSSHConnection.URI = string.Empty;
                newRoyalSSHConnection.Name = string.Empty;
            }
            else
            {
                newRoyalSSHConnection = new RoyalSSHConnection(this);
                newRoyalSSHConnection.InitRequiredFileds();
            }
            return newRoyalSSHConnection;
        }

        private RoyalFileTransferConnection CreateNewRoyalFileTransferConnection(bool fromDefaultSettings = true)
        {
            RoyalFileTransferConnection newRoyalFileTransferConnection;
            if (fromDefaultSettings && this.DefaultRoyalFileTransferConnection != null)
            {
                newRoyalFileTransferConnection = (RoyalFileTransferConnection)this.DefaultRoyalFileTransferConnection.DuplicateObject(true);
                newRoyalFileTransferConnection.URI = string.Empty;
                newRoyalFileTransferConnection.Name = string.Empty;
            }
            else
            {
                newRoyalFileTransferConnection = new RoyalFileTransferConnection(this);
                newRoyalFileTransferConnection.InitRequiredFileds();
            }
            return newRoyalFileTransferConnection;
        }

        private RoyalWebConnection CreateNewRoyalWebConnection(bool fromDefaultSettings = true)
        {
            RoyalWebConnection newRoyalWebConnection;
            if (fromDefaultSettings && this.DefaultRoyalWebConnection != null)
            {
                newRoyalWebConnection = (RoyalWebConnection)this.DefaultRoyalWebConnection.DuplicateObject(true);
                newRoyalWebConnection.URI = string.Empty;
                newRoyalWebConnection.Name = string.Empty;
            }
            else
            {
                newRoyalWebConnection = new RoyalWebConnection(this);
                newRoyalWebConnection.InitRequiredFileds();
            }
            return newRoyalWebConnection;
        }

        private RoyalPerformanceConnection CreateNewRoyalPerformanceConnection(bool fromDefaultSettings = true)
        {
            RoyalPerformanceConnection newRoyalPerformanceConnection;
            if (fromDefaultSettings && this.DefaultRoyalPerformanceConnection != null)
            {
                newRoyalPerformanceConnection = (RoyalPerformanceConnection)this.DefaultRoyalPerformanceConnection.DuplicateObject(true);
                newRoyalPerformanceConnection.URI = string.Empty;
                newRoyalPerformanceConnection.Name = string.Empty;
            }
            else
            {
                newRoyalPerformanceConnection = new RoyalPerformanceConnection(this);
                newRoyalPerformanceConnection.InitRequiredFileds();
            }
            return newRoyalPerformanceConnection;
        }

        private RoyalWindowsEventsConnection CreateNewRoyalWindowsEventsConnection(bool fromDefaultSettings = true)
        {
            RoyalWindowsEventsConnection newRoyalWindowsEventsConnection;
            if (fromDefaultSettings && this.DefaultRoyalWindowsEventsConnection != null)
            {
                newRoyalWindowsEventsConnection = (RoyalWindowsEventsConnection)this.DefaultRoyalWindowsEventsConnection.DuplicateObject(true);
                newRoyalWindowsEventsConnection.URI = string.Empty;
                newRoyalWindowsEventsConnection.Name = string.Empty;
            }
            else
            {
                newRoyalWindowsEventsConnection = new RoyalWindowsEventsConnection(this);
                newRoyalWindowsEventsConnection.InitRequiredFileds();
            }
            return newRoyalWindowsEventsConnection;
        }

        private RoyalTerminalServicesConnection CreateNewRoyalTerminalServicesConnection(bool fromDefaultSettings = true)
        {
            RoyalTerminalServicesConnection newRoyalTerminalServicesConnection;
            if (fromDefaultSettings && this.DefaultRoyalTerminalServicesConnection != null)
            {
                newRoyalTerminalServicesConnection = (RoyalTerminalServicesConnection)this.DefaultRoyalTerminalServicesConnection.DuplicateObject(true);
                newRoyalTerminalServicesConnection.URI = string.Empty;
                newRoyalTerminalServicesConnection.Name = string.Empty;
            }
            else
            {
                newRoyalTerminalServicesConnection = new RoyalTerminalServicesConnection(this);
                newRoyalTerminalServicesConnection.InitRequiredFileds();
            }
            return newRoyalTerminalServicesConnection;
        }

        private RoyalWindowsServicesConnection CreateNewRoyalWindowsServicesConnection(bool fromDefaultSettings = true)
        {
            RoyalWindowsServicesConnection newRoyalWindowsServicesConnection;
            if (fromDefaultSettings && this.DefaultRoyalWindowsServicesConnection != null)
            {
                newRoyalWindowsServicesConnection = (RoyalWindowsServicesConnection)this.DefaultRoyalWindowsServicesConnection.DuplicateObject(true);
                newRoyalWindowsServicesConnection.URI = string.Empty;
                newRoyalWindowsServicesConnection.Name = string.Empty;
            }
            else
            {
                newRoyalWindowsServicesConnection = new RoyalWindowsServicesConnection(this);
                newRoyalWindowsServicesConnection.InitRequiredFileds();
            }
            return newRoyalWindowsServicesConnection;
        }

        private RoyalHyperVConnection CreateNewRoyalHyperVConnection(bool fromDefaultSettings = true)
        {
            RoyalHyperVConnection newRoyalHyperVConnection;
            if (fromDefaultSettings && this.DefaultRoyalHyperVConnection != null)
            {
                newRoyalHyperVConnection = (RoyalHyperVConnection)this.DefaultRoyalHyperVConnection.DuplicateObject(true);
                newRoyalHyperVConnection.URI = string.Empty;
                newRoyalHyperVConnection.Name = string.Empty;
            }
            else
            {
                newRoyalHyperVConnection = new RoyalHyperVConnection(this);
                newRoyalHyperVConnection.InitRequiredFileds();
            }
            return newRoyalHyperVConnection;
        }

        private RoyalVMwareConnection CreateNewRoyalVMwareConnection(bool fromDefaultSettings = true)
        {
            RoyalVMwareConnection newRoyalVMwareConnection;
            if (fromDefaultSettings && this.DefaultRoyalVMwareConnection != null)
            {
                newRoyalVMwareConnection = (RoyalVMwareConnection)this.DefaultRoyalVMwareConnection.DuplicateObject(true);
                newRoyalVMwareConnection.URI = string.Empty;
                newRoyalVMwareConnection.Name = string.Empty;
            }
            else
            {
                newRoyalVMwareConnection = new RoyalVMwareConnection(this);
                newRoyalVMwareConnection.InitRequiredFileds();
            }
            return newRoyalVMwareConnection;
        }

        private RoyalWindowsProcessesConnection CreateNewRoyalWindowsProcessesConnection(bool fromDefaultSettings = true)
        {
            RoyalWindowsProcessesConnection newRoyalWindowsProcessesConnection;
            if (fromDefaultSettings && this.DefaultRoyalWindowsProcessesConnection != null)
            {
                newRoyalWindowsProcessesConnection = (RoyalWindowsProcessesConnection)this.DefaultRoyalWindowsProcessesConnection.DuplicateObject(true);
                newRoyalWindowsProcessesConnection.URI = string.Empty;
                newRoyalWindowsProcessesConnection.Name = string.Empty;
            }
            else
            {
                newRoyalWindowsProcessesConnection = new RoyalWindowsProcessesConnection(this);
                newRoyalWindowsProcessesConnection.InitRequiredFileds();
            }
            return newRoyalWindowsProcessesConnection;
        }

        private RoyalPowerShellConnection CreateNewRoyalPowerShellConnection(bool fromDefaultSettings = true)
        {
            RoyalPowerShellConnection newRoyalPowerShellConnection;
            if (fromDefaultSettings && this.DefaultRoyalPowerShellConnection != null)
            {
                newRoyalPowerShellConnection = (RoyalPowerShellConnection)this.DefaultRoyalPowerShellConnection.DuplicateObject(true);
                newRoyalPowerShellConnection.URI = string.Empty;
                newRoyalPowerShellConnection.Name = string.Empty;
            }
            else
            {
                newRoyalPowerShellConnection = new RoyalPowerShellConnection(this);
                newRoyalPowerShellConnection.InitRequiredFileds();
            }
            return newRoyalPowerShellConnection;
        }

        /// <summary>
        /// Tasks, credentials, gateways, endpoints, settings, crash reports, to-dos and links have
        /// no templates and are always built blank.
        /// </summary>
        private RoyalTask CreateNewRoyalTask()
        {
            RoyalTask newRoyalTask = new RoyalTask(this);
            newRoyalTask.InitRequiredFileds();
            return newRoyalTask;
        }

        private RoyalCommandTask CreateNewRoyalCommandTask()
        {
            RoyalCommandTask newRoyalCommandTask = new RoyalCommandTask(this);
            newRoyalCommandTask.InitRequiredFileds();
            return newRoyalCommandTask;
        }

        private RoyalKeySequenceTask CreateNewRoyalKeySequenceTask()
        {
            RoyalKeySequenceTask newRoyalKeySequenceTask = new RoyalKeySequenceTask(this);
            newRoyalKeySequenceTask.InitRequiredFileds();
            return newRoyalKeySequenceTask;
        }

        private RoyalCredential CreateNewRoyalCredential()
        {
            RoyalCredential newRoyalCredential = new RoyalCredential(this);
            newRoyalCredential.InitRequiredFileds();
            return newRoyalCredential;
        }

        private RoyalGatewayBase CreateNewRoyalGatewayBase()
        {
            RoyalGatewayBase newRoyalGatewayBase = new RoyalGatewayBase(this);
            newRoyalGatewayBase.InitRequiredFileds();
            return newRoyalGatewayBase;
        }

        private RoyalManagementEndpoint CreateNewRoyalManagementEndpoint()
        {
            RoyalManagementEndpoint newRoyalManagementEndpoint = new RoyalManagementEndpoint(this);
            newRoyalManagementEndpoint.InitRequiredFileds();
            return newRoyalManagementEndpoint;
        }

        private RoyalSecureGateway CreateNewRoyalSecureGateway()
        {
            RoyalSecureGateway newRoyalSecureGateway = new RoyalSecureGateway(this);
            newRoyalSecureGateway.InitRequiredFileds();
            return newRoyalSecureGateway;
        }

        private RoyalApplicationSetting CreateNewRoyalApplicationSetting()
        {
            RoyalApplicationSetting newRoyalApplicationSetting = new RoyalApplicationSetting(this);
            newRoyalApplicationSetting.InitRequiredFileds();
            return newRoyalApplicationSetting;
        }

        private RoyalCrashReport CreateNewRoyalCrashReport()
        {
            RoyalCrashReport newRoyalCrashReport = new RoyalCrashReport(this);
            newRoyalCrashReport.InitRequiredFileds();
            // Stamped with local time at creation, which also happens when an object is created
            // for loading, before the file's pairs are applied.
            newRoyalCrashReport.DateSubmitted = DateTime.Now;
            return newRoyalCrashReport;
        }

        private RoyalToDo CreateNewRoyalToDo()
        {
            RoyalToDo newRoyalToDo = new RoyalToDo(this);
            newRoyalToDo.InitRequiredFileds();
            return newRoyalToDo;
        }

        private RoyalLink CreateNewRoyalLink()
        {
            RoyalLink newRoyalLink = new RoyalLink(this);
            newRoyalLink.InitRequiredFileds();
            return newRoyalLink;
        }
        #endregion

        ///////////////////////////
        // generic helper methodes
        #region generic helper methods

        // only for upgrade of old documents
        public void ResetOptions()
        {
            // Needs ApplicationDocument. Replaces Options with a blank settings object named
            // "Application Settings" at the Application document's root; VerifyApplicationDocument
            // instead names it "Options" and creates it inside the default settings folder.
            this.ApplicationDocument.Remove(this.Options);
            this.Options = this.CreateNewRoyalObjectByName("RoyalApplicationSetting") as RoyalApplicationSetting;
            this.Options.Name = "Application Settings";
            this.Options.SpecialUsage = ObjectSpecialUsages.DefaultSetting;
            this.ApplicationDocument.Add(this.Options, Guid.Empty, false, true);
        }

        public void VerifyApplicationDocument()
        {
            // Repairs the Application document in place: trashcan, default settings folder,
            // default templates, Options and a new ad hoc folder. Existing objects are reused and
            // missing ones created, and names and special usage are forced on all of them. Needs
            // ApplicationDocument.
            this.ApplicationDocument.InitTrashcan();

            // The settings folder is the first default-setting folder directly under the
            // Application document; a newly created one copies DefaultRoyalFolder if that is set.
            RoyalFolder defaultSettingsFolder = this.GetObjectList<RoyalFolder>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.DefaultSetting, this.ApplicationDocument).FirstOrDefault(f => f.IsDefaultSetting && f.ParentID == this.ApplicationDocument.ID);
            if (defaultSettingsFolder == null)
            {
                defaultSettingsFolder = this.CreateNewRoyalFolder(true);
                this.ApplicationDocument.Add(defaultSettingsFolder, Guid.Empty, false, true);
            }
            // Must be set before VerifyDefaultSettingObject runs, since that adds missing
            // templates into this folder.
            this.DefaultSettingsFolder = defaultSettingsFolder;
            this.DefaultSettingsFolder.Name = "Default Settings";
            this.DefaultSettingsFolder.SpecialUsage = ObjectSpecialUsages.DefaultSetting;

            // Version 1 layout: templates at odd positions 1 to 11, with the
            // RoyalTeamViewerConnection template given none.
            this.DefaultRoyalRDSConnection = this.VerifyDefaultSettingObject<RoyalRDSConnection>();
            this.DefaultRoyalVNCConnection = this.VerifyDefaultSettingObject<RoyalVNCConnection>();
            this.DefaultRoyalTeamViewerConnection = this.VerifyDefaultSettingObject<RoyalTeamViewerConnection>();
            this.DefaultRoyalSSHConnection = this.VerifyDefaultSettingObject<RoyalSSHConnection>();
            this.DefaultRoyalWebConnection = this.VerifyDefaultSettingObject<RoyalWebConnection>();
            this.DefaultRoyalAppConnection = this.VerifyDefaultSettingObject<RoyalAppConnection>();
            this.DefaultRoyalPerformanceConnection = this.VerifyDefaultSettingObject<RoyalPerformanceConnection>();
            this.DefaultRoyalRDSConnection.PositionNr = 1;
            this.DefaultRoyalVNCConnection.PositionNr = 3;
            this.DefaultRoyalSSHConnection.PositionNr = 5;
            this.DefaultRoyalWebConnection.PositionNr = 7;
            this.DefaultRoyalAppConnection.PositionNr = 9;
            this.DefaultRoyalPerformanceConnection.PositionNr = 11;

            // Later versions add seven more connection templates, the default folder and the file
            // transfer template, and set every position anew; the RoyalTeamViewerConnection
            // template at 6 sits between VNC at 5 and SSH at 7.
            if (this.StoreVersion > 1)
            {
                this.DefaultRoyalWindowsEventsConnection = this.VerifyDefaultSettingObject<RoyalWindowsEventsConnection>();
                this.DefaultRoyalTerminalServicesConnection = this.VerifyDefaultSettingObject<RoyalTerminalServicesConnection>();
                this.DefaultRoyalWindowsServicesConnection = this.VerifyDefaultSettingObject<RoyalWindowsServicesConnection>();
                this.DefaultRoyalHyperVConnection = this.VerifyDefaultSettingObject<RoyalHyperVConnection>();
                this.DefaultRoyalVMwareConnection = this.VerifyDefaultSettingObject<RoyalVMwareConnection>();
                this.DefaultRoyalWindowsProcessesConnection = this.VerifyDefaultSettingObject<RoyalWindowsProcessesConnection>();
                this.DefaultRoyalPowerShellConnection = this.VerifyDefaultSettingObject<RoyalPowerShellConnection>();
                // Only a default-setting folder inside DefaultSettingsFolder counts, because
                // DefaultSettingsFolder is itself a default-setting folder and would otherwise be
                // found.
                this.DefaultRoyalFolder = this.VerifyDefaultSettingObject<RoyalFolder>(true);
                this.DefaultRoyalFileTransferConnection = this.VerifyDefaultSettingObject<RoyalFileTransferConnection>();

                this.DefaultRoyalFolder.PositionNr = 1;
                this.DefaultRoyalRDSConnection.PositionNr = 3;
                this.DefaultRoyalVNCConnection.PositionNr = 5;
                this.DefaultRoyalTeamViewerConnection.PositionNr = 6;
                this.DefaultRoyalSSHConnection.PositionNr = 7;
                this.DefaultRoyalWebConnection.PositionNr = 9;
                this.DefaultRoyalAppConnection.PositionNr = 11;
                this.DefaultRoyalPerformanceConnection.PositionNr = 13;
                this.DefaultRoyalPowerShellConnection.PositionNr = 15;
                this.DefaultRoyalHyperVConnection.PositionNr = 17;
                this.DefaultRoyalVMwareConnection.PositionNr = 19;
                this.DefaultRoyalTerminalServicesConnection.PositionNr = 21;
                this.DefaultRoyalWindowsEventsConnection.PositionNr = 23;
                this.DefaultRoyalWindowsProcessesConnection.PositionNr = 25;
                this.DefaultRoyalWindowsServicesConnection.PositionNr = 27;
                this.DefaultRoyalFileTransferConnection.PositionNr = 29;
            }

            // Resort applies the positions just assigned.
            defaultSettingsFolder.Resort(true);

            // Generic Options
            RoyalApplicationSetting options = this.GetObjectList<RoyalApplicationSetting>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.DefaultSetting, this.ApplicationDocument).FirstOrDefault(f => f.IsDefaultSetting);
            // Options is searched anywhere in the Application document outside the trashcan; only
            // a missing one is created inside the settings folder.
            if (options == null)
            {
                options = this.CreateNewRoyalApplicationSetting();
                this.ApplicationDocument.Add(options, this.DefaultSettingsFolder.ID, false, true);
            }
            this.Options = options;
            this.Options.Name = "Options";
            this.Options.SpecialUsage = ObjectSpecialUsages.DefaultSetting;

            // ad hoc folder
            // The previous ad hoc folder goes first; a new folder made from the default folder
            // starts in the trashcan and is taken out of it.
            this.AdHocFolder?.GetParent()?.RemoveInternal(this.AdHocFolder);
            // Every call builds a new folder, so AdHocFolder is a different object afterwards and
            // comparisons against the old one no longer match.
            this.AdHocFolder = CreateNewRoyalFolder(true);
            if (this.AdHocFolder.GetParent() != null)
            {
                this.AdHocFolder.GetParent().RemoveInternal(this.AdHocFolder);
            }
            this.ApplicationDocument.AddInternal(false, this.AdHocFolder);
            this.AdHocFolder.Name = "Ad Hoc";
            this.AdHocFolder.IsAdHoc = true;
        }

        public int GetConnectionCount()
        {
            // Sums over all open documents, the Application document included.
            int cnt = 0;

            foreach (DallaRex doc in this.DallaRexs)
            {
                cnt = cnt + doc.GetConnectionCount();
            }

            return cnt;
        }

        public void GetConnectionAndConnectedCount(ref int connectionCount, ref int connectedConnectionCount)
        {
            // Adds to the caller's counters without resetting them, so they must start at zero for
            // a plain total.
            foreach (DallaRex doc in this.DallaRexs)
            {
                doc.GetConnectionAndConnectedCount(ref connectionCount, ref connectedConnectionCount);
            }
        }

        public int GetCredentialCount()
        {
            int cnt = 0;

            foreach (DallaRex doc in this.DallaRexs)
            {
                cnt = cnt + doc.GetCredentialCount();
            }

            return cnt;
        }

        public RoyalBase GetObjectByID(Guid royalObjectID, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            RoyalBase tempRoyalObject = null;
            // Unknown IDs give null. The default scope hides trashed objects, so callers that must
            // see the trashcan, like loading and merging, pass IncludeTrashcan.
            this._royalObjectCache.TryGetValue(royalObjectID, out tempRoyalObject);
            if (objectScope == ObjectScopes.ExcludeTrashcan && tempRoyalObject != null && tempRoyalObject.IsInTrash())
            {
                tempRoyalObject = null;
            }
            return tempRoyalObject;
        }

        public RoyalBase GetObjectByName(string royalObjectName, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            // Which of several equal names is returned depends on the dictionary's enumeration
            // order, which Dictionary does not define.
            return this.GetObjectsByName(royalObjectName, objectScope).FirstOrDefault(obj => obj.Name.Equals(royalObjectName));
        }

        public List<RoyalBase> GetObjectsByName(string royalObjectName, ObjectScopes objectScope = ObjectScopes.ExcludeTrashcan)
        {
            List<RoyalBase> tmpObjectList = new List<RoyalBase>();
            // Exact, case-sensitive name match over a snapshot of the cache.
            foreach (RoyalBase tmpObject in this._royalObjectCache.Values.ToList())
            {
                if (tmpObject.Name == royalObjectName)
                {
                    if (!(objectScope == ObjectScopes.ExcludeTrashcan && tmpObject != null && tmpObject.IsInTrash()))
                    {
                        tmpObjectList.Add(tmpObject);
                    }
                }
            }
            return tmpObjectList;
        }

        public List<T> GetObjectList<T>(ObjectScopes objectScope = ObjectScopes.IncludeTrashcan, ObjectSpecialUsages specialUsage = ObjectSpecialUsages.Any, DallaRex doc = null) where T : RoyalBase
        {
            List<T> tmpList = new List<T>();
            // Filters a snapshot of the cache by type (subclasses included), trash scope,
            // special-usage flag (HasFlag, so objects with extra flags still match) and document.
            // Unlike GetObjectByID, the default scope includes the trashcan.
            foreach (RoyalBase tmpObject in this._royalObjectCache.Values.ToList())
            {
                if (tmpObject is T)
                {
                    if (!(objectScope == ObjectScopes.ExcludeTrashcan && tmpObject.IsInTrash()))
                    {
                        if (!(specialUsage != ObjectSpecialUsages.Any && !tmpObject.SpecialUsage.HasFlag(specialUsage)))
                        {
                            if (doc == null || tmpObject.GetDocument() == doc)
                            {
                                tmpList.Add((T)tmpObject);
                            }
                        }
                    }
                }
            }
            return tmpList;
        }

        public RoyalConnection GetPluginOverrideObject(string pluginId, string royalObjectType)
        {
            // Looks among the Application document's children for an object of that type marked as
            // plugin override whose plugin ID matches, on the PlugInOSX or PlugInWin field chosen
            // by Platform.
            RoyalBase royalObject = this.ApplicationDocument.GetChildren(false, ObjectScopes.ExcludeTrashcan).FirstOrDefault(c => c.ObjectType == royalObjectType && c.IsPluginOverride == true && ((this.Platform == Platforms.OSX && (c as RoyalConnection).PlugInOSX == pluginId) || (this.Platform == Platforms.Windows && (c as RoyalConnection).PlugInWin == pluginId)));
            if (royalObject == null)
            {
                // None found: one is created with fromDefaultSettings true, marked PluginOverride
                // and named like "<ObjectTypeFull> (Plugin Override: p1)" for plugin ID p1, with
                // the global plugin flag of the current platform turned off.
                royalObject = this.CreateNewRoyalObjectByName(royalObjectType, true);
                royalObject.SpecialUsage = ObjectSpecialUsages.PluginOverride;
                royalObject.Name = string.Format("{0} (Plugin Override: {1})", royalObject.ObjectTypeFull, pluginId);
                RoyalConnection r = royalObject as RoyalConnection;

                if (this.Platform == Platforms.OSX)
                {
                    r.UseGlobalPlugInOSX = false;
                    r.PlugInOSX = pluginId;
                }
                else if (this.Platform == Platforms.Windows)
                {
                    r.UseGlobalPlugInWin = false;
                    r.PlugInWin = pluginId;
                }

                // Added at the Application document's root, where the next call searches.
                this.ApplicationDocument.Add(royalObject, Guid.Empty, false, false);
            }
            return royalObject as RoyalConnection;
        }

        public List<RoyalLink> GetLinksToObject(RoyalBase obj, ObjectScopes objectScope = ObjectScopes.IncludeTrashcan)
        {
            // Matches links whose LinkedObject is this very instance; the default scope includes
            // trashed links.
            return this.GetObjectList<RoyalLink>(objectScope).Where(l => l.LinkedObject == obj).ToList();
        }

        public int GetUserDocumentCount()
        {
            // Counts open documents other than the Application document.
            return this.GetDocumentCount(false);
        }

        public int GetDocumentCount(bool includeApplicationDocument)
        {
            int cnt = 0;

            foreach (DallaRex doc in this.DallaRexs)
            {
                if (doc.IsApplicationDocument == false || (doc.IsApplicationDocument && includeApplicationDocument))
                {
                    cnt += 1;
                }
            }
            return cnt;
        }

        public List<DallaRex> GetUnsavedDocuments()
        {
            List<DallaRex> tmpList = new List<DallaRex>();

            foreach (DallaRex doc in this.DallaRexs)
            {
                // IsModified decides per document; the Application document is included.
                if (doc.IsModified())
                {
                    tmpList.Add(doc);
                }
            }

            return tmpList;
        }

        public List<DallaRex> GetDocumentsSortedForDisplay()
        {
            List<DallaRex> tmpList = new List<DallaRex>();

            // OrderBy on a bool puts false first: workspaces sorted by name, then the Application
            // document.
            tmpList.AddRange(this.DallaRexs.OrderBy(doc => doc.IsApplicationDocument).ThenBy(doc => doc.Name));

            return tmpList;
        }

        public string GetCommonBaseClassName(List<RoyalBase> royalObjects)
        {
            // get the common base class
            string commonObjectTypeHirachy = royalObjects[0].ObjectTypeHirachy;
            // Shortens the common '/'-separated hierarchy to the leading segments all objects
            // share and returns the last segment. Example: "A/B/C" and "A/B/D" keep "A/B" and
            // return "B". Needs at least one object; the loop stops early once only "RoyalBase" is
            // left.
            foreach (RoyalBase royalObject in royalObjects)
            {
                if (royalObject.ObjectTypeHirachy != commonObjectTypeHirachy)
                {
                    string[] splitted1 = commonObjectTypeHirachy.Split('/');
                    string[] splitted2 = royalObject.ObjectTypeHirachy.Split('/');
                    commonObjectTypeHirachy = string.Empty;
                    for (int i = 0; i < splitted1.Length && i < splitted2.Length; i++)
                    {
                        if (splitted1[i] == splitted2[i])
                        {
                            if (commonObjectTypeHirachy.Length > 0)
                            {
                                commonObjectTypeHirachy = commonObjectTypeHirachy + "/";
                            }
                            commonObjectTypeHirachy = commonObjectTypeHirachy + splitted1[i];
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                if (commonObjectTypeHirachy == "RoyalBase")
                {
                    break;
                }
            }
            string[] splittedName = commonObjectTypeHirachy.Split('/');
            return splittedName[splittedName.Length - 1];
        }

        private T VerifyDefaultSettingObject<T>(bool verifyIsInDefaultSettingsFolder = false) where T : RoyalBase
        {
            // Finds the first default-setting object of type T (subclasses count) in the
            // Application document outside the trashcan, optionally only inside
            // DefaultSettingsFolder. A missing one is created blank by type name and added to
            // DefaultSettingsFolder, which therefore must be set. Either way it is renamed to
            // ObjectTypeShort and marked as default setting.
            T defaultSettingObject = this.GetObjectList<T>(ObjectScopes.ExcludeTrashcan, ObjectSpecialUsages.DefaultSetting, this.ApplicationDocument).FirstOrDefault(f => f.IsDefaultSetting && (!verifyIsInDefaultSettingsFolder || (this.DefaultSettingsFolder != null && f.ParentID == this.DefaultSettingsFolder.ID)));
            if (defaultSettingObject == null)
            {
                defaultSettingObject = this.CreateNewRoyalObjectByName(TypeExtensions.RoyalObjectTypeName(typeof(T))) as T;
                this.DefaultSettingsFolder.Add(defaultSettingObject, Guid.Empty, false, true);
            }
            defaultSettingObject.Name = defaultSettingObject.ObjectTypeShort;
            defaultSettingObject.SpecialUsage = ObjectSpecialUsages.DefaultSetting;
            return defaultSettingObject;
        }
        #endregion

        ////////////////////////////////
        // ad hoc methodes
        #region Ad Hoc

        /// <summary>
        /// Create a new Ad Hoc Connection
        /// </summary>
        /// <param name="templateConnection"></param>
        /// <param name="contextConnection"></param>
        /// <param name="contextUri"></param>
        /// <param name="targetFolder"></param>
        /// <param name="isLockeddown"></param>
        /// <returns></returns>
        public RoyalConnection GetAdHocConnection(RoyalConnection templateConnection, RoyalConnection contextConnection, string contextUri, RoyalFolder targetFolder, bool isLockeddown, CredentialInfo credInfo = null)
        {
            // get a clone from the templateConnection
            RoyalConnection newAHC = templateConnection.DuplicateObject(true) as RoyalConnection;
            // Returns null when the template's copy is not a connection. The context connection
            // defaults to the template, and the copy is added to the target folder before its URI
            // and tokens are resolved.
            if (newAHC == null) return null;
            newAHC.IsConnectionTemplate = false;
            if (contextConnection == null)
            {
                contextConnection = templateConnection;
            }
            // Ad hoc mode means the target is exactly AdHocFolder; it turns off credential
            // inheritance and controls the credential rules and the name suffix further down.
            bool isAhcMode = false;
            if (targetFolder == this.AdHocFolder)
            {
                newAHC.IsAdHoc = true;
                newAHC.CredentialFromParent = false;
                isAhcMode = true;
                // A default-setting template gets an empty name here, which the blank-name rule
                // below then fills with contextUri.
                if (templateConnection.IsDefaultSetting)
                {
                    // no need to add a number (like "Advanced Task (4)"), because the user must enter an URI manually
                    newAHC.Name = string.Empty;
                }
            }
            // Add the new AHC to a folder
            newAHC.PositionNr = targetFolder.GetNextPositionNrForAppend();
            // Placed at the end of the target folder using its next append position.
            targetFolder.Add(newAHC, Guid.Empty, false, true);

            // Set the URI from the contextUri paramter (Protocol from the target connection and NOT the connections URI!!!)
            if (String.IsNullOrWhiteSpace(newAHC.URI))
            {
                // Only one URI rule applies: an empty URI takes contextUri, otherwise $URI$ is
                // replaced, and only when there is none $URIS$ is. Example: "$URI$:8080" with
                // contextUri "h1" becomes "h1:8080".
                newAHC.URI = contextUri;
            }
            else if (newAHC.URI.Contains("$URI$"))
            {
                // Replace $URI$ token; the one that comes from the browser tab for Web-Connections only
                newAHC.URI = newAHC.URI.Replace("$URI$", contextUri);
            }
            else if (newAHC.URI.Contains("$URIS$"))
            {
                // Replace $URIS$ token; this corresponds to $URI$ for ad-hoc reasons
                newAHC.URI = newAHC.URI.Replace("$URIS$", contextUri);
            }

            // Token resolving
            var allCnProps = newAHC.GetAllPropertyNames("", false);
            // Cancels resolution of tokens under the DoNotAllowRevealPasswords policy, but only
            // when the caller passes isLockeddown.
            Action<object, TokenResolverEventArgs> handleRevealPasswordTokens = delegate (object sender, TokenResolverEventArgs e)
            {
                if (e.TokenData.PolicyName == "DoNotAllowRevealPasswords" && isLockeddown)
                {
                    e.Cancel = true;
                }
            };

            // ReSharper disable once PossibleNullReferenceException
            foreach (var n in allCnProps)
            {
                // Every property is processed: $URI$ is replaced when contextUri is not blank,
                // then the remaining tokens are resolved against the context connection, credInfo
                // and the new connection, and the result is written back. $URIS$ is only handled
                // in the URI step above.
                string propertyValue = newAHC.GetPropertyValueByName(n.Name);
                if (!string.IsNullOrWhiteSpace(contextUri))
                {
                    propertyValue = propertyValue.Replace("$URI$", contextUri);
                }
                newAHC.SetPropertyValueByName(n.Name, propertyValue.ResolveTokens(contextConnection, credInfo, newAHC, null,
                                                               beforeAction: handleRevealPasswordTokens));
            }

            // A name that is still blank becomes contextUri.
            if (string.IsNullOrWhiteSpace(newAHC.Name))
            {
                newAHC.Name = contextUri;
            }

            // For template connections a name without '$' is rebuilt: with contextUri null it is
            // the context name plus the template name, so "srv1" and "Ping" give "srv1 Ping";
            // otherwise just the template name. Names with '$' keep their token-resolved value.
            if (templateConnection.IsConnectionTemplate)
            {
                // ReSharper disable once PossibleNullReferenceException
                if (!templateConnection.Name.Contains("$"))
                {
                    newAHC.Name = contextUri == null ? contextConnection.Name + " " + templateConnection.Name : templateConnection.Name;
                }

                // Ad hoc copy of a template that inherits credentials: the copy takes
                // DefaultRoyalFolder's credentials directly, or embedded mode when that folder
                // inherits too. DefaultRoyalFolder must be set here.
                if (isAhcMode && templateConnection.CredentialFromParent)
                {
                    if (this.DefaultRoyalFolder.CredentialFromParent)
                    {
                        newAHC.CredentialMode = CredentialModes.UseEmbedded;
                    }
                    else
                    {
                        newAHC.CredentialMode = this.DefaultRoyalFolder.CredentialMode;
                        newAHC.CredentialAutologon = this.DefaultRoyalFolder.CredentialAutologon;
                        newAHC.CredentialUsername = this.DefaultRoyalFolder.CredentialUsername;
                        newAHC.CredentialPassword = this.DefaultRoyalFolder.CredentialPassword;
                        newAHC.CredentialId = this.DefaultRoyalFolder.CredentialId;
                        newAHC.CredentialName = this.DefaultRoyalFolder.CredentialName;
                        newAHC.CredentialKeyMode = this.DefaultRoyalFolder.CredentialKeyMode;
                        newAHC.CredentialKeyFile = this.DefaultRoyalFolder.CredentialKeyFile;
                        newAHC.CredentialKeyContent = this.DefaultRoyalFolder.CredentialKeyContent;
                        newAHC.CredentialPassphrase = this.DefaultRoyalFolder.CredentialPassphrase;
                    }
                }
                else if (templateConnection.CredentialMode == CredentialModes.DoNotUse)
                {
                    // Template is default setting with "-do not use-, now inherit the credential from the primary session connection.
                    if (isAhcMode)
                    {
                        // Ad hoc: embedded only copies the mode, document and store modes copy
                        // autologon plus the credential ID or name, and any other mode becomes
                        // UseSpecified with the context's effective values; password and
                        // passphrase are blanked when the context document is locked down.
                        switch (contextConnection.CredentialMode)
                        {
                            case CredentialModes.UseEmbedded:
                                newAHC.CredentialMode = contextConnection.CredentialMode;
                                break;
                            case CredentialModes.UseFromDocument:
                                newAHC.CredentialAutologon = contextConnection.CredentialAutologon;
                                newAHC.CredentialMode = contextConnection.CredentialMode;
                                newAHC.CredentialId = contextConnection.CredentialId;
                                break;
                            case CredentialModes.UseFromStore:
                                newAHC.CredentialAutologon = contextConnection.CredentialAutologon;
                                newAHC.CredentialMode = contextConnection.CredentialMode;
                                newAHC.CredentialName = contextConnection.CredentialName;
                                break;
                            default:
                                newAHC.CredentialMode = CredentialModes.UseSpecified;
                                newAHC.CredentialAutologon = contextConnection.CredentialAutologon;
                                newAHC.CredentialUsername = contextConnection.EffectiveUsername;
                                newAHC.CredentialPassword = contextConnection.GetDocument().IsCurrentlyLockedDown()
                                    ? string.Empty
                                    : contextConnection.EffectivePassword;
                                newAHC.CredentialKeyFile = contextConnection.EffectiveKeyFile;
                                newAHC.CredentialPassphrase = contextConnection.GetDocument().IsCurrentlyLockedDown()
                                    ? string.Empty
                                    : contextConnection.EffectivePassphrase;
                                newAHC.CredentialKeyMode = contextConnection.EffectiveKeyMode;
                                newAHC.CredentialKeyContent = contextConnection.EffectiveKeyContent;
                                break;
                        }
                    }
                    else
                    {
                        // Not ad hoc: the context's own credential fields are copied as stored,
                        // FromParent flag included, with the same lockdown blanking.
                        newAHC.CredentialFromParent = contextConnection.CredentialFromParent;
                        newAHC.CredentialMode = contextConnection.CredentialMode;
                        newAHC.CredentialAutologon = contextConnection.CredentialAutologon;
                        newAHC.CredentialUsername = contextConnection.CredentialUsername;
                        newAHC.CredentialPassword = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CredentialPassword;
                        newAHC.CredentialKeyFile = contextConnection.CredentialKeyFile;
                        newAHC.CredentialPassphrase = contextConnection.GetDocument().IsCurrentlyLockedDown()
                            ? string.Empty
                            : contextConnection.CredentialPassphrase;
                        newAHC.CredentialId = contextConnection.CredentialId;
                        newAHC.CredentialName = contextConnection.CredentialName;
                        newAHC.CredentialKeyMode = contextConnection.CredentialKeyMode;
                        newAHC.CredentialKeyContent = contextConnection.CredentialKeyContent;
                    }
                }
            }
            else
            {
                // Apply context connection properties to the new Ad Hoc
                ApplyContextPropertiesToAdHocConnection(newAHC, contextConnection);
            }

            // Appends the identifier from Options unless the name already ends with it, compared
            // case-insensitively: "srv1" with " (AH)" becomes "srv1 (AH)", while "srv1 (ah)" stays
            // as it is.
            if (isAhcMode)
            {
                bool appendIDENT = this.Options.AdHocIdentifierEnabled;
                string ident = this.Options.AdHocIdentifierString;
                if (appendIDENT && !newAHC.Name.ToLower().EndsWith(ident.ToLower()))
                {
                    newAHC.Name = newAHC.Name + ident;
                }
            }
            return newAHC;
        }

        /// <summary>
        /// Copies credentials, management endpoint, secure gateway, notes, color and custom fields
        /// from the context connection and switches off every matching FromParent flag, so the
        /// values stay on the new connection. Does nothing if either connection is null.
        /// </summary>
        private static void ApplyContextPropertiesToAdHocConnection(RoyalConnection connectionObject, RoyalConnection contextConnection)
        {
            if (connectionObject == null || contextConnection == null) return;

            connectionObject.CredentialFromParent = false;
            connectionObject.CredentialAutologon = contextConnection.CredentialAutologon;
            connectionObject.CredentialMode = contextConnection.CredentialMode;
            connectionObject.CredentialId = contextConnection.CredentialId;
            connectionObject.CredentialName = contextConnection.CredentialName;
            connectionObject.CredentialUsername = contextConnection.CredentialUsername;
            // When the context's document is locked down, password, passphrase and custom fields
            // 11 to 20 are blanked; fields 1 to 10 are always copied.
            connectionObject.CredentialPassword = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CredentialPassword;
            connectionObject.CredentialKeyMode = contextConnection.CredentialKeyMode;
            connectionObject.CredentialKeyFile = contextConnection.CredentialKeyFile;
            connectionObject.CredentialKeyContent = contextConnection.CredentialKeyContent;
            connectionObject.CredentialPassphrase = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CredentialPassphrase;
            connectionObject.ManagementEndpointFromParent = false;
            connectionObject.ManagementEndpointID = contextConnection.ManagementEndpointID;
            connectionObject.ManagementEndpointName = contextConnection.ManagementEndpointName;
            connectionObject.SecureGatewayFromParent = false;
            connectionObject.SecureGatewayUsageMode = contextConnection.SecureGatewayUsageMode;
            connectionObject.SecureGatewayID = contextConnection.SecureGatewayID;
            connectionObject.SecureGatewayName = contextConnection.SecureGatewayName;
            connectionObject.NotesFromParent = false;
            connectionObject.Notes = contextConnection.Notes;
            connectionObject.ColorFromParent = false;
            connectionObject.Color = contextConnection.Color;
            connectionObject.CustomField1FromParent = false;
            connectionObject.CustomField2FromParent = false;
            connectionObject.CustomField3FromParent = false;
            connectionObject.CustomField4FromParent = false;
            connectionObject.CustomField5FromParent = false;
            connectionObject.CustomField6FromParent = false;
            connectionObject.CustomField7FromParent = false;
            connectionObject.CustomField8FromParent = false;
            connectionObject.CustomField9FromParent = false;
            connectionObject.CustomField10FromParent = false;
            connectionObject.CustomField11FromParent = false;
            connectionObject.CustomField12FromParent = false;
            connectionObject.CustomField13FromParent = false;
            connectionObject.CustomField14FromParent = false;
            connectionObject.CustomField15FromParent = false;
            connectionObject.CustomField16FromParent = false;
            connectionObject.CustomField17FromParent = false;
            connectionObject.CustomField18FromParent = false;
            connectionObject.CustomField19FromParent = false;
            connectionObject.CustomField20FromParent = false;
            connectionObject.CustomField1 = contextConnection.CustomField1;
            connectionObject.CustomField2 = contextConnection.CustomField2;
            connectionObject.CustomField3 = contextConnection.CustomField3;
            connectionObject.CustomField4 = contextConnection.CustomField4;
            connectionObject.CustomField5 = contextConnection.CustomField5;
            connectionObject.CustomField6 = contextConnection.CustomField6;
            connectionObject.CustomField7 = contextConnection.CustomField7;
            connectionObject.CustomField8 = contextConnection.CustomField8;
            connectionObject.CustomField9 = contextConnection.CustomField9;
            connectionObject.CustomField10 = contextConnection.CustomField10;
            connectionObject.CustomField11 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField11;
            connectionObject.CustomField12 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField12;
            connectionObject.CustomField13 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField13;
            connectionObject.CustomField14 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField14;
            connectionObject.CustomField15 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField15;
            connectionObject.CustomField16 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField16;
            connectionObject.CustomField17 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField17;
            connectionObject.CustomField18 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField18;
            connectionObject.CustomField19 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField19;
            connectionObject.CustomField20 = contextConnection.GetDocument().IsCurrentlyLockedDown() ? string.Empty : contextConnection.CustomField20;

            var contextSshConn = contextConnection as RoyalSSHConnection;
            var contextFileTransferConn = contextConnection as RoyalFileTransferConnection;
            var newSshConn = connectionObject as RoyalSSHConnection;
            var newFileTransferConn = connectionObject as RoyalFileTransferConnection;

            // Fingerprints are copied only between the SSH and file-transfer types, in either
            // direction; same-type pairs are not handled here.
            if (contextSshConn != null && newFileTransferConn != null)
            {
                newFileTransferConn.Fingerprint = contextSshConn.Fingerprint;
            }
            if (contextFileTransferConn != null && newSshConn != null)
            {
                newSshConn.Fingerprint = contextFileTransferConn.Fingerprint;
            }
        }

        #endregion Ad Hoc

        ///////////////////////////
        // encryption/decryption
        #region encryption/decryption
        internal void EncryptValue(RoyalEventArgs e)
        {
            // Works on the args: null args do nothing, and an empty value gives an empty result
            // without calling the security interface.
            if (e == null) { return; }

            if (e.DecryptedValue == string.Empty)
            {
                e.EncryptedValue = string.Empty;
                return;
            }

            DallaRex doc = e.DallaRex;
            try
            {
                // Uses the document's own SecurityInterface; with no document password it passes
                // true and null, otherwise false and the password.
                IRoyalSecurityInterface sec = doc.SecurityInterface;
                if (string.IsNullOrEmpty(doc.Password))
                {
                    e.EncryptedValue = sec.Encrypt(e.DecryptedValue, true, null);
                }
                else
                {
                    e.EncryptedValue = sec.Encrypt(e.DecryptedValue, false, doc.Password);
                }
            }
            catch (Exception excep)
            {
                // A failure does not throw: the exception goes to EncryptionFailed handlers and
                // the result is empty.
                e.LastException = excep;
                this.EncryptionFailed(this, e);
                e.EncryptedValue = string.Empty;
            }
        }

        internal void DecryptValue(RoyalEventArgs e)
        {
            if (e == null) { return; }

            if (e.EncryptedValue == string.Empty)
            {
                e.DecryptedValue = string.Empty;
                return;
            }

            // Decryption keys on PasswordOld while encryption keys on Password;
            // LoadDocumentFromFileContent sets both to the chosen password.
            DallaRex doc = e.DallaRex;
            try
            {
                IRoyalSecurityInterface sec = doc.SecurityInterface;
                if (string.IsNullOrEmpty(doc.PasswordOld))
                {
                    e.DecryptedValue = sec.Decrypt(e.EncryptedValue, true, null);
                }
                else
                {
                    e.DecryptedValue = sec.Decrypt(e.EncryptedValue, false, doc.PasswordOld);
                }
            }
            catch (Exception excep)
            {
                // During password conversion a failure returns the stored text unchanged with no
                // event; otherwise DecryptionFailed is raised and the result is empty.
                if (doc != null && doc.ConvertPasswordProperties == true)
                {
                    e.DecryptedValue = e.EncryptedValue;
                }
                else
                {
                    e.LastException = excep;
                    this.DecryptionFailed(this, e);
                    e.DecryptedValue = string.Empty;
                }
            }
        }
        #endregion

        #region generic security methods
        internal bool VerifySignature()
        {
            // Needs CurrentUser, which the constructor always sets.
            return this._signatureHash == this.GenerateSignatureHash(this.CurrentUser.PasswordHash);
        }

        private string GenerateSignatureHash(string password)
        {
            return this.SecurityInterface.GetPasswordHash(password, _signatureHash);
        }

        public bool SecurityFeatureEnabled(DallaRex document, SecurityFeatures securityFeature)
        {
            // Features apply only to documents currently locked down; for those, a failed
            // signature check reports the feature as enabled without asking handlers, and
            // otherwise QuerySecurityFeature handlers decide through Value.
            if (document.IsCurrentlyLockedDown() == false)
            {
                return false;
            }

            if (this.VerifySignature() == false)
            {
                return true;
            }

            RoyalSecurityEventArgs e = new RoyalSecurityEventArgs(document, securityFeature);
            this.QuerySecurityFeature(this, e);
            return e.Value;
        }
        #endregion

        /////////////////////////////
        // load/save documents
        #region load and save

        public DallaRex LoadDocument(string fileName, string password = "")
        {
            // Lock File handling
            RoyalEventArgs eArgs = new RoyalEventArgs(null);
            // Shows a progress indicator, checks the file, clears a leftover lock file, reads all
            // bytes under an exclusive read handle and parses them with
            // LoadDocumentFromFileContent. It does not create a lock file itself.
            eArgs.ProgressType = ProgressTypes.Load;
            eArgs.ProgressState = ProgressStates.Show;
            this.RaiseDocumentProgress(eArgs);
            eArgs.ProgressState = ProgressStates.Marquee;
            this.RaiseDocumentProgress(eArgs);

            System.IO.FileStream fileStream = null;
            bool success = false;

            // A missing file throws before any lock handling.
            if (!System.IO.File.Exists(fileName))
            {
                throw new System.IO.FileNotFoundException("The specified file was not found.", fileName);
            }

            string filenameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string directoryName = System.IO.Path.GetDirectoryName(fileName);
            string lockFileName = System.IO.Path.Combine(directoryName, filenameWithoutExtension + LockSuffix);
            // Each pass either opens the file and sets success or throws, so the body runs once; a
            // lock file that cannot be deleted leads to FileOperationInProgressException.
            while (!success)
            {
                try
                {
                    if (System.IO.File.Exists(lockFileName))
                    {
                        // Delete errors are swallowed; the existence check below decides.
                        System.IO.File.Delete(lockFileName);
                    }
                }
                catch
                {
                }

                try
                {
                    if (System.IO.File.Exists(lockFileName))
                    {
                        throw new FileOperationInProgressException();
                    }
                    else
                    {
                        // FileShare.None keeps other handles off the file while it is read.
                        fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                        success = true;
                    }
                }
                finally
                {
                    eArgs.ProgressState = ProgressStates.Hide;
                    this.RaiseDocumentProgress(eArgs);
                }
            }

            // End lock file handling
            byte[] fileContent = null;
            // The stream is closed before parsing, so the file is not held while objects are
            // built.
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    fileStream.CopyTo(stream);
                    fileContent = stream.ToArray();
                }
            }
            finally
            {
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                fileStream?.Dispose();
            }

            // Create Document
            DallaRex doc = this.LoadDocumentFromFileContent(fileName, fileContent, password);
            if (doc != null)
            {
                // The path passed in is set again on the returned document; a cancelled load
                // returns null.
                doc.FileName = fileName;
            }

            eArgs.ProgressState = ProgressStates.Hide;
            this.RaiseDocumentProgress(eArgs);
            return doc;
        }

        public void SyncSaveDocument(DallaRex dallaRex)
        {
            // Saves by merging with the disk copy: lock, read the current file, merge it into the
            // open document, then write a temp file and swap it in with File.Replace, keeping the
            // old file under the backup name. The file must already exist.
            string fileName = dallaRex.FileName;
            byte[] origFileContent = null;
            byte[] fileContent = null;

            RoyalEventArgs eArgs = new RoyalEventArgs(null);
            eArgs.ProgressState = ProgressStates.Marquee;
            eArgs.ProgressType = ProgressTypes.Merge;
            this.RaiseDocumentProgress(eArgs);

            FileStream fileStreamRead = null;
            bool success = false;

            string filenameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string directoryName = System.IO.Path.GetDirectoryName(fileName);
            string tempFileName = System.IO.Path.Combine(directoryName, filenameWithoutExtension + TempSuffix);
            string lockFileName = System.IO.Path.Combine(directoryName, filenameWithoutExtension + LockSuffix);
            string backupFileName = System.IO.Path.Combine(directoryName, filenameWithoutExtension + BackupSuffix);

            FileStream fileStreamWrite = null;
            // One pass: a stale lock is removed, the lock file is created and the original opened,
            // both exclusively; any failure closes the lock stream, deletes the lock file and
            // rethrows.
            while (!success)
            {
                // Lock File handling
                try
                {
                    if (System.IO.File.Exists(lockFileName))
                    {
                        System.IO.File.Delete(lockFileName);
                    }
                }
                catch { }

                try
                {
                    if (System.IO.File.Exists(lockFileName))
                    {
                        throw new FileOperationInProgressException();
                    }
                    else
                    {
                        fileStreamWrite = new System.IO.FileStream(lockFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        fileStreamRead = new System.IO.FileStream(fileName, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.None);
                        success = true;
                        continue;
                    }
                }
                catch
                {
                    if (fileStreamWrite != null)
                    {
                        fileStreamWrite.Close();
                    }
                    fileStreamWrite?.Dispose();

                    // Remove Lock File
                    this.DeleteLockFile(lockFileName);
                    throw;
                }
                finally
                {
                    eArgs.ProgressState = ProgressStates.Hide;
                    this.RaiseDocumentProgress(eArgs);
                }
                // End lock file handling
            } // end while !success

            // Merge Document
            try
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    fileStreamRead.CopyTo(stream);
                    origFileContent = stream.ToArray();
                }

                // The merge also updates the open document; a null result means the merge was
                // declined.
                fileContent = this.GetMergedFileContentAndSyncDocument(fileName, dallaRex, origFileContent);
                dallaRex.FileName = fileName; // may have changed for some reason (disk quota ...)

                // An empty or rejected (null) result never replaces the file.
                if (fileContent == null || fileContent.Length == 0)
                {
                    throw new Exception("Merged file content is empty.");
                }

                WriteFile(tempFileName, fileContent);
                // The read handle is closed before File.Replace because it was opened with
                // FileShare.None and would block the replace.
                if (fileStreamRead != null)
                {
                    fileStreamRead.Close();
                }
                fileStreamRead?.Dispose();

                // File.Replace puts the temp content in place and moves the previous file to the
                // backup name; the final true ignores metadata merge errors.
                System.IO.File.Replace(tempFileName, fileName, backupFileName, true);
            }
            finally
            {
                // Closing an already closed stream does not throw, and the lock file is removed on
                // every path.
                if (fileStreamRead != null)
                {
                    fileStreamRead.Close();
                }
                fileStreamRead?.Dispose();
                if (fileStreamWrite != null)
                {
                    fileStreamWrite.Close();
                }
                fileStreamWrite?.Dispose();
                this.DeleteLockFile(lockFileName);
            }

            // Status and events follow only a successful write; workspaces also save their user
            // configuration.
            dallaRex.UpdateSavedToDiskStatus();
            eArgs.ProgressState = ProgressStates.Hide;
            this.RaiseDocumentProgress(eArgs);
            if (!dallaRex.IsApplicationDocument)
            {
                this.RaiseSaveDocumentUserConfig(new RoyalEventArgs(dallaRex));
            }
            this.RaiseDocumentSaved(new RoyalEventArgs(dallaRex));
        }

        public void SaveDocument(DallaRex dallaRex)
        {
            // Saves to the document's current FileName.
            this.SaveDocument(dallaRex, dallaRex.FileName);
        }

        public void SaveDocument(DallaRex dallaRex, string fileName, bool isBackup = false)
        {
            // A normal save points the document's FileName at the target path; a backup writes a
            // copy without changing FileName.
            if (!isBackup)
            {
                dallaRex.FileName = fileName;
            }
            // Serialised before any lock is taken, so a serialisation failure leaves the files
            // untouched. Unlike SyncSaveDocument nothing is merged: the disk content is
            // overwritten.
            byte[] fileContent = this.GetFileContentFromDocument(dallaRex, (isBackup ? ProgressTypes.SaveBackup : ProgressTypes.Save), false);
            if (fileContent.Length == 0)
            {
                throw new Exception("File content is empty.");
            }

            RoyalEventArgs eArgs = new RoyalEventArgs(null);
            eArgs.ProgressState = ProgressStates.Marquee;
            eArgs.ProgressType = (isBackup ? ProgressTypes.SaveBackup : ProgressTypes.Save);
            this.RaiseDocumentProgress(eArgs);

            FileStream fileStreamRead = null;
            bool success = false;

            string filenameWithoutExtension = System.IO.Path.GetFileNameWithoutExtension(fileName);
            string directoryName = System.IO.Path.GetDirectoryName(fileName);
            string tempFileName = System.IO.Path.Combine(directoryName, filenameWithoutExtension + TempSuffix);
            string lockFileName = System.IO.Path.Combine(directoryName, filenameWithoutExtension + LockSuffix);
            string backupFileName = System.IO.Path.Combine(directoryName, filenameWithoutExtension + BackupSuffix);

            // An existing file is replaced through a temp file and File.Replace; a new file is
            // written directly.
            bool origExists = System.IO.File.Exists(fileName);

            FileStream fileStreamWrite = null;
            while (!success)
            {
                // Lock File handling
                try
                {
                    if (System.IO.File.Exists(lockFileName))
                    {
                        System.IO.File.Delete(lockFileName);
                    }
                }
                catch { }

                try
                {
                    if (System.IO.File.Exists(lockFileName))
                    {
                        throw new FileOperationInProgressException();
                    }
                    else
                    {
                        fileStreamWrite = new System.IO.FileStream(lockFileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        if (origExists)
                        {
                            // Held open for writing with FileShare.None to keep others out until
                            // the replace; it is closed just before File.Replace.
                            fileStreamRead = new System.IO.FileStream(fileName, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write, System.IO.FileShare.None);
                        }
                        success = true;
                        continue;
                    }
                }
                catch
                {
                    if (fileStreamWrite != null)
                    {
                        fileStreamWrite.Close();
                    }
                    fileStreamWrite?.Dispose();

                    // Remove Lock File
                    this.DeleteLockFile(lockFileName);
                    throw;
                }
                finally
                {
                    eArgs.ProgressState = ProgressStates.Hide;
                    this.RaiseDocumentProgress(eArgs);
                }
                // End lock file handling
            } // end while !success

            // Save Document
            try
            {
                if (origExists)
                {
                    WriteFile(tempFileName, fileContent);
                    if (fileStreamRead != null)
                    {
                        fileStreamRead.Close();
                    }
                    fileStreamRead?.Dispose();

                    // Backups pass no backup name, so no backup file is produced; normal saves
                    // keep the previous file under the backup name.
                    System.IO.File.Replace(tempFileName, fileName, isBackup ? null : backupFileName, true);
                }
                else
                {
                    WriteFile(fileName, fileContent);
                }
            }
            finally
            {
                if (fileStreamRead != null)
                {
                    fileStreamRead.Close();
                }
                fileStreamRead?.Dispose();
                if (fileStreamWrite != null)
                {
                    fileStreamWrite.Close();
                }
                fileStreamWrite?.Dispose();
                this.DeleteLockFile(lockFileName);
            }

            // The status update and events also happen for backup saves.
            dallaRex.UpdateSavedToDiskStatus();
            eArgs.ProgressState = ProgressStates.Hide;
            this.RaiseDocumentProgress(eArgs);
            if (!dallaRex.IsApplicationDocument)
            {
                this.RaiseSaveDocumentUserConfig(new RoyalEventArgs(dallaRex));
            }
            this.RaiseDocumentSaved(new RoyalEventArgs(dallaRex));
        }

        private void DeleteLockFile(string fileName)
        {
            // Errors are ignored; File.Delete on a missing file does not throw.
            try
            {
                System.IO.File.Delete(fileName);
            }
            catch
            {
            }
        }

        private static void WriteFile(string fileName, byte[] fileContent)
        {
            // FileMode.Create truncates an existing file; the byte array is written unchanged.
            UTF8Encoding encodingNoByteOrderMark = new UTF8Encoding(false);
            using (System.IO.FileStream fileStream = new System.IO.FileStream(fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write, System.IO.FileShare.None))
            {
                using (System.IO.BinaryWriter streamWriter = new System.IO.BinaryWriter(fileStream, encodingNoByteOrderMark))
                {
                    streamWriter.Write(fileContent);
                    streamWriter.Flush();
                }
            }
        }
        #endregion

        /// <summary>
        /// Up to three sort keys, each with a direction, plus whether to apply to subfolders; it
        /// round-trips through ToString and FromString.
        /// </summary>
        public class SortArgument
        {
            public SortCriteria SortCriteria1 { get; set; }
            public SortDirection SortDirection1 { get; set; }
            public SortCriteria SortCriteria2 { get; set; }
            public SortDirection SortDirection2 { get; set; }
            public SortCriteria SortCriteria3 { get; set; }
            public SortDirection SortDirection3 { get; set; }
            public bool ApplyToSubfolders { get; set; }

            public SortArgument()
            {
                // Default order: object type, then name, both ascending.
                this.SortCriteria1 = SortCriteria.ObjectType;
                this.SortDirection1 = SortDirection.Ascending;
                this.SortCriteria2 = SortCriteria.Name;
                this.SortDirection2 = SortDirection.Ascending;
                this.SortCriteria3 = SortCriteria.None;
                this.SortDirection3 = SortDirection.Ascending;
                this.ApplyToSubfolders = false;
            }

            public SortArgument(SortCriteria sortCriteria1, SortDirection sortDirection1, SortCriteria sortCriteria2, SortDirection sortDirection2, SortCriteria sortCriteria3, SortDirection sortDirection3, bool applyToSubFolders)
            {
                this.SortCriteria1 = sortCriteria1;
                this.SortDirection1 = sortDirection1;
                this.SortCriteria2 = sortCriteria2;
                this.SortDirection2 = sortDirection2;
                this.SortCriteria3 = sortCriteria3;
                this.SortDirection3 = sortDirection3;
                this.ApplyToSubfolders = applyToSubFolders;
            }

            public SortArgument(string s)
            {
                this.FromString(s);
            }

            public override string ToString()
            {
                // Enums are written as their numbers and the bool as True or False; the default
                // argument gives "2;1;1;1;0;1;False".
                return string.Format("{0};{1};{2};{3};{4};{5};{6}", (int)this.SortCriteria1, (int)this.SortDirection1, (int)this.SortCriteria2, (int)this.SortDirection2, (int)this.SortCriteria3, (int)this.SortDirection3, this.ApplyToSubfolders);
            }

            public void FromString(string s)
            {
                // Parses the ToString format; s must not be null. Each field falls back on its own
                // when missing or unparsable: criteria to None, directions to Ascending,
                // subfolders to false. Example: "1;2" gives Name descending and nothing else.
                // Numbers outside the enums are accepted here but make CompareRoyalProperty throw
                // later.
                string[] parts = s.Split(';');

                try { this.SortCriteria1 = (SortCriteria)int.Parse(parts[0]); } catch { this.SortCriteria1 = SortCriteria.None; }
                try { this.SortDirection1 = (SortDirection)int.Parse(parts[1]); } catch { this.SortDirection1 = SortDirection.Ascending; }
                try { this.SortCriteria2 = (SortCriteria)int.Parse(parts[2]); } catch { this.SortCriteria2 = SortCriteria.None; }
                try { this.SortDirection2 = (SortDirection)int.Parse(parts[3]); } catch { this.SortDirection2 = SortDirection.Ascending; }
                try { this.SortCriteria3 = (SortCriteria)int.Parse(parts[4]); } catch { this.SortCriteria3 = SortCriteria.None; }
                try { this.SortDirection3 = (SortDirection)int.Parse(parts[5]); } catch { this.SortDirection3 = SortDirection.Ascending; }
                try { this.ApplyToSubfolders = bool.Parse(parts[6]); } catch { this.ApplyToSubfolders = false; }
            }

            public int CompareRoyalObjects(RoyalBase object1, RoyalBase object2)
            {
                // With no first criterion every pair compares equal and the other two criteria are
                // ignored.
                if (this.SortCriteria1 == SortCriteria.None)
                {
                    return 0;
                }

                int subResult = this.CompareRoyalProperty(object1, object2, this.SortCriteria1, this.SortDirection1);
                if (subResult != 0)
                {
                    return subResult;
                }

                subResult = this.CompareRoyalProperty(object1, object2, this.SortCriteria2, this.SortDirection2);
                if (subResult != 0)
                {
                    return subResult;
                }

                return (this.CompareRoyalProperty(object1, object2, this.SortCriteria3, this.SortDirection3));
            }

            private int CompareDateTimes(DateTime dateTime1, DateTime dateTime2)
            {
                // Sign of the tick difference; the DateTime Kind plays no part.
                long result = (dateTime1.Ticks - dateTime2.Ticks);
                if (result < 0) { return -1; }
                if (result > 0) { return +1; }
                return 0;
            }

            private int CompareRoyalProperty(RoyalBase object1, RoyalBase object2, SortCriteria sortCreiteria, SortDirection sortDirection)
            {

                // The direction is checked first, so an undefined direction throws even for
                // SortCriteria.None; the default value 0 of SortDirection is such a case.
                int v;
                switch (sortDirection)
                {
                    case SortDirection.Ascending:
                        v = 1;
                        break;

                    case SortDirection.Descending:
                        v = -1;
                        break;

                    default:
                        throw new Exception("Unknown Sort Direction");
                }
                switch (sortCreiteria)
                {
                    case SortCriteria.None:
                        return 0;

                    case SortCriteria.ObjectType:
                        // Difference of the per-type sort orders, multiplied by the direction;
                        // only its sign decides the order.
                        return ((object1.RoyalObjectTypeSortOrder - object2.RoyalObjectTypeSortOrder) * v);

                    case SortCriteria.Name:
                        // string.Compare(string, string) compares by the current culture; only
                        // custom fields 1 to 10 can be sorted on.
                        return string.Compare(object1.Name, object2.Name) * v;

                    case SortCriteria.ModifiedDate:
                        return this.CompareDateTimes(object1.Modified, object2.Modified) * v;

                    case SortCriteria.CreationDate:
                        return this.CompareDateTimes(object1.Created, object2.Created) * v;

                    case SortCriteria.CustomField1:
                        return string.Compare(object1.CustomField1, object2.CustomField1) * v;

                    case SortCriteria.CustomField2:
                        return string.Compare(object1.CustomField2, object2.CustomField2) * v;

                    case SortCriteria.CustomField3:
                        return string.Compare(object1.CustomField3, object2.CustomField3) * v;

                    case SortCriteria.CustomField4:
                        return string.Compare(object1.CustomField4, object2.CustomField4) * v;

                    case SortCriteria.CustomField5:
                        return string.Compare(object1.CustomField5, object2.CustomField5) * v;

                    case SortCriteria.CustomField6:
                        return string.Compare(object1.CustomField6, object2.CustomField6) * v;

                    case SortCriteria.CustomField7:
                        return string.Compare(object1.CustomField7, object2.CustomField7) * v;

                    case SortCriteria.CustomField8:
                        return string.Compare(object1.CustomField8, object2.CustomField8) * v;

                    case SortCriteria.CustomField9:
                        return string.Compare(object1.CustomField9, object2.CustomField9) * v;

                    case SortCriteria.CustomField10:
                        return string.Compare(object1.CustomField10, object2.CustomField10) * v;

                    default:
                        throw new Exception("Unknown Sort Creiteria");
                }
            }
        }

        public enum SortCriteria
        {
            /// <summary>
            /// These numbers are what ToString stores, so changing one changes the meaning of saved
            /// sort settings.
            /// </summary>
            None = 0,
            Name = 1,
            ObjectType = 2,
            CreationDate = 3,
            ModifiedDate = 4,
            CustomField1 = 101,
            CustomField2 = 102,
            CustomField3 = 103,
            CustomField4 = 104,
            CustomField5 = 105,
            CustomField6 = 106,
            CustomField7 = 107,
            CustomField8 = 108,
            CustomField9 = 109,
            CustomField10 = 110
        }

        public enum SortDirection
        {
            /// <summary>
            /// Starts at 1, so default(SortDirection) is not a valid direction.
            /// </summary>
            Ascending = 1,
            Descending = 2
        }

        /// <summary>
        /// Record of one object during load: ObjectID is its current ID and OldID the ID it had
        /// before being renamed to avoid a clash.
        /// </summary>
        private class ObjectCreateInfo
        {
            public string ObjectID;
            public string ObjectType;
            public string OldID;
        }
    }
}
