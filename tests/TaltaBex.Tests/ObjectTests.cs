/*
 * Tests the object model of a document held in a store: objects made from type names, properties
 * set and read by name, modified state, values inherited from a parent folder, moving, trashing,
 * duplicating, sorting, lookup, display rows and selection flags. The constructor gives every test
 * a new document named "Doc" in the inherited _store, and tests add objects to it. SaveAndLoad
 * writes a document to file content and reads it into a second store. Because of that, loaded
 * objects are separate instances that must be found by ID in the loaded document's own store.
 * Several tests run once for each encryption mode to check that values come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Document.DallaRex.Utils;
using CytaTro.Utils;
using Xunit;
using static TaltaBex.RoyalStore;

namespace TaltaBex.Tests
{
    /// <summary>
    /// Derives from StoreTests, which supplies the _store field used throughout.
    /// </summary>
    public class ObjectTests : StoreTests
    {
        private readonly DallaRex _document;

        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with its own empty "Doc"
        /// document.
        /// </summary>
        public ObjectTests()
        {
            _document = _store.CreateNewDocument();
            _document.Name = "Doc";
        }

        /// <summary>
        /// The password is set before the encryption mode is changed, and the loader gets the same
        /// "pw". The result belongs to a new store from DocumentFileTests.NewStore, so callers look
        /// objects up through the returned document's Store, not _store.
        /// </summary>
        private static DallaRex SaveAndLoad(DallaRex document, int encryptionMode)
        {
            document.Password = "pw";
            document.ChangeEncryptionMode(encryptionMode);
            byte[] content = document.Store.GetFileContentFromDocument(document, ProgressTypes.Save);
            return DocumentFileTests.NewStore().LoadDocumentFromFileContent("doc.rtsz", content, "pw");
        }

        /// <summary>
        /// Turns objects into an array of names so the order of children can be compared with an
        /// array literal.
        /// </summary>
        private static string[] Names(IEnumerable<RoyalBase> objects) => objects.Select(o => o.Name).ToArray();

        /// <summary>
        /// Every name here is expected to produce an object whose ObjectType and stored type key
        /// equal that name, including DallaRex itself.
        /// </summary>
        private static readonly string[] TypeNames =
        {
            "RoyalBase", "RoyalObject", "RoyalConnection", "RoyalRDSConnection", "RoyalSSHConnection",
            "RoyalFileTransferConnection", "RoyalAppConnection", "RoyalPerformanceConnection", "RoyalVNCConnection",
            "RoyalTeamViewerConnection", "RoyalWebConnection", "RoyalWindowsEventsConnection",
            "RoyalTerminalServicesConnection", "RoyalWindowsServicesConnection", "RoyalHyperVConnection",
            "RoyalVMwareConnection", "RoyalWindowsProcessesConnection", "RoyalPowerShellConnection", "RoyalTask",
            "RoyalCommandTask", "RoyalKeySequenceTask", "RoyalCredential", "RoyalGatewayBase",
            "RoyalManagementEndpoint", "RoyalSecureGateway", "RoyalFolder", "RoyalTrash", "DallaRex",
            "RoyalApplicationSetting", "RoyalCrashReport", "RoyalToDo", "RoyalLink"
        };

        [Fact]
        public void EveryTypeNameMakesItsObjectWithDefaultsInAFolder()
        {
            foreach (string typeName in TypeNames)
            {
                // A new folder for each type keeps the listing check to the one object just added.
                RoyalFolder folder = Add<RoyalFolder>(_document, typeName);
                RoyalBase obj = _store.CreateNewRoyalObjectByName(typeName);
                // a protected value reads before the object is placed in a document
                Assert.Equal(string.Empty, obj.CustomField11);
                folder.Add(obj);

                // One tuple checks three values: the reported type, the type stored in the
                // key-value store, and CreatedBy.
                Assert.Equal((typeName, typeName, "tester"), (obj.ObjectType, obj.KeyValueStoreGet(RoyalBase.RoyalObjectTypeKey), obj.CreatedBy));
                Assert.Same(obj, _store.GetObjectByID(obj.ID));
                // application settings are never listed
                Assert.Equal(typeName != "RoyalApplicationSetting", folder.GetChildren(false, ObjectScopes.IncludeTrashcan).Contains(obj));
                // Only properties with no stored key are checked, so the value read by name must
                // be the property's default converted to text by KeyValueStringConverter.
                foreach (RoyalPropertyBase property in obj.RegisteredProperties.Values.Where(p => !obj.KeyValueStoreContainsKey(p.Name)))
                    Assert.Equal(KeyValueStringConverter.ObjectToString(property.DefaultValue, property.Type), obj.GetPropertyValueByName(property.Name));
            }
        }

        /// <summary>
        /// Runs with encryption modes 0, 1 and 2 so the round trip is checked under each.
        /// </summary>
        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void UnknownTypeKeepsItsNameAndValuesThroughSaveAndLoad(int encryptionMode)
        {
            // A name that matches no known type still gives an object, and it must keep its type
            // key and any keys it was given.
            RoyalBase unknown = _store.CreateNewRoyalObjectByName("RoyalFutureThing");
            unknown.Name = "Future";
            unknown.KeyValueStoreSet("FutureKey", "kept");
            _document.Add(unknown);

            // The ID is looked up in the loaded store, because SaveAndLoad returns a document of a
            // different store.
            RoyalBase loaded = SaveAndLoad(_document, encryptionMode).Store.GetObjectByID(unknown.ID);

            Assert.Equal(("RoyalFutureThing", "Future", "kept"), (loaded.KeyValueStoreGet(RoyalBase.RoyalObjectTypeKey), loaded.Name, loaded.KeyValueStoreGet("FutureKey")));
        }

        /// <summary>
        /// Each row gives a property name, the text to set, and whether the setter must accept it.
        /// Text that does not parse as the property's type, and names that are not registered, are
        /// refused.
        /// </summary>
        [Theory]
        [InlineData("Name", "Opts", true)]
        [InlineData("PositionNr", "-7", true)]
        [InlineData("PositionNr", "seven", false)]
        [InlineData("ColorFromParent", "True", true)]
        [InlineData("OverviewZoomLevel", "1.25", true)]
        [InlineData("OverviewZoomLevel", "big", false)]
        [InlineData("Created", "03/01/2020 14:05:00.000", true)]
        [InlineData("Created", "yesterday", false)]
        [InlineData("ParentID", "6f9619ff-8b86-d011-b42d-00c04fc964ff", true)]
        [InlineData("ParentID", "not-a-guid", false)]
        [InlineData("CustomImageList", "{a\\{b};{c}", true)]
        [InlineData("SortDefaultCriteria", "1;2;4;1;0;1;True", true)]
        [InlineData("NoSuchProperty", "x", false)]
        public void TypedPropertyIsSetAndReadByName(string name, string value, bool accepted)
        {
            RoyalApplicationSetting settings = Add<RoyalApplicationSetting>(_document, "Options");
            // For an unregistered name both sides of the final check are null, so only the refusal
            // is really tested.
            bool known = settings.RegisteredProperties.ContainsKey(name);
            string before = known ? settings.GetPropertyValueByName(name) : null;

            Assert.Equal(accepted, settings.SetPropertyValueByName(name, value));
            // A refused value must leave the earlier one in place. For example, "seven" for
            // PositionNr leaves whatever was read before. Accepted text must read back exactly, so
            // "1.25" and the date text come back in the same format.
            Assert.Equal(accepted ? value : before, known ? settings.GetPropertyValueByName(name) : null);
        }

        [Fact]
        public void EnumPropertyTakesItsNumberAndRefusesAnUnknownName()
        {
            // An enum property takes its number as text: "2" becomes AlwaysMergeFileOnSave. A word
            // that is not a number is refused, and reading back gives "2", not the enum name.
            Assert.True(_document.SetPropertyValueByName("SaveOption", "2"));
            Assert.Equal(RoyalSaveOption.AlwaysMergeFileOnSave, _document.SaveOption);
            Assert.False(_document.SetPropertyValueByName("SaveOption", "Sometimes"));
            Assert.Equal("2", _document.GetPropertyValueByName("SaveOption"));
        }

        [Fact]
        public void ModifiedStateAndTemporaryModeKeepTheSavedValues()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "Saved");
            // Marks the current values as saved. After this no document is listed as unsaved.
            _document.UpdateSavedToDiskStatus();
            Assert.Empty(_store.GetUnsavedDocuments());

            folder.Description = "changed";
            Assert.True(_document.IsModified());
            // Setting the saved value again clears the modified state, so modification is judged
            // against the saved values and not by whether a setter ran.
            folder.Description = string.Empty;
            Assert.False(folder.IsModified());
            folder.Description = "again";
            // Saving while the value is "again" makes "again" the new saved value, so the folder
            // is not modified afterwards.
            _document.UpdateSavedToDiskStatus();
            Assert.False(folder.IsModified());

            // While temporary mode is on, changes can be read back. Ending it with true brings
            // back "Saved" in both the property and the stored key, and the folder is not left
            // modified.
            folder.BeginTemporaryMode(true);
            folder.Name = "Temporary";
            Assert.Equal("Temporary", folder.Name);
            folder.EndTemporaryMode(true);
            Assert.Equal(("Saved", "Saved", false), (folder.Name, folder.KeyValueStoreGet("Name"), folder.IsModified()));
        }

        [Fact]
        public void CustomPropertiesAndImagesSurviveSaveAndLoad()
        {
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(_document, "Server");
            // A Text property holds a string and a YesNo property holds a boolean.
            connection.CustomPropertiesList = new List<RoyalCustomProperty>
            {
                new RoyalCustomProperty { Type = "Text", ReplacementTokenString = "$Rack$", StringValue = "R1" },
                new RoyalCustomProperty { Type = "YesNo", ReplacementTokenString = "$Ok$", BooleanValue = true },
            };
            connection.SetCustomImages(new[] { new RoyalCustomImage("small", 16), new RoyalCustomImage("large", 32) });

            RoyalBase loaded = SaveAndLoad(_document, 2).Store.GetObjectByID(connection.ID);

            // After loading, the Text entry's boolean is false and the YesNo entry's string is
            // empty, so each keeps only its own kind of value.
            Assert.Equal(new[] { ("$Rack$", "R1", false), ("$Ok$", string.Empty, true) }, loaded.CustomPropertiesList.Select(p => (p.ReplacementTokenString, p.StringValue, p.BooleanValue)));
            // CustomImage reads back "small", the 16-size image, while GetCustomImage(32) picks
            // the image by size and gives "large".
            Assert.Equal(("small", "large"), (loaded.CustomImage, loaded.GetCustomImage(32).ImageData));
        }

        [Fact]
        public void ConnectionSetToInheritTakesItsFoldersValues()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "Servers");
            RoyalCommandTask task = Add<RoyalCommandTask>(_document, "Ping");
            RoyalKeySequenceTask keys = Add<RoyalKeySequenceTask>(_document, "Keys");
            RoyalSecureGateway gateway = Add<RoyalSecureGateway>(_document, "Gate");
            // The folder gets its own credential, tasks, key sequence and gateway, so every
            // inherited value can be traced back to it.
            folder.CredentialMode = 2;
            folder.CredentialUsername = "folder";
            folder.CredentialPassword = "folder-pw";
            folder.CredentialKeyMode = 1;
            folder.CredentialKeyContent = new byte[] { 1, 2, 3 };
            // The pre-connect task is given by ID and the post-disconnect task by name, and both
            // must resolve to "Ping".
            folder.PreConnectTaskMode = (int)TaskModes.TaskIdByID;
            folder.PreConnectTaskId = task.ID;
            folder.PostDisconnectTaskMode = (int)TaskModes.TaskIdByName;
            folder.PostDisconnectTaskName = "Ping";
            folder.KeySequenceEnabled = true;
            folder.KeySequenceMode = (int)KeySequenceModes.TaskIdByID;
            folder.KeySequenceId = keys.ID;
            folder.SecureGatewayID = gateway.ID;
            // The connection's own credential "own" must be ignored while it inherits from the
            // folder.
            RoyalSSHConnection connection = Add<RoyalSSHConnection>(folder, "Server");
            connection.CredentialMode = 2;
            connection.CredentialUsername = "own";

            // A chained assignment sets all three FromParent flags to true in one statement.
            connection.CredentialFromParent = connection.PreConnectTaskFromParent = connection.PostDisconnectTaskFromParent = true;
            connection.KeySequenceFromParent = connection.SecureGatewayFromParent = true;

            CredentialInfo credential = connection.GetEffectiveCredential();
            // Every effective value, including the key bytes, comes from the folder and not from
            // the connection.
            Assert.Equal(("folder", "folder-pw", "folder"), (connection.EffectiveUsername, credential.Password, credential.Username));
            Assert.Equal(new byte[] { 1, 2, 3 }, credential.KeyContent);
            Assert.Equal(("Ping", "Ping", "Keys", "Gate"), (connection.EffectiveConnectTaskName, connection.EffectiveDisconnectTaskName, connection.EffectiveKeySequenceTaskName, connection.EffectiveSecureGatewayName));
            // The password counts as inherited because CredentialFromParent is set, while Name
            // does not inherit.
            Assert.True(connection.PropertyInheritsFromParent(connection.RegisteredProperties["CredentialPassword"]));
            Assert.False(connection.PropertyInheritsFromParent(connection.RegisteredProperties["Name"]));

            // once inheritance is off the connection's own values count again
            connection.CredentialFromParent = false;
            Assert.Equal(("own", "own"), (connection.EffectiveUsername, connection.GetEffectiveCredential().Username));
        }

        [Fact]
        public void ObjectsMoveWithinAndAcrossDocuments()
        {
            // Credential passwords are encrypted under this document's password. The move to a
            // document with password "two" checks that "secret" can still be read afterwards.
            _document.Password = "one";
            _document.ReEncryptPasswords();
            RoyalFolder source = Add<RoyalFolder>(_document, "Source");
            RoyalFolder target = Add<RoyalFolder>(_document, "Target");
            RoyalCredential a = Add<RoyalCredential>(target, "A");
            Add<RoyalCredential>(target, "B");
            RoyalCredential moving = Add<RoyalCredential>(source, "Moving");
            moving.Password = "secret";

            // With a.ID as the third argument, Moving lands right after A: A, Moving, B.
            Assert.True(_store.MoveTo(new RoyalBase[] { moving }, target, a.ID));
            Assert.Equal(new[] { "A", "Moving", "B" }, Names(target.GetChildren(false)));
            // With Guid.Empty as the third argument and a.ID as the fourth, Moving lands right
            // before A: Moving, A, B.
            Assert.True(_store.MoveTo(new RoyalBase[] { moving }, target, Guid.Empty, a.ID));
            Assert.Equal(new[] { "Moving", "A", "B" }, Names(target.GetChildren(false)));
            // A folder cannot move into itself, and a document cannot move into a folder.
            Assert.False(_store.IsMoveToAllowed(source, source));
            Assert.False(_store.IsMoveToAllowed(_document, source));

            DallaRex other = _store.CreateNewDocument();
            other.Password = "two";
            other.ReEncryptPasswords();
            Guid oldId = moving.ID;
            // Moving the Target folder to another document takes its children with it. Moving gets
            // a new ID, and its old ID is recorded in the source document's deleted history.
            Assert.True(_store.MoveTo(new RoyalBase[] { target }, other));

            Assert.Equal((other, target), (moving.GetDocument(), moving.GetParent()));
            Assert.NotEqual(oldId, moving.ID);
            Assert.True(_document.IsObjectIdInDeletedHistory(oldId));
            Assert.Equal("secret", moving.Password);
            // After a save and load under encryption mode 1, the moved password still reads
            // "secret".
            Assert.Equal("secret", SaveAndLoad(other, 1).GetChildren(true).OfType<RoyalCredential>().Single(c => c.Name == "Moving").Password);
        }

        [Fact]
        public void FolderIsNotMovedIntoItselfOrItsChild()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "F");
            RoyalFolder child = Add<RoyalFolder>(folder, "C");
            RoyalFolder grandChild = Add<RoyalFolder>(child, "G");

            // A folder cannot move into its own grandchild, but the grandchild may move up into
            // the folder.
            Assert.False(_store.IsMoveToAllowed(folder, grandChild));
            Assert.True(_store.IsMoveToAllowed(grandChild, folder));
            // The move into its own child is not done, and the folder stays directly under the
            // document.
            _store.MoveTo(new RoyalBase[] { folder }, child);
            Assert.Same(_document, folder.GetParent());
        }

        [Fact]
        public void MoveUpAndDownSwapNeighboursButNotPastTheEnds()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "F");
            RoyalToDo a = Add<RoyalToDo>(folder, "A");
            RoyalToDo b = Add<RoyalToDo>(folder, "B");
            RoyalToDo c = Add<RoyalToDo>(folder, "C");

            // Starting from A, B, C: moving C up gives A, C, B, and moving A up does nothing
            // because A is already first.
            _store.MoveUp(c);
            _store.MoveUp(a);
            Assert.Equal(new[] { "A", "C", "B" }, Names(folder.GetChildren(false)));
            // Moving A down gives C, A, B, and moving B down does nothing because B is already
            // last.
            _store.MoveDown(a);
            _store.MoveDown(b);
            Assert.Equal(new[] { "C", "A", "B" }, Names(folder.GetChildren(false)));
            // Positions are renumbered in steps of two starting at 2.
            Assert.Equal(new[] { 2, 4, 6 }, folder.GetChildren(false).Select(o => o.PositionNr));
        }

        [Fact]
        public void TrashIsEmptiedByAgeOrPurgedAndDeletesAreRecorded()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "F");
            RoyalToDo kept = Add<RoyalToDo>(Add<RoyalFolder>(folder, "Sub"), "Kept");
            RoyalToDo old = Add<RoyalToDo>(_document, "Old");
            RoyalToDo gone = Add<RoyalToDo>(_document, "Gone");
            // Trashing the folder takes its subtree, so the nested "Kept" item is no longer found
            // in the default scope.
            Assert.True(_store.MoveToTrash(old));
            Assert.True(_store.MoveToTrash(folder));
            Assert.Null(_store.GetObjectByID(kept.ID));
            // Old's Modified time is set back 31 days so that emptying by age removes it.
            old.Modified = DateTime.Now.AddDays(-31);

            _document.Trashcan.TakeOutTheTrash();
            // After emptying by age, the test expects only "Kept" to remain listed in the
            // trashcan.
            Assert.Equal(new[] { "Kept" }, Names(_document.Trashcan.GetChildren(false, ObjectScopes.IncludeTrashcan)));
            _document.Trashcan.PurgeTrash();
            Assert.Empty(_document.Trashcan.GetChildren(false, ObjectScopes.IncludeTrashcan));
            // DeleteRoyalObject removes "Gone" directly, so it is not found even when the trashcan
            // is included.
            _store.DeleteRoyalObject(gone);

            Assert.Null(_store.GetObjectByID(gone.ID, ObjectScopes.IncludeTrashcan));
            // Every object removed by any of the three routes has its ID in the document's deleted
            // history.
            Assert.All(new RoyalBase[] { old, folder, kept, gone }, o => Assert.True(_document.IsObjectIdInDeletedHistory(o.ID)));
        }

        [Fact]
        public void DuplicatedFolderHasNewIdsAndTheSameValues()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "F");
            folder.Description = "desc";
            Add<RoyalCredential>(Add<RoyalFolder>(folder, "Sub"), "Cred").Password = "pw";
            Add<RoyalToDo>(folder, "ToDo");

            // The copy is moved into the document before it is checked.
            RoyalFolder copy = (RoyalFolder)folder.DuplicateObject();
            _store.MoveTo(new RoyalBase[] { copy }, _document);

            Assert.Equal("desc", copy.Description);
            // The copy has the same names and types in the same order at every level.
            Assert.Equal(folder.GetChildren(true).Select(o => (o.Name, o.ObjectType)), copy.GetChildren(true).Select(o => (o.Name, o.ObjectType)));
            // No ID, including the root folder's, is shared between the original and the copy.
            Assert.Empty(folder.GetChildren(true).Append(folder).Select(o => o.ID).Intersect(copy.GetChildren(true).Append(copy).Select(o => o.ID)));
            Assert.Equal("pw", copy.GetChildren(true).OfType<RoyalCredential>().Single().Password);
        }

        [Fact]
        public void BulkEditAndSortTouchEachObject()
        {
            var objects = new List<RoyalBase> { Add<RoyalToDo>(_document, "b"), Add<RoyalCredential>(_document, "a"), Add<RoyalToDo>(_document, "c") };
            RoyalFolder sub = Add<RoyalFolder>(_document, "z");
            Add<RoyalToDo>(sub, "y");
            Add<RoyalToDo>(sub, "x");
            RoyalToDo container = (RoyalToDo)_store.CreateNewRoyalObjectByName("RoyalToDo");
            container.Description = "bulk";

            // Only Description and Status are written. The result (3, 6) matches three objects
            // times the two listed property names.
            Assert.Equal(Tuple.Create(3, 6), _store.BulkEdit(objects, container, new List<string> { "Description", "Status" }));
            // Names and order stay as they were, because Name is not one of the listed properties.
            Assert.Equal(new[] { "b", "a", "c" }, Names(objects));
            Assert.All(objects, o => Assert.Equal("bulk", o.Description));

            // The sort is by object type descending, then by name ascending. The expected order is
            // the one this argument produces for the document's children, including the folders
            // that come with a new document and the trashcan.
            _store.Sort(_document, new SortArgument(SortCriteria.ObjectType, SortDirection.Descending, SortCriteria.Name, SortDirection.Ascending, SortCriteria.None, SortDirection.Ascending, true));
            Assert.Equal(new[] { "a", "Connections", "Credentials", "Tasks", "z", "Trashcan", "b", "c" }, Names(_document.GetChildren(false, ObjectScopes.IncludeTrashcan)));
            // The sub folder's children also come back sorted by name, so the sort reached into
            // sub folders.
            Assert.Equal(new[] { "x", "y" }, Names(sub.GetChildren(false)));
            // Giving "a" the position 99 and calling Resort moves it to the end, so Resort orders
            // children by PositionNr.
            objects[1].PositionNr = 99;
            _document.Resort();
            Assert.Equal("a", _document.GetChildren(false).Last().Name);
        }

        [Fact]
        public void ObjectsAreFoundByIdNameTypeLinkAndConnectedState()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "Servers");
            RoyalRDSConnection first = Add<RoyalRDSConnection>(folder, "Same");
            RoyalSSHConnection second = Add<RoyalSSHConnection>(folder, "Same");
            Add<RoyalCredential>(folder, "Cred");
            RoyalLink link = Add<RoyalLink>(_document, "Link");
            link.LinkedObjectID = first.ID;
            _store.MoveToTrash(second);

            // The trashed connection is found only when the trashcan is included.
            Assert.Null(_store.GetObjectByID(second.ID));
            Assert.Same(second, _store.GetObjectByID(second.ID, ObjectScopes.IncludeTrashcan));
            // Of the two objects named "Same", name lookup returns the one that is not trashed.
            // The count of 2 needs the trashcan scope.
            Assert.Same(first, _store.GetObjectByName("Same"));
            Assert.Equal(2, _store.GetObjectsByName("Same", ObjectScopes.IncludeTrashcan).Count);
            Assert.Equal(new RoyalBase[] { first }, _store.GetObjectList<RoyalConnection>(ObjectScopes.ExcludeTrashcan));
            // With no scope given, GetObjectList counts the trashed connection too, while
            // GetConnectionCount counts only the one outside the trash.
            Assert.Equal((2, 1, 1), (_store.GetObjectList<RoyalConnection>().Count, _store.GetConnectionCount(), _store.GetCredentialCount()));
            Assert.Same(first, link.LinkedObject);
            Assert.Equal(new[] { link }, _store.GetLinksToObject(first));

            var raised = new List<string>();
            // Records the event order so one check covers both the connect event and the
            // disconnect event.
            _store.ObjectConnected += (sender, e) => raised.Add("on " + e.RoyalObject.Name);
            _store.ObjectDisconnected += (sender, e) => raised.Add("off " + e.RoyalObject.Name);
            int connections = 0, connected = 0;
            first.Connect();
            _store.GetConnectionAndConnectedCount(ref connections, ref connected);
            // Connecting a connection also marks its parent folder as connected.
            Assert.Equal((1, 1, true), (connections, connected, folder.IsConnected));
            first.Disconnect();
            // The ref counters are reset so the second reading starts from zero as the first did.
            connections = connected = 0;
            _store.GetConnectionAndConnectedCount(ref connections, ref connected);
            Assert.Equal((1, 0), (connections, connected));
            Assert.Equal(new[] { "on Same", "off Same" }, raised);
        }

        [Fact]
        public void DocumentsAreListedUnsavedAndSortedForDisplay()
        {
            DallaRex application = _store.CreateNewDocument(true);
            DallaRex a = _store.CreateNewDocument();
            a.Name = "a";
            // Every document is marked as saved, so the one folder added next is the only change.
            foreach (DallaRex document in _store.DallaRexs)
                document.UpdateSavedToDiskStatus();

            Add<RoyalFolder>(_document, "changed");

            Assert.Equal(new[] { _document }, _store.GetUnsavedDocuments());
            // For display, "a" comes before "Doc", and the application document comes last.
            Assert.Equal(new[] { a, _document, application }, _store.GetDocumentsSortedForDisplay());
        }

        [Theory]
        [InlineData("RoyalRDSConnection,RoyalSSHConnection", "RoyalConnection")]
        [InlineData("RoyalRDSConnection,RoyalRDSConnection", "RoyalRDSConnection")]
        [InlineData("RoyalFolder,RoyalRDSConnection,RoyalSSHConnection", "RoyalObject")]
        [InlineData("DallaRex,RoyalFolder", "RoyalFolder")]
        [InlineData("RoyalToDo,RoyalCredential", "RoyalBase")]
        public void CommonBaseClassIsTheLastSharedType(string typeNames, string expected)
        {
            // The method group creates one object for each name in the comma-separated list.
            List<RoyalBase> objects = typeNames.Split(',').Select(_store.CreateNewRoyalObjectByName).ToList();
            // The result is the most specific type all the objects share. For example, RDS with
            // SSH gives RoyalConnection, two RDS give RoyalRDSConnection, and a to-do with a
            // credential gives RoyalBase.
            Assert.Equal(expected, _store.GetCommonBaseClassName(objects));
        }

        /// <summary>
        /// Lists the context folder's direct children. A null context reaches GetChildren on null
        /// and throws NullReferenceException, which is what the failing case relies on.
        /// </summary>
        private class FolderRetriever : RoyalObjectDashboardItemRetrieverBase
        {
            public FolderRetriever(RoyalBase contextObject) : base(contextObject) { }

            protected override IEnumerable<RoyalBase> GetRoyalObjectList(RoyalBase contextObject) => ((RoyalFolder)contextObject).GetChildren(false);
        }

        [Fact]
        public void FolderObjectsBecomeDisplayRows()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "Servers");
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(folder, "Web");
            connection.URI = "web.example";
            connection.Description = "front";
            connection.CustomField1 = "rack 1";
            connection.CredentialMode = 2;
            connection.CredentialUsername = "admin";
            connection.CredentialPassword = "pw";
            Add<RoyalToDo>(Add<RoyalFolder>(folder, "Sub"), "Task");

            DisplayRow row = connection.GetDisplayRow();
            // Port reads "3389" although none was set, and ObjectType is shown as a display name,
            // not the type name.
            Assert.Equal(("Web", "web.example", "3389", "front", "Remote Desktop Connection"), (row.Name, row.URI, row.Port, row.Description, row.ObjectType));
            // Path joins the document name and the folder name with "/", and the flag columns read
            // "Yes" or "No".
            Assert.Equal(("Servers", "Doc/Servers", "admin", "Yes", "rack 1", connection.ID.ToString(), "No"), (row.ParentFolder, row.Path, row.UserName, row.HasPassword, row.CustomField1, row.ID, row.IsConnected));
            // True includes the nested "Task", false lists only direct children, and a limit of 2
            // stops before "Task" while keeping "Sub".
            Assert.Equal(new[] { "Web", "Sub", "Task" }, folder.FolderObjectsAsDisplayRowList(true).Select(r => r.Name));
            Assert.Equal(new[] { "Web", "Sub" }, folder.FolderObjectsAsDisplayRowList(false).Select(r => r.Name));
            Assert.Equal(new[] { "Web", "Sub" }, folder.FolderObjectsAsDisplayRowList(true, 2).Select(r => r.Name));
        }

        [Fact]
        public void DashboardRetrieverListsTheFoldersObjects()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "Servers");
            Add<RoyalRDSConnection>(folder, "One");
            Add<RoyalToDo>(folder, "Two");
            using (var retriever = new FolderRetriever(folder) { FilterObject = folder })
            {
                Assert.Equal(new[] { "One", "Two" }, retriever.Retrieve().DisplayRows.Select(r => r.Name));

                var done = new System.Threading.ManualResetEventSlim();
                RoyalObjectDashboardItemRetrieverEventArgs result = null;
                retriever.DataRetrieved += (sender, e) => { result = e; done.Set(); };
                // DataRetrieved is awaited through the reset event with a 10 second limit, so a
                // missing event fails the test instead of hanging it.
                retriever.RetrieveAsync();
                Assert.True(done.Wait(10000));
                // A successful retrieval reports no error and returns the filter object it was
                // given.
                Assert.Equal((null, folder), (result.Error, result.FilterObject));
                Assert.Equal(new[] { "One", "Two" }, result.Data.DisplayRows.Select(r => r.Name));
            }
            using (var failing = new FolderRetriever(null))
                Assert.Throws<NullReferenceException>(() => failing.Retrieve());
        }

        [Fact]
        public void SelectionInfoFlagsAMixedSelection()
        {
            RoyalFolder folder = Add<RoyalFolder>(_document, "F");
            RoyalRDSConnection connected = Add<RoyalRDSConnection>(folder, "On");
            RoyalSSHConnection idle = Add<RoyalSSHConnection>(folder, "Off");
            RoyalToDo open = Add<RoyalToDo>(folder, "Open");
            open.Status = (int)RoyalToDoStatusTypes.Open;
            RoyalToDo complete = Add<RoyalToDo>(folder, "Done");
            complete.Status = (int)RoyalToDoStatusTypes.Complete;
            connected.Connect();
            connected.Favorite = true;

            // The mix covers a connected connection that is a favorite, an idle connection, a
            // folder, one open to-do and one completed to-do.
            var info = new RoyalObjectSelectionInfo(new List<RoyalBase> { connected, idle, folder, open, complete });

            // Every "all", "no" and "single" flag is false for this mix. For example, NoFavorites
            // is false because of the favorite, and both to-do flags are false because there is
            // one to-do of each kind.
            Assert.Equal(
                (false, false, false, false, false, false, false, false),
                (info.IsSingleObject, info.AllSameType, info.AllConnections, info.AllFolders, info.AllFavorites, info.NoFavorites, info.AllToDosCompleted, info.NoToDosCompleted));
            Assert.Equal(
                (true, true, true, true, false, false),
                (info.AtLeastOneConnection, info.AtLeastOneConnectedConnection, info.AtLeastOneDisconnectedConnection, info.AtLeastOneToDo, info.AtLeastOneCredential, info.AtLeastOneDocument));

            // A single completed to-do makes AllToDosCompleted and NoFavorites true.
            info.Selection = new List<RoyalBase> { complete };
            Assert.Equal((true, true, false, true), (info.IsSingleObject, info.AllToDosCompleted, info.NoToDosCompleted, info.NoFavorites));
            // The trashcan and the document both count as folders, the trashcan counts as an
            // immutable folder, and a normal document is not an application document.
            info.Selection = new List<RoyalBase> { folder, _document.Trashcan, _document };
            Assert.Equal((true, true, true, false), (info.AllFolders, info.AtLeastOneImmutableFolder, info.AtLeastOneDocument, info.AtLeastOneApplicationDocument));
            // A document made with CreateNewDocument(true) sets AtLeastOneApplicationDocument.
            info.Selection = new List<RoyalBase> { _document, _store.CreateNewDocument(true) };
            Assert.True(info.AtLeastOneApplicationDocument);
        }
    }
}
