/*
 * Tests the application settings held by the application document, the user configuration events a
 * store raises for documents, the saving of to-dos and crash reports, and which objects a
 * credential or task is assigned to. NewApplicationStore gives a store with a checked application
 * document, so Options can be read. SaveAndLoadApplicationDocument writes that document to the
 * temporary directory and loads it into a new store to test the round trip. Tests that need files
 * write them under _directory from TempDirectoryTests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CytaTro.Utils;
using Xunit;

namespace TaltaBex.Tests
{
    public class SettingsTests : TempDirectoryTests
    {
        /// <summary>
        /// VerifyApplicationDocument runs after the application document is created and before any
        /// test reads store.Options.
        /// </summary>
        private static RoyalStore NewApplicationStore()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            store.CreateNewDocument(createApplicationDocument: true);
            store.VerifyApplicationDocument();
            return store;
        }

        /// <summary>
        /// The loaded store is new, so its Options is a separate object that can only be compared
        /// by value or ID.
        /// </summary>
        private RoyalStore SaveAndLoadApplicationDocument(RoyalStore store)
        {
            string fileName = Path.Combine(_directory, "app.rtsz");
            store.SaveDocument(store.ApplicationDocument, fileName);
            RoyalStore loaded = DocumentFileTests.NewStore();
            loaded.LoadDocument(fileName);
            return loaded;
        }

        /// <summary>
        /// The object is placed in the folder before it gets a name. Callers also pass a DallaRex
        /// here, so a document is accepted as a folder.
        /// </summary>
        private static T Add<T>(RoyalStore store, RoyalFolder folder, string name) where T : RoyalBase
        {
            T royalObject = (T)store.CreateNewRoyalObjectByName(typeof(T).Name);
            folder.Add(royalObject);
            royalObject.Name = name;
            return royalObject;
        }

        private static RoyalFolder NewFolder(RoyalStore store, DallaRex document)
        {
            RoyalFolder folder = (RoyalFolder)store.CreateNewRoyalObjectByName("RoyalFolder");
            document.Add(folder);
            return folder;
        }

        // The application setting of the application document as the store's Options.
        [Fact]
        public void ChangedOptionsSurviveASaveAndLoadOfTheApplicationDocument()
        {
            RoyalStore store = NewApplicationStore();
            RoyalApplicationSetting options = store.Options;
            Assert.Same(store.ApplicationDocument, options.GetDocument());
            // These are the defaults the test expects before anything is changed.
            Assert.True(options.AutoFocus);
            Assert.Equal(54890, options.PMListenerPort);
            RoyalPasswordGeneratorSettings generator = options.PasswordGeneratorSettings;
            Assert.Equal((12, true, true, false, true), (generator.Length, generator.IncludeUpperCaseLetters,
                generator.IncludeDigits, generator.IncludeSymbols, generator.AvoidAmbiguousCharacters));

            options.AutoFocus = false;
            options.PMListenerPort = 4242;
            options.SetCustomFieldName(12, "Rack");
            options.SetObjectTypeHidden("RoyalVNCConnection", true);
            options.AdHocMRU.Add("host1");
            // Assigning a whole settings object updates the separate PasswordGenerator properties,
            // as the next check shows.
            options.PasswordGeneratorSettings = new RoyalPasswordGeneratorSettings
                { Length = 20, IncludeUpperCaseLetters = false, IncludeDigits = false, IncludeSymbols = true, AvoidAmbiguousCharacters = false };
            Assert.Equal((20, false, false, true, false), (options.PasswordGeneratorLength, options.PasswordGeneratorIncludeUpperCaseLetters,
                options.PasswordGeneratorIncludeDigits, options.PasswordGeneratorIncludeSymbols, options.PasswordGeneratorAvoidAmbiguousCharacters));

            RoyalStore loaded = SaveAndLoadApplicationDocument(store);

            RoyalApplicationSetting loadedOptions = loaded.Options;
            // The loaded setting keeps its ID, so it is the same setting and not a new default
            // one.
            Assert.Equal(options.ID, loadedOptions.ID);
            Assert.False(loadedOptions.AutoFocus);
            Assert.Equal(4242, loadedOptions.PMListenerPort);
            Assert.Equal("Rack", loadedOptions.GetCustomFieldName(12));
            Assert.True(loadedOptions.IsObjectTypeHidden("RoyalVNCConnection"));
            Assert.Equal(new[] { "host1" }, loadedOptions.AdHocMRU);
            generator = loadedOptions.PasswordGeneratorSettings;
            Assert.Equal((20, false, false, true, false), (generator.Length, generator.IncludeUpperCaseLetters,
                generator.IncludeDigits, generator.IncludeSymbols, generator.AvoidAmbiguousCharacters));
            // Checking the loaded application document again keeps the existing Options instance
            // and does not replace it.
            loaded.VerifyApplicationDocument();
            Assert.Same(loadedOptions, loaded.Options);
        }

        [Fact]
        public void ResetOptionsReplacesTheSettingWithOneOfDefaultValues()
        {
            RoyalStore store = NewApplicationStore();
            RoyalApplicationSetting old = store.Options;
            old.AutoFocus = false;
            old.SetObjectTypeHidden("RoyalVNCConnection", true);

            store.ResetOptions();

            Assert.NotSame(old, store.Options);
            Assert.True(store.Options.AutoFocus);
            Assert.Empty(store.Options.HiddenObjectTypes);
            // The replaced setting is not kept even in the trashcan.
            Assert.Null(store.GetObjectByID(old.ID, ObjectScopes.IncludeTrashcan));
            // Exactly one application setting remains in the application document.
            Assert.Equal(new[] { store.Options },
                store.GetObjectList<RoyalApplicationSetting>(ObjectScopes.IncludeTrashcan, ObjectSpecialUsages.Any, store.ApplicationDocument));
            Assert.Equal(store.Options.ID, SaveAndLoadApplicationDocument(store).Options.ID);
        }

        [Fact]
        public void SecondApplicationDocumentIsRefusedAndTheOptionsStay()
        {
            RoyalStore store = NewApplicationStore();
            string fileName = Path.Combine(_directory, "app.rtsz");
            store.SaveDocument(store.ApplicationDocument, fileName);
            RoyalApplicationSetting options = store.Options;

            // Loading the application document file while one is already open throws, and the
            // store keeps its Options and its single document.
            Assert.Throws<Exception>(() => store.LoadDocument(fileName));

            Assert.Same(options, store.Options);
            Assert.Single(store.DallaRexs);
        }

        [Fact]
        public void AdHocMRUIsBuiltFromItsSettingsAndStoresEveryChangeBack()
        {
            RoyalApplicationSetting options = NewApplicationStore().Options;
            // The stored list has three entries but a count of 2, so AdHocMRU shows only "a" and
            // "b".
            options.MRUAdHoc = new[] { "a", "b", "c" };
            options.MRUAdHocCount = 2;

            Assert.Equal(new[] { "a", "b" }, options.AdHocMRU);
            // Adding "b" again moves it to the front: b, a. Adding "c" then gives c, b, because
            // the capacity of 2 drops "a".
            options.AdHocMRU.Add("b");
            Assert.Equal(new[] { "b", "a" }, options.MRUAdHoc);
            options.AdHocMRU.Add("c");
            Assert.Equal(new[] { "c", "b" }, options.MRUAdHoc);
            // Lowering the capacity trims the stored list to "c" but does not change
            // MRUAdHocCount, which stays 2.
            options.SetAdHocMRUCapacity(1);
            Assert.Equal(new[] { "c" }, options.MRUAdHoc);
            Assert.Equal(2, options.MRUAdHocCount);
        }

        [Fact]
        public void EmptiedSettingListsStayEmptyAfterASaveAndLoad()
        {
            RoyalStore store = NewApplicationStore();
            // Hiding and then showing the type leaves the hidden list empty, and a capacity of 0
            // empties the MRU list. Both must stay empty after loading.
            store.Options.SetObjectTypeHidden("RoyalVNCConnection", true);
            store.Options.SetObjectTypeHidden("RoyalVNCConnection", false);
            store.Options.AdHocMRU.Add("host1");
            store.Options.SetAdHocMRUCapacity(0);

            RoyalApplicationSetting loaded = SaveAndLoadApplicationDocument(store).Options;

            Assert.Empty(loaded.HiddenObjectTypes);
            // An empty type name is not reported as hidden.
            Assert.False(loaded.IsObjectTypeHidden(string.Empty));
            Assert.Empty(loaded.AdHocMRU);
        }

        /// <summary>
        /// Numbers 1 to 20 are stored, while 0 and 21 are ignored and read back as empty text.
        /// </summary>
        [Theory]
        [InlineData(1, true)]
        [InlineData(9, true)]
        [InlineData(10, true)]
        [InlineData(20, true)]
        [InlineData(0, false)]
        [InlineData(21, false)]
        public void CustomFieldNamesAreAddressedByNumberFromOneToTwenty(int number, bool stored)
        {
            RoyalApplicationSetting options = NewApplicationStore().Options;

            options.SetCustomFieldName(number, "Rack");

            Assert.Equal(stored ? "Rack" : string.Empty, options.GetCustomFieldName(number));
            // Exactly one field holds "Rack" when the number is valid, and none when it is not, so
            // an out-of-range number does not write into a neighbouring field.
            Assert.Equal(stored ? 1 : 0, Enumerable.Range(1, 20).Count(i => options.GetCustomFieldName(i) == "Rack"));
            if (stored)
            {
                // Reflection checks that number N is the property CustomFieldName plus N. For
                // example, 10 is CustomFieldName10.
                Assert.Equal("Rack", typeof(RoyalApplicationSetting).GetProperty("CustomFieldName" + number).GetValue(options));
            }
        }

        [Fact]
        public void HiddenObjectTypesHoldEachTypeOnceAndMatchExactly()
        {
            RoyalApplicationSetting options = NewApplicationStore().Options;

            options.SetObjectTypeHidden("RoyalVNCConnection", true);
            // Hiding the same type twice keeps one entry, and the list keeps the order in which
            // types were hidden.
            options.SetObjectTypeHidden("RoyalVNCConnection", true);
            options.SetObjectTypeHidden("RoyalSSHConnection", true);
            Assert.Equal(new[] { "RoyalVNCConnection", "RoyalSSHConnection" }, options.HiddenObjectTypes);
            options.SetObjectTypeHidden("RoyalVNCConnection", false);
            // Showing a type that was never hidden changes nothing.
            options.SetObjectTypeHidden("RoyalWebConnection", false);

            Assert.Equal(new[] { "RoyalSSHConnection" }, options.HiddenObjectTypes);
            Assert.False(options.IsObjectTypeHidden("RoyalVNCConnection"));
            // Matching is case-sensitive, so the lower-case name is not reported as hidden.
            Assert.False(options.IsObjectTypeHidden("royalsshconnection"));
        }

        // The document user configuration and its events.
        [Fact]
        public void UserConfigurationFollowsTheDocumentThroughSaveLoadAndClose()
        {
            DallaRexUserConfiguration config = new DallaRexUserConfiguration();
            List<string> events = new List<string>();
            RoyalStore store = DocumentFileTests.NewStore();
            // Each handler supplies the shared config object. The "load" event is already raised
            // when a new document is created, before it is ever saved.
            store.LoadDocumentUserConfig += (s, e) => { events.Add("load"); e.DallaRex.UserConfiguration = config; };
            store.SaveDocumentUserConfig += (s, e) => events.Add("save");
            DallaRex document = store.CreateNewDocument();
            Assert.Same(config, document.UserConfiguration);
            // With both flags on, folder expansion and favorites are recorded in the user
            // configuration.
            document.StoreFavoritesInUserConfig = true;
            document.StoreFolderExpandStateInUserConfig = true;
            RoyalFolder folder = NewFolder(store, document);
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(store, folder, "Server");
            folder.IsExpanded = true;
            connection.Favorite = true;
            Assert.Equal(new[] { folder.ID }, config.ExpandedFolders);
            Assert.Equal(new[] { connection.ID }, config.Favorites);
            // An extra favorite and an extra restore ID, neither of which exists in the document,
            // are added. After the reload only the connection's ID is left in both lists.
            config.SetFavorite(Guid.NewGuid(), true);
            config.SetConnectionsToRestore(new[] { connection.ID, Guid.NewGuid() });
            string fileName = Path.Combine(_directory, "doc.rtsz");
            store.SaveDocument(document, fileName);
            // Creating the document raised "load" and saving raised "save".
            Assert.Equal(new[] { "load", "save" }, events);

            events.Clear();
            RoyalStore store2 = DocumentFileTests.NewStore();
            store2.LoadDocumentUserConfig += (s, e) => { events.Add("load"); e.DallaRex.UserConfiguration = config; };
            store2.SaveDocumentUserConfig += (s, e) => events.Add("save");
            DallaRex loaded = store2.LoadDocument(fileName);

            // Loading the file raises only "load".
            Assert.Equal(new[] { "load" }, events);
            Assert.Equal(new[] { connection.ID }, config.Favorites);
            Assert.Equal(new[] { connection.ID }, config.GetConnectionsToRestore());
            Assert.True(((RoyalFolder)store2.GetObjectByID(folder.ID, ObjectScopes.ExcludeTrashcan)).IsExpanded);
            RoyalRDSConnection loadedConnection = (RoyalRDSConnection)store2.GetObjectByID(connection.ID, ObjectScopes.ExcludeTrashcan);
            Assert.True(loadedConnection.Favorite);

            // With the restore list cleared and the connection marked connected, closing the
            // document raises "save" and puts the connection back on the restore list.
            config.ClearConnectionsToRestore();
            loadedConnection.IsConnected = true;
            store2.CloseDocument(loaded, false);
            Assert.Equal(new[] { "load", "save" }, events);
            Assert.Equal(new[] { connection.ID }, config.GetConnectionsToRestore());
            Assert.Empty(store2.DallaRexs);
        }

        [Fact]
        public void UserConfigurationEventsSkipTheApplicationDocumentAndUnsavedDocuments()
        {
            List<string> events = new List<string>();
            RoyalStore store = NewApplicationStore();
            // Five events are expected in order. The two created documents each raise "load
            // Workspace". The never-saved document that is closed raises nothing. Saving,
            // sync-saving and closing the saved document each raise "save Workspace". Neither
            // saving the application document nor loading it into store2 raises an event.
            store.LoadDocumentUserConfig += (s, e) => { events.Add("load " + e.DallaRex.DocumentType); e.DallaRex.UserConfiguration = new DallaRexUserConfiguration(); };
            store.SaveDocumentUserConfig += (s, e) => events.Add("save " + e.DallaRex.DocumentType);
            string applicationFile = Path.Combine(_directory, "app.rtsz");
            store.SaveDocument(store.ApplicationDocument, applicationFile);
            store.CloseDocument(store.CreateNewDocument(), false);
            DallaRex document = store.CreateNewDocument();
            store.SaveDocument(document, Path.Combine(_directory, "doc.rtsz"));
            store.SyncSaveDocument(document);
            store.CloseDocument(document, false);
            RoyalStore store2 = DocumentFileTests.NewStore();
            store2.LoadDocumentUserConfig += (s, e) => events.Add("load " + e.DallaRex.DocumentType);
            store2.LoadDocument(applicationFile);

            Assert.Equal(new[] { "load Workspace", "load Workspace", "save Workspace", "save Workspace", "save Workspace" }, events);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FavouritesAndExpandedFoldersGoToTheUserConfigurationOnlyWhenTheDocumentSaysSo(bool inUserConfig)
        {
            RoyalStore store = DocumentFileTests.NewStore();
            store.LoadDocumentUserConfig += (s, e) => e.DallaRex.UserConfiguration = new DallaRexUserConfiguration();
            DallaRex document = store.CreateNewDocument();
            // The same flags decide whether favorite and expanded state are written to the user
            // configuration or kept on the objects.
            document.StoreFavoritesInUserConfig = inUserConfig;
            document.StoreFolderExpandStateInUserConfig = inUserConfig;
            RoyalFolder folder = NewFolder(store, document);
            RoyalCommandTask task = Add<RoyalCommandTask>(store, folder, "Task");

            folder.IsExpanded = true;
            task.Favorite = true;

            Assert.Equal(inUserConfig, document.UserConfiguration.IsFolderExpanded(folder.ID));
            Assert.Equal(inUserConfig, document.UserConfiguration.IsFavorite(task.ID));
            // ShowInFavoriteTasks is set only when the favorite is not kept in the user
            // configuration.
            Assert.Equal(!inUserConfig, task.ShowInFavoriteTasks);
            // Either way the objects themselves still read as expanded and favorite.
            Assert.True(folder.IsExpanded);
            Assert.True(task.Favorite);
        }

        // To-dos and crash reports in a document.
        [Fact]
        public void ToDosAndCrashReportsAreSavedAndLoadedBack()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            // Adding directly to the document makes the document the parent, which is checked
            // later through ParentID.
            RoyalToDo done = Add<RoyalToDo>(store, document, "Patch");
            RoyalToDo fresh = Add<RoyalToDo>(store, document, "Reboot");
            // A new to-do starts as NotStarted.
            Assert.Equal((int)RoyalToDoStatusTypes.NotStarted, fresh.Status);
            done.Status = (int)RoyalToDoStatusTypes.Complete;
            RoyalCrashReport report = Add<RoyalCrashReport>(store, document, "Crash");
            DateTime submitted = new DateTime(2020, 5, 6, 7, 8, 9, DateTimeKind.Local);
            report.ApplicationName = "App";
            report.ApplicationVersion = "1.2";
            report.ReferenceID = "R-1";
            report.DateSubmitted = submitted;
            // The log contains a line break, angle brackets, an ampersand and quotes, to check
            // that such text comes back unchanged.
            report.CrashLog = "line1\nline2 <x> & \"q\"";
            report.OSName = "Linux";
            report.OSVersion = "6";
            report.SystemInformation = "2 cores";
            report.UserComment = "boom";
            report.UserEmail = "a@b.c";
            string fileName = Path.Combine(_directory, "doc.rtsz");
            store.SaveDocument(document, fileName);

            RoyalStore store2 = DocumentFileTests.NewStore();
            DallaRex loaded = store2.LoadDocument(fileName);

            RoyalToDo loadedDone = (RoyalToDo)store2.GetObjectByID(done.ID, ObjectScopes.ExcludeTrashcan);
            // ParentID equals the loaded document's ID, because the to-do sits directly in the
            // document.
            Assert.Equal(("Patch", (int)RoyalToDoStatusTypes.Complete, loaded.ID), (loadedDone.Name, loadedDone.Status, loadedDone.ParentID));
            Assert.Equal((int)RoyalToDoStatusTypes.NotStarted, ((RoyalToDo)store2.GetObjectByID(fresh.ID, ObjectScopes.ExcludeTrashcan)).Status);
            RoyalCrashReport r = (RoyalCrashReport)store2.GetObjectByID(report.ID, ObjectScopes.ExcludeTrashcan);
            Assert.Equal(("App", "1.2", "R-1", submitted, report.CrashLog, "Linux", "6", "2 cores", "boom", "a@b.c"),
                (r.ApplicationName, r.ApplicationVersion, r.ReferenceID, r.DateSubmitted, r.CrashLog, r.OSName, r.OSVersion, r.SystemInformation, r.UserComment, r.UserEmail));
        }

        // What can be assigned, and to what a credential or a task is assigned.
        [Fact]
        public void AssignedObjectListsOfACredentialAndATaskCoverTheConnectionsThatUseThem()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document);
            RoyalCredential credential = Add<RoyalCredential>(store, folder, "Admin");
            RoyalCommandTask task = Add<RoyalCommandTask>(store, folder, "Prep");
            RoyalConfigElement element = task;
            // A task cannot be assigned to another object, but it can take a credential, and it
            // cannot be assigned to itself.
            Assert.False(element.CanBeAssignedToAnotherObject);
            Assert.True(task.AssignObject(credential));
            Assert.False(task.AssignObject(task));

            RoyalRDSConnection byId = Add<RoyalRDSConnection>(store, folder, "ById");
            Assert.True(byId.AssignObject(credential));
            // A connection takes a credential through AssignObject but refuses a task. It is
            // linked to the task by setting the pre-connect mode and ID instead.
            Assert.False(byId.AssignObject(task));
            byId.PreConnectTaskMode = (int)TaskModes.TaskIdByID;
            byId.PreConnectTaskId = task.ID;
            RoyalSSHConnection byName = Add<RoyalSSHConnection>(store, folder, "ByName");
            // Credential mode 4 links by name, so "ByName" counts as using "Admin".
            byName.CredentialMode = 4;
            byName.CredentialName = "Admin";
            byName.PostDisconnectTaskMode = (int)TaskModes.TaskIdByName;
            byName.PostDisconnectTaskName = "Prep";
            RoyalVNCConnection ownValues = Add<RoyalVNCConnection>(store, folder, "Own");
            // Credential mode 2 with a credential ID does not count as using the credential, so
            // "Own" is not expected in its list.
            ownValues.CredentialMode = 2;
            ownValues.CredentialId = credential.ID;
            RoyalWebConnection trashed = Add<RoyalWebConnection>(store, folder, "Trashed");
            trashed.AssignObject(credential);
            trashed.PreConnectTaskMode = (int)TaskModes.TaskIdByID;
            trashed.PreConnectTaskId = task.ID;
            // The trashed connection uses both the credential and the task, but it is left out of
            // both lists.
            store.MoveToTrash(trashed);

            // Both lists are compared sorted by ID, so their order does not matter.
            Assert.Equal(new Guid[] { task.ID, byId.ID, byName.ID }.OrderBy(i => i), credential.GetAssignedObjectList().Select(o => o.ID).OrderBy(i => i));
            Assert.Equal(new Guid[] { byId.ID, byName.ID }.OrderBy(i => i), task.GetAssignedObjectList().Select(o => o.ID).OrderBy(i => i));
        }

        [Theory]
        [InlineData("InFolder", true)]
        [InlineData("NotAdded", false)]
        [InlineData("DefaultSetting", false)]
        [InlineData("PluginOverride", false)]
        [InlineData("AdHoc", false)]
        public void OnlyAPlainCredentialInAFolderCanBeAssigned(string state, bool assignable)
        {
            // Only a credential that is in a folder, has no special usage and is not ad hoc can be
            // assigned.
            RoyalStore store = DocumentFileTests.NewStore();
            RoyalFolder folder = NewFolder(store, store.CreateNewDocument());
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(store, folder, "Server");
            RoyalCredential credential = (RoyalCredential)store.CreateNewRoyalObjectByName("RoyalCredential");
            if (state != "NotAdded") folder.Add(credential);
            if (state == "DefaultSetting") credential.SpecialUsage = ObjectSpecialUsages.DefaultSetting;
            if (state == "PluginOverride") credential.SpecialUsage = ObjectSpecialUsages.PluginOverride;
            if (state == "AdHoc") credential.IsAdHoc = true;

            Assert.Equal(assignable, credential.CanBeAssignedToAnotherObject);
            Assert.Equal(assignable, connection.AssignObject(credential));
            // CredentialId changes only when the assignment is accepted.
            Assert.Equal(assignable, connection.CredentialId == credential.ID);
        }
    }
}
