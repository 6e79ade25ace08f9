/*
 * Exercises the store's document lifecycle: creating workspace and application documents, saving
 * with backups, merge saves between stores sharing one file, reopening an open file, application
 * defaults, closing, password encryption, encryption-mode rules and lockdown. Most tests build the
 * same small document with NewDocument, save it under _directory, and load it into a new store, so
 * the checks see only what reached the file. Snapshot flattens a document and its descendants into
 * sorted key=value strings, which lets a whole save and load be compared in one assertion.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using TaltaBex.Stubs;
using Xunit;

namespace TaltaBex.Tests
{
    public class DocumentTests : TempDirectoryTests
    {
        /// <summary>
        /// Sibling names such as doc.backup and doc.lock are built here too, because the save tests
        /// expect those files beside doc.rtsz.
        /// </summary>
        private string FileName(string name = "doc.rtsz")
        {
            return Path.Combine(_directory, name);
        }

        /// <summary>
        /// A folder holding a credential and two connections, the second inserted before the
        /// first; the first uses the credential and has a protected custom field.
        /// </summary>
        private static DallaRex NewDocument(RoyalStore store, string password = "", int encryptionMode = 0)
        {
            DallaRex document = store.CreateNewDocument();
            document.Name = "Doc";
            document.Password = password;
            document.ReEncryptPasswords();

            RoyalFolder folder = (RoyalFolder)store.CreateNewRoyalObjectByName("RoyalFolder");
            folder.Name = "Servers";
            document.Add(folder);
            RoyalCredential credential = (RoyalCredential)store.CreateNewRoyalObjectByName("RoyalCredential");
            folder.Add(credential);
            credential.Name = "Admin";
            credential.UserName = "admin";
            credential.Password = "s3cret";
            RoyalRDSConnection first = (RoyalRDSConnection)store.CreateNewRoyalObjectByName("RoyalRDSConnection");
            first.Name = "First";
            folder.Add(first);
            first.AssignObject(credential);
            first.URI = "first.example";
            first.RDPPort = 3390;
            first.Description = "described";
            first.CustomField11 = "hidden";
            RoyalSSHConnection second = (RoyalSSHConnection)store.CreateNewRoyalObjectByName("RoyalSSHConnection");
            second.Name = "Second";
            // Passing credential.ID inserts the connection right after the credential, so the
            // folder order becomes Admin, Second, First, which the load test checks along with
            // positions 2, 4 and 6.
            folder.Add(second, credential.ID);
            // An empty array rather than null, so the load test can check that an empty byte value
            // survives the round trip.
            second.CredentialKeyContent = new byte[0];

            document.ChangeEncryptionMode(encryptionMode);
            return document;
        }

        private static List<string> Snapshot(DallaRex document)
        {
            // Puts the document itself first, then every descendant including trashed ones, and
            // turns each into its key=value pairs sorted by key; sorting removes dependence on key
            // storage order, while the list order still checks object order.
            return new RoyalBase[] { document }.Concat(document.GetChildren(true, ObjectScopes.IncludeTrashcan))
                .Select(o => string.Join("|", o.KeyValueStoreGetKeys().OrderBy(k => k).Select(k => k + "=" + o.KeyValueStoreGet(k))))
                .ToList();
        }

        private static RoyalBase Named(DallaRex document, string name)
        {
            // Single throws on zero or several matches, so the names used in NewDocument must stay
            // unique.
            return document.GetChildren(true).Single(o => o.Name == name);
        }

        [Fact]
        public void NewWorkspaceAndApplicationDocumentGetTheirFolders()
        {
            RoyalStore store = DocumentFileTests.NewStore();

            DallaRex workspace = store.CreateNewDocument();
            DallaRex application = store.CreateNewDocument(createApplicationDocument: true);

            // A workspace gets three top-level folders and an application document two, in this
            // order; the trash is not among these names, yet its ParentID is the document's ID.
            Assert.Equal(new[] { "Connections", "Credentials", "Tasks" }, workspace.GetChildren(false).Select(o => o.Name));
            Assert.IsType<RoyalTrash>(workspace.Trashcan);
            Assert.Equal(workspace.ID, workspace.Trashcan.ParentID);
            Assert.True(application.IsApplicationDocument);
            Assert.Equal(new[] { "Credentials", "Tasks" }, application.GetChildren(false).Select(o => o.Name));
            Assert.Same(application, store.ApplicationDocument);
            // The store lists documents in creation order, and the application document is also
            // reachable as store.ApplicationDocument.
            Assert.Equal(new[] { workspace, application }, store.DallaRexs);
        }

        [Fact]
        public void CancelledLicenceCheckStopsTheCreation()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            // A LicenseCheck handler that sets Cancel makes CreateNewDocument throw and leaves the
            // store without documents.
            store.LicenseCheck += (s, e) => e.Cancel = true;

            Assert.ThrowsAny<Exception>(() => store.CreateNewDocument());
            Assert.Empty(store.DallaRexs);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void SavedDocumentKeepsIdsPositionsAndValues(int encryptionMode)
        {
            DallaRex saved = NewDocument(DocumentFileTests.NewStore(), "pw", encryptionMode);
            // Saving with a file name also fixes where later saves without a name go; the backup
            // test relies on that.
            saved.Store.SaveDocument(saved, FileName());

            DallaRex loaded = DocumentFileTests.NewStore().LoadDocument(FileName(), "pw");

            // Equal snapshots mean every raw stored key and value, encrypted ones included, came
            // back unchanged in each mode.
            Assert.Equal(Snapshot(saved), Snapshot(loaded));
            RoyalFolder folder = (RoyalFolder)Named(loaded, "Servers");
            Assert.Equal(new[] { "Admin", "Second", "First" }, folder.GetChildren(false).Select(o => o.Name));
            // Positions step by two: Admin 2, Second 4, First 6, even though First was added to
            // the folder before Second.
            Assert.Equal(new[] { 2, 4, 6 }, folder.GetChildren(false).Select(o => o.PositionNr));
            RoyalRDSConnection first = (RoyalRDSConnection)Named(loaded, "First");
            Assert.Equal(3390, first.RDPPort);
            Assert.Equal("hidden", first.CustomField11);
            // EffectivePassword resolves through the assigned credential, so the reload must keep
            // First's credential link pointing at Admin.
            Assert.Equal("s3cret", first.EffectivePassword);
            Assert.Empty(((RoyalSSHConnection)Named(loaded, "Second")).CredentialKeyContent);
        }

        [Fact]
        public void SavingLeavesNoLockOrTempFileAndKeepsTheOldFileAsBackup()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = NewDocument(store);
            store.SaveDocument(document, FileName());
            byte[] first = File.ReadAllBytes(FileName());
            Assert.False(File.Exists(FileName("doc.backup")));

            document.Description = "changed";
            // A leftover lock file is planted before the second save; the directory listing
            // afterwards shows that the save removes it.
            File.WriteAllText(FileName("doc.lock"), "left behind");
            // Saving without a name rewrites doc.rtsz, and the previous file's bytes move to
            // doc.backup, which did not exist after the first save.
            store.SaveDocument(document);

            Assert.Equal(new[] { "doc.backup", "doc.rtsz" }, Directory.GetFiles(_directory).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(first, File.ReadAllBytes(FileName("doc.backup")));
            // A successful save clears the modified flag.
            Assert.False(document.IsModified());
            Assert.Equal("changed", DocumentFileTests.NewStore().LoadDocument(FileName()).Description);
        }

        [Fact]
        public void LoadingAMissingFileThrows()
        {
            RoyalStore store = DocumentFileTests.NewStore();

            // The store must throw FileNotFoundException for a missing file and register no
            // document.
            Assert.Throws<FileNotFoundException>(() => store.LoadDocument(FileName("missing.rtsz")));
            Assert.Empty(store.DallaRexs);
        }

        [Theory]
        [InlineData(0)]
        [InlineData(2)]
        public void MergeSavesOfTwoStoresKeepBothChangesAndTheDeletion(int encryptionMode)
        {
            DallaRex original = NewDocument(DocumentFileTests.NewStore(), "pw", encryptionMode);
            original.Store.SaveDocument(original, FileName());
            // Three independent stores each load their own copy of the same file and change or
            // keep it separately before saving.
            DallaRex[] documents = Enumerable.Range(0, 3).Select(i => DocumentFileTests.NewStore().LoadDocument(FileName(), "pw")).ToArray();
            Guid deletedId = Named(documents[0], "Second").ID;

            Named(documents[0], "First").Description = "from A";
            // Store A both edits First and deletes Second, while store B changes only the
            // credential's user name.
            documents[0].Store.DeleteRoyalObject(Named(documents[0], "Second"));
            ((RoyalCredential)Named(documents[1], "Admin")).UserName = "from B";
            // SyncSaveDocument merges the file on disk into the document before writing, so B's
            // save picks up A's edit and deletion, as the next asserts check.
            documents[0].Store.SyncSaveDocument(documents[0]);
            documents[1].Store.SyncSaveDocument(documents[1]);

            Assert.Null(documents[1].Store.GetObjectByID(deletedId, ObjectScopes.IncludeTrashcan));
            Assert.Equal("from A", Named(documents[1], "First").Description);
            // A third store that still holds the object merges after A saved once more.
            documents[0].Store.SyncSaveDocument(documents[0]);
            // Store C still holds Second; merging after A's extra save must not bring it back, and
            // the file must keep Second's ID in the deleted history.
            documents[2].Store.SyncSaveDocument(documents[2]);
            DallaRex merged = DocumentFileTests.NewStore().LoadDocument(FileName(), "pw");
            Assert.Equal("from A", Named(merged, "First").Description);
            Assert.Equal("from B", ((RoyalCredential)Named(merged, "Admin")).UserName);
            // The credential's password survives the merges in both tested modes, mode 2 included.
            Assert.Equal("s3cret", ((RoyalCredential)Named(merged, "Admin")).Password);
            Assert.DoesNotContain(merged.GetChildren(true, ObjectScopes.IncludeTrashcan), o => o.ID == deletedId);
            Assert.True(merged.IsObjectIdInDeletedHistory(deletedId));
            // Repeated merge saves leave only the document file and one backup, with no lock or
            // temp file.
            Assert.Equal(new[] { "doc.backup", "doc.rtsz" }, Directory.GetFiles(_directory).Select(Path.GetFileName).OrderBy(n => n));

            // B never held a later connection; its merge passes on A's deletion to a store that still holds it.
            RoyalBase later = documents[0].Store.CreateNewRoyalObjectByName("RoyalRDSConnection");
            ((RoyalFolder)Named(documents[0], "Servers")).Add(later);
            documents[0].Store.SyncSaveDocument(documents[0]);
            // This fresh store captures the state that still contains the later connection, before
            // A deletes it and saves again.
            DallaRex stale = DocumentFileTests.NewStore().LoadDocument(FileName(), "pw");
            documents[0].Store.DeleteRoyalObject(later);
            documents[0].Store.SyncSaveDocument(documents[0]);
            Named(documents[1], "First").Description = "again from B";
            documents[1].Store.SyncSaveDocument(documents[1]);
            // Stale still holds the later connection; its merge must drop it even though B's save
            // in between never had it, so the deleted history has to survive B's merge.
            stale.Store.SyncSaveDocument(stale);
            Assert.Null(stale.Store.GetObjectByID(later.ID, ObjectScopes.IncludeTrashcan));
            merged = DocumentFileTests.NewStore().LoadDocument(FileName(), "pw");
            Assert.DoesNotContain(merged.GetChildren(true, ObjectScopes.IncludeTrashcan), o => o.ID == later.ID);
            Assert.True(merged.IsObjectIdInDeletedHistory(later.ID));
        }

        [Fact]
        public void MergingAFileOfAnotherDocumentOrModeThrows()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = NewDocument(store, "pw", 1);
            store.SaveDocument(document, FileName());
            DallaRex other = NewDocument(DocumentFileTests.NewStore(), "pw", 1);
            // GetFileContentFromDocument produces file bytes without writing them; other was
            // created in a separate store, so its content belongs to a different document.
            byte[] otherContent = other.Store.GetFileContentFromDocument(other, ProgressTypes.Save);
            byte[] fullyEncrypted = store.GetFileContentFromDocument(document, ProgressTypes.Save);
            // The content was taken in mode 1 and the document is then switched to mode 0, so
            // merging that content must raise the mode mismatch.
            document.ChangeEncryptionMode(0);

            Assert.Throws<DallaRexEncryptionModeMismatchException>(() => store.GetMergedFileContentAndSyncDocument(FileName(), document, fullyEncrypted));
            document.ChangeEncryptionMode(1);
            // Back in mode 1, replacing the content with another document's bytes raises the
            // document mismatch instead.
            Assert.Throws<DallaRexMismatchException>(() => store.ReplaceDocumentContent(document.ID, FileName(), otherContent, "pw"));

            // A merge the handler rejects writes nothing and leaves no lock or temp file.
            byte[] onDisk = File.ReadAllBytes(FileName());
            // With AskMeBeforeSave set and the MergeAtSave handler cancelling, SyncSaveDocument
            // must throw exactly Exception, since Assert.Throws does not accept subtypes.
            document.SaveOption = RoyalSaveOption.AskMeBeforeSave;
            store.MergeAtSave += (s, e) => e.Cancel = true;
            Assert.Throws<Exception>(() => store.SyncSaveDocument(document));
            Assert.Equal(onDisk, File.ReadAllBytes(FileName()));
            Assert.Equal(new[] { "doc.rtsz" }, Directory.GetFiles(_directory).Select(Path.GetFileName));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void LoadingAnOpenDocumentAgain(bool cancel)
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex first = NewDocument(store);
            store.SaveDocument(first, FileName());
            List<RoyalBase> before = first.GetChildren(true, ObjectScopes.IncludeTrashcan);
            DallaRex reported = null;
            // The handler records which open document was reported and decides, through Cancel,
            // whether the second load goes ahead.
            store.DocumentAlreadyOpen += (s, e) => { reported = e.DallaRex; e.Cancel = cancel; };

            if (cancel)
            {
                // Cancelling makes the load throw and leaves only the first document in the store.
                Assert.ThrowsAny<Exception>(() => store.LoadDocument(FileName()));
                Assert.Equal(new[] { first }, store.DallaRexs);
                Assert.Same(first, reported);
                return;
            }
            // Without cancelling, loading the same file again yields a separate second document.
            DallaRex second = store.LoadDocument(FileName());

            Assert.Same(first, reported);
            Assert.Equal(new[] { first, second }, store.DallaRexs);
            Assert.Equal(before, first.GetChildren(true, ObjectScopes.IncludeTrashcan));
            List<RoyalBase> copies = second.GetChildren(true, ObjectScopes.IncludeTrashcan);
            Assert.Equal(before.Select(o => o.Name), copies.Select(o => o.Name));
            // The copy gets new IDs for every object and for the document itself, so nothing
            // collides with the first; the credential link is remapped to the copy's own Admin.
            Assert.Empty(copies.Select(o => o.ID).Intersect(first.GetAllObjectIDs(ObjectScopes.IncludeTrashcan)));
            Assert.NotEqual(first.ID, second.ID);
            Assert.All(copies, o => Assert.Same(second, o.GetDocument()));
            Assert.Equal(Named(second, "Admin").ID, ((RoyalRDSConnection)Named(second, "First")).CredentialId);
        }

        [Fact]
        public void ApplicationDocumentDefaultsComeBackAfterLoad()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            store.StoreVersion = 2;
            DallaRex application = store.CreateNewDocument(createApplicationDocument: true);
            // VerifyApplicationDocument runs twice, yet the next assert expects exactly one ad hoc
            // folder, the store's AdHocFolder.
            store.VerifyApplicationDocument();
            store.VerifyApplicationDocument();
            Assert.Equal(new[] { store.AdHocFolder }, application.GetRoyalObject<RoyalFolder>(ObjectScopes.IncludeTrashcan).Where(f => f.IsAdHoc));
            // Changes to the store's default objects and options are saved with the application
            // document.
            store.DefaultRoyalRDSConnection.RDPPort = 3391;
            store.DefaultRoyalFolder.Description = "default folder";
            store.Options.PMListenerPort = 1234;
            store.SaveDocument(application, FileName());

            RoyalStore loaded = DocumentFileTests.NewStore();
            loaded.LoadDocument(FileName());

            Assert.True(loaded.ApplicationDocument.IsApplicationDocument);
            Assert.True(loaded.DefaultRoyalRDSConnection.IsDefaultSetting);
            Assert.Equal(3391, loaded.DefaultRoyalRDSConnection.RDPPort);
            Assert.Equal("default folder", loaded.DefaultRoyalFolder.Description);
            // Defaults keep their IDs across the save and load.
            Assert.Equal(store.DefaultRoyalFolder.ID, loaded.DefaultRoyalFolder.ID);
            Assert.Equal(1234, loaded.Options.PMListenerPort);
            Assert.Equal(store.DefaultRoyalSSHConnection.ID, loaded.DefaultRoyalSSHConnection.ID);
            // Passing true copies the loaded defaults into the new object without marking it as a
            // default; passing false ignores them and gives 3389.
            RoyalRDSConnection connection = (RoyalRDSConnection)loaded.CreateNewRoyalObjectByName("RoyalRDSConnection", true);
            Assert.Equal(3391, connection.RDPPort);
            Assert.False(connection.IsDefaultSetting);
            Assert.Equal("default folder", ((RoyalFolder)loaded.CreateNewRoyalObjectByName("RoyalFolder", true)).Description);
            Assert.Equal(3389, ((RoyalRDSConnection)loaded.CreateNewRoyalObjectByName("RoyalRDSConnection", false)).RDPPort);
        }

        [Fact]
        public void ClosingRecordsConnectedConnectionsAndCanBeCancelled()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = NewDocument(store);
            store.SaveDocument(document, FileName());
            // Closing records connected connections into this configuration, as
            // GetConnectionsToRestore shows after the cancelled close.
            document.UserConfiguration = new DallaRexUserConfiguration();
            RoyalConnection connected = (RoyalConnection)Named(document, "First");
            connected.Connect();
            int saved = 0;
            store.SaveDocumentUserConfig += (s, e) => saved++;
            bool cancel = true;
            store.DocumentClosing += (s, e) => e.Cancel = cancel;

            // A close cancelled by the DocumentClosing handler still records the connected
            // connection and raises SaveDocumentUserConfig once, but keeps the document open.
            store.CloseDocument(document, false);

            Assert.Contains(document, store.DallaRexs);
            Assert.Equal(new[] { connected.ID }, document.UserConfiguration.GetConnectionsToRestore());
            Assert.Equal(1, saved);

            cancel = false;
            // Without the cancel, the document is removed and its objects can no longer be found
            // through the store.
            store.CloseDocument(document, true);
            Assert.Empty(store.DallaRexs);
            Assert.Null(store.GetObjectByID(connected.ID, ObjectScopes.IncludeTrashcan));
        }

        [Fact]
        public void PasswordsAreStoredEncryptedAndFollowThePasswordChange()
        {
            AesSecurityInterface security = new AesSecurityInterface();
            RoyalStore store = DocumentFileTests.NewStore();
            Assert.False(store.CreateNewDocument().ContainsSensitiveDataButNoEncryptionPassword());
            DallaRex document = NewDocument(store);
            RoyalCredential credential = (RoyalCredential)Named(document, "Admin");
            // KeyValueStoreGet returns the raw stored value, while the Password property returns
            // it decrypted.
            string stored = credential.KeyValueStoreGet("Password");

            Assert.NotEqual("s3cret", stored);
            // With no document password, the stored value decrypts with an empty password and true
            // as the second argument; once "pw" is set, it needs false and "pw".
            Assert.Equal("s3cret", security.Decrypt(stored, true, string.Empty));
            Assert.Equal("s3cret", credential.Password);
            // A secret stored without a document password makes this check true, while a new empty
            // document reports false.
            Assert.True(document.ContainsSensitiveDataButNoEncryptionPassword());

            document.Password = "pw";
            document.ReEncryptPasswords();
            Assert.False(document.ContainsSensitiveDataButNoEncryptionPassword());
            Assert.Equal("s3cret", security.Decrypt(credential.KeyValueStoreGet("Password"), false, "pw"));
            Assert.True(document.VerifyPassword("pw"));
            Assert.False(document.VerifyPassword("other"));

            document.Password = "new";
            // Changing the password re-encrypts the stored secrets, after which the old password
            // fails verification.
            document.ReEncryptPasswords();
            Assert.Equal("s3cret", credential.Password);
            Assert.True(document.VerifyPassword("new"));
            Assert.False(document.VerifyPassword("pw"));
            document.ChangeEncryptionMode(1);
            store.SaveDocument(document, FileName());
            Assert.DoesNotContain("s3cret", File.ReadAllText(FileName()));
            DallaRex loaded = DocumentFileTests.NewStore().LoadDocument(FileName(), "new");
            Assert.Equal("s3cret", ((RoyalCredential)Named(loaded, "Admin")).Password);
            Assert.True(loaded.VerifyPassword("new"));
        }

        [Fact]
        public void EncryptionModeChangeRules()
        {
            DallaRex document = NewDocument(DocumentFileTests.NewStore());

            // Mode 2 needs a document password: without one the change throws and the mode stays
            // 0, and once in mode 2, changing to mode 1 also throws.
            Assert.Throws<RoyalSecurityException>(() => document.ChangeEncryptionMode(2));
            Assert.Equal(0, document.EncryptionMode);
            document.Password = "pw";
            document.ReEncryptPasswords();
            document.ChangeEncryptionMode(2);
            Assert.Throws<RoyalSecurityException>(() => document.ChangeEncryptionMode(1));
            Assert.Equal(2, document.EncryptionMode);
            Assert.Equal("s3cret", ((RoyalCredential)Named(document, "Admin")).Password);
        }

        [Fact]
        public void LockdownPasswordAndFeatures()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = NewDocument(store);
            Assert.False(document.IsCurrentlyLockedDown());
            // Before a lockdown hash is set, the document is not locked down and lockdown features
            // report disabled.
            Assert.False(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownReadOnlyEnabled));

            document.LockdownPasswordHash = new AesSecurityInterface().GetPasswordHash("lock");
            document.LockdownFeatures = new Dictionary<string, string> { { "ReadOnly", "Read only" } };

            Assert.True(document.VerifyLockdownPassword("lock"));
            Assert.False(document.VerifyLockdownPassword("other"));
            Assert.True(document.IsCurrentlyLockedDown());
            Assert.True(document.IsFeatureLockdownConfigured("ReadOnly"));
            // LockdownFeaturesInUse joins each key and its description with a semicolon.
            Assert.Equal(new[] { "ReadOnly;Read only" }, document.LockdownFeaturesInUse);
            bool asked = false;
            store.QuerySecurityFeature += (s, e) => { asked = true; e.Value = false; };
            // While the document is locked down, this feature counts as enabled without
            // QuerySecurityFeature being asked, even though its handler would answer false.
            Assert.True(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownHidePasswordsEnabled));
            Assert.False(asked);

            // Setting the matching LockdownPassword unlocks the document, and the same feature
            // then reports disabled.
            document.LockdownPassword = "lock";
            Assert.False(document.IsCurrentlyLockedDown());
            Assert.False(store.SecurityFeatureEnabled(document, SecurityFeatures.LockdownHidePasswordsEnabled));
        }

        [Theory]
        [InlineData("Export")]
        [InlineData("ReadOnly")]
        public void LockedDownDocumentLoadsOnlyWithItsCapability(string capability)
        {
            DallaRex document = NewDocument(DocumentFileTests.NewStore());
            document.LockdownPasswordHash = new AesSecurityInterface().GetPasswordHash("lock");
            document.LockdownFeatures = new Dictionary<string, string> { { "ReadOnly", "Read only" } };
            document.Store.SaveDocument(document, FileName());
            AesSecurityInterface security = new AesSecurityInterface();
            // The extra constructor arguments give the store a single capability; only ReadOnly is
            // expected to load a document whose lockdown features include ReadOnly.
            RoyalStore store = new RoyalStore("tester", string.Empty, Platforms.Linux, security, security, 1, new[] { capability });

            if (capability != "ReadOnly")
            {
                // Without that capability, loading throws NotSupportedException whose message
                // contains the feature's description, and no document is registered.
                NotSupportedException error = Assert.Throws<NotSupportedException>(() => store.LoadDocument(FileName()));
                Assert.Contains("Read only", error.Message);
                Assert.Empty(store.DallaRexs);
                return;
            }
            DallaRex loaded = store.LoadDocument(FileName());
            Assert.True(loaded.IsCurrentlyLockedDown());
            Assert.Equal("Read only", loaded.LockdownFeatures["ReadOnly"]);
            Assert.True(loaded.VerifyLockdownPassword("lock"));
        }
    }
}
