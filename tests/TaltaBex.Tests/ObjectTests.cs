using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CytaTro.Document.DallaRex.Utils;
using CytaTro.Utils;
using Xunit;
using static TaltaBex.RoyalStore;

namespace TaltaBex.Tests
{
    public class ObjectTests : IDisposable
    {
        private readonly string _directory = Directory.CreateTempSubdirectory("taltabex").FullName;

        public void Dispose()
        {
            Directory.Delete(_directory, true);
        }

        private static RoyalFolder NewFolder(RoyalStore store, RoyalFolder parent, string name)
        {
            RoyalFolder folder = (RoyalFolder)store.CreateNewRoyalObjectByName("RoyalFolder");
            folder.Name = name;
            parent.Add(folder);
            return folder;
        }

        private static T NewObject<T>(RoyalFolder parent, string name) where T : RoyalBase
        {
            T obj = (T)parent.Store.CreateNewRoyalObjectByName(typeof(T).Name);
            obj.Name = name;
            parent.Add(obj);
            return obj;
        }

        private DallaRex SaveAndLoad(DallaRex document, int encryptionMode = 1)
        {
            string fileName = Path.Combine(_directory, Guid.NewGuid() + ".rtsz");
            document.Password = "pw";
            document.ChangeEncryptionMode(encryptionMode);
            document.Store.SaveDocument(document, fileName);
            return DocumentFileTests.NewStore().LoadDocument(fileName, "pw");
        }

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

        // job 1
        [Fact]
        public void EveryTypeNameMakesItsObjectWithDefaultsInAFolder()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            foreach (string typeName in TypeNames)
            {
                RoyalFolder folder = NewFolder(store, document, typeName);
                RoyalBase obj = store.CreateNewRoyalObjectByName(typeName);
                folder.Add(obj);

                Assert.Equal(typeName, obj.ObjectType);
                Assert.Equal(typeName, obj.KeyValueStoreGet(RoyalBase.RoyalObjectTypeKey));
                Assert.Same(obj, store.GetObjectByID(obj.ID, ObjectScopes.IncludeTrashcan));
                Assert.Equal(string.Empty, obj.Name);
                Assert.Equal("tester", obj.CreatedBy);
                Assert.Equal(typeName != "RoyalApplicationSetting", folder.GetChildren(false, ObjectScopes.IncludeTrashcan).Contains(obj));
                foreach (RoyalPropertyBase property in obj.RegisteredProperties.Values.Where(p => !obj.KeyValueStoreContainsKey(p.Name)))
                {
                    Assert.Equal(KeyValueStringConverter.ObjectToString(property.DefaultValue, property.Type), obj.GetPropertyValueByName(property.Name));
                }
            }
        }

        [Fact]
        public void UnknownTypeKeepsItsNameAndValuesThroughSaveAndLoad()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalBase unknown = store.CreateNewRoyalObjectByName("RoyalFutureThing");
            unknown.Name = "Future";
            unknown.KeyValueStoreSet("FutureKey", "kept");
            document.Add(unknown);

            foreach (int mode in new[] { 0, 1, 2 })
            {
                DallaRex loaded = SaveAndLoad(document, mode);
                RoyalBase back = loaded.Store.GetObjectByID(unknown.ID);
                Assert.Equal("RoyalFutureThing", back.KeyValueStoreGet(RoyalBase.RoyalObjectTypeKey));
                Assert.Equal("Future", back.Name);
                Assert.Equal("kept", back.KeyValueStoreGet("FutureKey"));
            }
        }

        // job 2
        [Fact]
        public void TypedPropertiesRoundTripByName()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalApplicationSetting settings = NewObject<RoyalApplicationSetting>(document, "Options");
            var values = new (RoyalBase Owner, string Name, string Value)[]
            {
                (settings, "Name", "Opts"),
                (settings, "PositionNr", "-7"),
                (settings, "ColorFromParent", "True"),
                (settings, "OverviewZoomLevel", "1.25"),
                (settings, "Created", "03/01/2020 14:05:00.000"),
                (settings, "ParentID", document.ID.ToString()),
                (settings, "CustomImageList", "{a\\{b};{c}"),
                (settings, "SortDefaultCriteria", "1;2;4;1;0;1;True"),
                (document, "SaveOption", "2"),
            };
            foreach (var (owner, name, value) in values)
            {
                Assert.True(owner.SetPropertyValueByName(name, value), name);
                Assert.Equal(value, owner.GetPropertyValueByName(name));
            }
            Assert.Equal(new[] { "a{b", "c" }, settings.CustomImageList);
            Assert.Equal(RoyalSaveOption.AlwaysMergeFileOnSave, document.SaveOption);
            Assert.Equal(1.25, settings.OverviewZoomLevel);
        }

        [Theory]
        [InlineData("PositionNr", "seven")]
        [InlineData("ParentID", "not-a-guid")]
        [InlineData("Created", "yesterday")]
        [InlineData("OverviewZoomLevel", "big")]
        [InlineData("NoSuchProperty", "x")]
        public void BadValueIsRefused(string name, string value)
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalApplicationSetting settings = NewObject<RoyalApplicationSetting>(document, "Options");
            Assert.False(settings.SetPropertyValueByName(name, value));
            Assert.False(document.SetPropertyValueByName("SaveOption", "Sometimes"));
        }

        [Fact]
        public void ModifiedStateFollowsChangesAndSaves()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "F");
            document.UpdateSavedToDiskStatus();
            Assert.False(document.IsModified());

            folder.Description = "changed";
            Assert.True(folder.IsModified());
            Assert.True(document.IsModified());
            folder.Description = string.Empty;
            Assert.False(folder.IsModified());

            folder.Description = "again";
            document.UpdateSavedToDiskStatus();
            Assert.False(document.IsModified());
            Assert.False(folder.IsModified());
        }

        [Fact]
        public void TemporaryModeLeavesSavedValuesUntouched()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "Saved");
            document.UpdateSavedToDiskStatus();

            folder.BeginTemporaryMode(true);
            folder.Name = "Temporary";
            Assert.Equal("Temporary", folder.Name);
            folder.EndTemporaryMode(true);

            Assert.Equal("Saved", folder.Name);
            Assert.Equal("Saved", folder.KeyValueStoreGet("Name"));
            Assert.False(folder.IsModified());
            Assert.Equal("Temp", folder.TemporaryGet(() => { folder.Name = "Temp"; return folder.Name; }));
            Assert.Equal("Saved", folder.Name);
        }

        [Fact]
        public void CustomPropertiesAndImagesSurviveSaveAndLoad()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalRDSConnection connection = NewObject<RoyalRDSConnection>(document, "Server");
            connection.CustomPropertiesList = new List<RoyalCustomProperty>
            {
                new RoyalCustomProperty { Type = "Text", ReplacementTokenString = "$Rack$", StringValue = "R1" },
                new RoyalCustomProperty { Type = "YesNo", ReplacementTokenString = "$Ok$", BooleanValue = true },
            };
            connection.SetCustomImages(new[] { new RoyalCustomImage("small", 16), new RoyalCustomImage("large", 32) });

            RoyalBase loaded = SaveAndLoad(document, 2).Store.GetObjectByID(connection.ID);

            Assert.Equal(new[] { "R1", string.Empty }, loaded.CustomPropertiesList.Select(p => p.StringValue));
            Assert.True(loaded.CustomPropertiesList[1].BooleanValue);
            Assert.Equal("$Rack$", loaded.CustomPropertiesList[0].ReplacementTokenString);
            Assert.Equal("large", loaded.GetCustomImage(32).ImageData);
            Assert.Equal("small", loaded.CustomImage);
            Assert.DoesNotContain("$Rack$", string.Join("", loaded.KeyValueStoreGetKeys().Select(loaded.KeyValueStoreGet)));
        }
    

        // job 3
        [Fact]
        public void ConnectionSetToInheritTakesItsFoldersValues()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "Servers");
            RoyalCommandTask task = NewObject<RoyalCommandTask>(document, "Ping");
            RoyalKeySequenceTask keys = NewObject<RoyalKeySequenceTask>(document, "Keys");
            RoyalSecureGateway gateway = NewObject<RoyalSecureGateway>(document, "Gate");
            folder.CredentialMode = 2;
            folder.CredentialUsername = @"EXAMPLE\folder";
            folder.CredentialPassword = "folder-pw";
            folder.CredentialKeyMode = 1;
            folder.CredentialKeyContent = new byte[] { 1, 2, 3 };
            folder.PreConnectTaskMode = (int)TaskModes.TaskIdByID;
            folder.PreConnectTaskId = task.ID;
            folder.PostDisconnectTaskMode = (int)TaskModes.TaskIdByName;
            folder.PostDisconnectTaskName = "Ping";
            folder.KeySequenceEnabled = true;
            folder.KeySequenceMode = (int)KeySequenceModes.TaskIdByID;
            folder.KeySequenceId = keys.ID;
            folder.SecureGatewayUsageMode = (int)GatewayUsageModes.Always;
            folder.SecureGatewayID = gateway.ID;
            RoyalSSHConnection connection = NewObject<RoyalSSHConnection>(folder, "Server");
            connection.CredentialMode = 2;
            connection.CredentialUsername = "own";

            connection.CredentialFromParent = true;
            connection.PreConnectTaskFromParent = true;
            connection.PostDisconnectTaskFromParent = true;
            connection.KeySequenceFromParent = true;
            connection.SecureGatewayFromParent = true;

            Assert.Equal(@"EXAMPLE\folder", connection.EffectiveUsername);
            Assert.Equal("folder-pw", connection.GetEffectiveCredential().Password);
            Assert.Equal(new byte[] { 1, 2, 3 }, connection.GetEffectiveCredential().KeyContent);
            Assert.Equal("Ping", connection.EffectiveConnectTaskName);
            Assert.Equal("Ping", connection.EffectiveDisconnectTaskName);
            Assert.Equal("Keys", connection.EffectiveKeySequenceTaskName);
            Assert.Equal("Gate", connection.EffectiveSecureGatewayName);
            Assert.True(connection.PropertyInheritsFromParent(connection.RegisteredProperties["CredentialPassword"]));
            Assert.True(connection.PropertyInheritsFromParent(connection.RegisteredProperties["SecureGatewayID"]));
            Assert.False(connection.PropertyInheritsFromParent(connection.RegisteredProperties["Name"]));

            connection.CredentialFromParent = false;
            Assert.Equal("own", connection.EffectiveUsername);
        }

        // job 4
        [Fact]
        public void ObjectsMoveWithinAndAcrossDocuments()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            document.Password = "one";
            document.ReEncryptPasswords();
            RoyalFolder source = NewFolder(store, document, "Source");
            RoyalFolder target = NewFolder(store, document, "Target");
            RoyalCredential a = NewObject<RoyalCredential>(target, "A");
            RoyalCredential b = NewObject<RoyalCredential>(target, "B");
            RoyalCredential moving = NewObject<RoyalCredential>(source, "Moving");
            moving.Password = "secret";

            Assert.True(store.MoveTo(new RoyalBase[] { moving }, target, a.ID));
            Assert.Equal(new[] { "A", "Moving", "B" }, target.GetChildren(false).Select(o => o.Name));
            Assert.True(store.MoveTo(new RoyalBase[] { moving }, target, Guid.Empty, a.ID));
            Assert.Equal(new[] { "Moving", "A", "B" }, target.GetChildren(false).Select(o => o.Name));
            Assert.Empty(source.GetChildren(false));

            DallaRex other = store.CreateNewDocument();
            other.Password = "two";
            other.ReEncryptPasswords();
            Guid oldId = moving.ID;
            Assert.True(store.MoveTo(new RoyalBase[] { moving }, other));
            Assert.Same(other, moving.GetDocument());
            Assert.NotEqual(oldId, moving.ID);
            Assert.True(document.IsObjectIdInDeletedHistory(oldId));
            Assert.Equal("secret", moving.Password);
            Assert.Equal("secret", SaveAndLoad(other).GetChildren(true).OfType<RoyalCredential>().Single().Password);
        }

        [Fact]
        public void MoveIsRefusedIntoItselfOrAChild()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "F");
            RoyalFolder child = NewFolder(store, folder, "C");
            RoyalFolder grandChild = NewFolder(store, child, "G");

            Assert.False(store.IsMoveToAllowed(folder, folder));
            Assert.False(store.IsMoveToAllowed(folder, grandChild));
            Assert.False(store.IsMoveToAllowed(folder, null));
            Assert.False(store.IsMoveToAllowed(document, folder));
            Assert.True(store.IsMoveToAllowed(grandChild, folder));
            store.MoveTo(new RoyalBase[] { folder }, child);
            Assert.Same(document, folder.GetParent());
        }

        [Fact]
        public void MoveUpAndDownSwapNeighbours()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "F");
            RoyalToDo a = NewObject<RoyalToDo>(folder, "A");
            RoyalToDo b = NewObject<RoyalToDo>(folder, "B");
            RoyalToDo c = NewObject<RoyalToDo>(folder, "C");

            store.MoveUp(c);
            Assert.Equal(new[] { "A", "C", "B" }, folder.GetChildren(false).Select(o => o.Name));
            store.MoveUp(a);
            store.MoveDown(a);
            Assert.Equal(new[] { "C", "A", "B" }, folder.GetChildren(false).Select(o => o.Name));
            store.MoveDown(b);
            Assert.Equal(new[] { "C", "A", "B" }, folder.GetChildren(false).Select(o => o.Name));
            Assert.Equal(new[] { 2, 4, 6 }, folder.GetChildren(false).Select(o => o.PositionNr));
        }

        [Fact]
        public void TrashAndDeleteRecordTheObjects()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "F");
            RoyalFolder sub = NewFolder(store, folder, "Sub");
            RoyalToDo kept = NewObject<RoyalToDo>(sub, "Kept");
            RoyalToDo old = NewObject<RoyalToDo>(document, "Old");
            RoyalToDo gone = NewObject<RoyalToDo>(document, "Gone");
            document.DeletedObjectRetention = 30;

            Assert.True(store.MoveToTrash(old));
            Assert.True(store.MoveToTrash(folder));
            Assert.True(kept.IsInTrash());
            Assert.Null(store.GetObjectByID(kept.ID));
            old.Modified = DateTime.Now.AddDays(-31);

            document.Trashcan.TakeOutTheTrash();
            Assert.Equal(new[] { "Kept" }, document.Trashcan.GetChildren(false, ObjectScopes.IncludeTrashcan).Select(o => o.Name));
            Assert.True(document.IsObjectIdInDeletedHistory(old.ID));
            Assert.True(document.IsObjectIdInDeletedHistory(folder.ID));

            document.Trashcan.PurgeTrash();
            Assert.Empty(document.Trashcan.GetChildren(false, ObjectScopes.IncludeTrashcan));
            Assert.True(document.IsObjectIdInDeletedHistory(kept.ID));

            store.DeleteRoyalObject(gone);
            Assert.Null(store.GetObjectByID(gone.ID, ObjectScopes.IncludeTrashcan));
            Assert.Contains(gone.ID.ToString(), document.DeletedObjectHistory);
        }

        [Fact]
        public void DuplicatedFolderHasNewIdsAndTheSameValues()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "F");
            folder.Description = "desc";
            RoyalFolder sub = NewFolder(store, folder, "Sub");
            RoyalCredential credential = NewObject<RoyalCredential>(sub, "Cred");
            credential.Password = "pw";
            NewObject<RoyalToDo>(folder, "ToDo");

            RoyalFolder copy = (RoyalFolder)folder.DuplicateObject();
            store.MoveTo(new RoyalBase[] { copy }, document);

            Assert.NotEqual(folder.ID, copy.ID);
            Assert.Equal("desc", copy.Description);
            Assert.Equal(folder.GetChildren(true).Select(o => (o.Name, o.ObjectType)), copy.GetChildren(true).Select(o => (o.Name, o.ObjectType)));
            Assert.Empty(folder.GetChildren(true).Select(o => o.ID).Intersect(copy.GetChildren(true).Select(o => o.ID)));
            Assert.Equal("pw", copy.GetChildren(true).OfType<RoyalCredential>().Single().Password);
            Assert.Same(copy, copy.GetChildren(false).OfType<RoyalFolder>().Single().GetParent());
        }

        [Fact]
        public void BulkEditCountsObjectsAndProperties()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            var objects = new List<RoyalBase> { NewObject<RoyalToDo>(document, "A"), NewObject<RoyalToDo>(document, "B"), NewObject<RoyalToDo>(document, "C") };
            RoyalToDo container = (RoyalToDo)store.CreateNewRoyalObjectByName("RoyalToDo");
            container.Description = "bulk";

            Tuple<int, int> counts = store.BulkEdit(objects, container, new List<string> { "Description", "Status" });

            Assert.Equal(Tuple.Create(3, 6), counts);
            Assert.All(objects, o => Assert.Equal("bulk", o.Description));
            Assert.Equal(new[] { "A", "B", "C" }, objects.Select(o => o.Name));
        }

        [Fact]
        public void SortOrdersByTwoCriteriaIntoSubFolders()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "F");
            NewObject<RoyalToDo>(folder, "b");
            NewFolder(store, folder, "z");
            NewObject<RoyalCredential>(folder, "a");
            RoyalFolder sub = (RoyalFolder)folder.GetChildren(false).Single(o => o.Name == "z");
            NewObject<RoyalToDo>(sub, "y");
            NewObject<RoyalToDo>(sub, "x");
            var argument = new SortArgument(SortCriteria.ObjectType, SortDirection.Descending, SortCriteria.Name, SortDirection.Ascending, SortCriteria.None, SortDirection.Ascending, true);

            store.Sort(folder, argument);

            Assert.Equal(new[] { "a", "z", "b" }, folder.GetChildren(false).Select(o => o.Name));
            Assert.Equal(new[] { "x", "y" }, sub.GetChildren(false).Select(o => o.Name));
            folder.GetChildren(false)[0].PositionNr = 99;
            folder.Resort();
            Assert.Equal(new[] { "z", "b", "a" }, folder.GetChildren(false).Select(o => o.Name));
        }

        // job 5
        [Fact]
        public void ObjectsAreFoundByIdNameTypeAndLink()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            document.Name = "B";
            RoyalFolder folder = NewFolder(store, document, "Servers");
            RoyalRDSConnection first = NewObject<RoyalRDSConnection>(folder, "Same");
            RoyalSSHConnection second = NewObject<RoyalSSHConnection>(folder, "Same");
            RoyalCredential credential = NewObject<RoyalCredential>(folder, "Cred");
            RoyalLink link = NewObject<RoyalLink>(document, "Link");
            link.LinkedObjectID = first.ID;
            store.MoveToTrash(second);

            Assert.Null(store.GetObjectByID(second.ID));
            Assert.Same(second, store.GetObjectByID(second.ID, ObjectScopes.IncludeTrashcan));
            Assert.Same(first, store.GetObjectByName("Same"));
            Assert.Equal(2, store.GetObjectsByName("Same", ObjectScopes.IncludeTrashcan).Count);
            Assert.Equal(new RoyalBase[] { first }, store.GetObjectList<RoyalConnection>(ObjectScopes.ExcludeTrashcan));
            Assert.Equal(2, store.GetObjectList<RoyalConnection>().Count);
            Assert.Equal(1, store.GetConnectionCount());
            Assert.Equal(1, store.GetCredentialCount());
            Assert.Same(first, link.LinkedObject);
            Assert.Equal(new[] { link }, store.GetLinksToObject(first));
            Assert.Equal(new[] { link }, first.GetLinks());

            var raised = new List<string>();
            store.ObjectConnected += (sender, e) => raised.Add("on " + e.RoyalObject.Name);
            store.ObjectDisconnected += (sender, e) => raised.Add("off " + e.RoyalObject.Name);
            first.Connect();
            int connections = 0, connected = 0;
            store.GetConnectionAndConnectedCount(ref connections, ref connected);
            Assert.Equal((1, 1), (connections, connected));
            Assert.True(folder.IsConnected);
            first.Disconnect();
            connections = connected = 0;
            store.GetConnectionAndConnectedCount(ref connections, ref connected);
            Assert.Equal((1, 0), (connections, connected));
            Assert.Equal(new[] { "on Same", "off Same" }, raised);
        }

        [Fact]
        public void DocumentsAreListedUnsavedAndSortedForDisplay()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex application = store.CreateNewDocument(true);
            DallaRex b = store.CreateNewDocument();
            b.Name = "b";
            DallaRex a = store.CreateNewDocument();
            a.Name = "a";
            foreach (DallaRex document in store.DallaRexs)
                document.UpdateSavedToDiskStatus();

            NewFolder(store, b, "changed");

            Assert.Equal(new[] { b }, store.GetUnsavedDocuments());
            Assert.Equal(new[] { a, b, application }, store.GetDocumentsSortedForDisplay());
        }

        [Theory]
        [InlineData("RoyalRDSConnection,RoyalSSHConnection", "RoyalConnection")]
        [InlineData("RoyalRDSConnection,RoyalRDSConnection", "RoyalRDSConnection")]
        [InlineData("RoyalFolder,RoyalRDSConnection", "RoyalObject")]
        [InlineData("DallaRex,RoyalFolder", "RoyalFolder")]
        [InlineData("RoyalToDo,RoyalCredential", "RoyalBase")]
        public void CommonBaseClassIsTheLastSharedType(string typeNames, string expected)
        {
            RoyalStore store = DocumentFileTests.NewStore();
            List<RoyalBase> objects = typeNames.Split(',').Select(store.CreateNewRoyalObjectByName).ToList();
            Assert.Equal(expected, store.GetCommonBaseClassName(objects));
        }

        // job 6
        private class FolderRetriever : RoyalObjectDashboardItemRetrieverBase
        {
            public FolderRetriever(RoyalBase contextObject) : base(contextObject) { }

            protected override IEnumerable<RoyalBase> GetRoyalObjectList(RoyalBase contextObject)
            {
                return ((RoyalFolder)contextObject).GetChildren(false);
            }
        }

        [Fact]
        public void FolderObjectsBecomeDisplayRows()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument(true, true);
            document.Name = "Doc";
            RoyalFolder folder = NewFolder(store, document, "Servers");
            RoyalRDSConnection connection = NewObject<RoyalRDSConnection>(folder, "Web");
            connection.URI = "web.example";
            connection.Description = "front";
            connection.CustomField1 = "rack 1";
            connection.CredentialMode = 2;
            connection.CredentialUsername = "admin";
            connection.CredentialPassword = "pw";
            RoyalFolder sub = NewFolder(store, folder, "Sub");
            NewObject<RoyalToDo>(sub, "Task");

            DisplayRow row = connection.GetDisplayRow();
            Assert.Equal(("Web", "web.example", "3389", "front", "Remote Desktop Connection"), (row.Name, row.URI, row.Port, row.Description, row.ObjectType));
            Assert.Equal(("Servers", "Doc/Servers", "admin", "Yes", "rack 1", connection.ID.ToString(), "No"), (row.ParentFolder, row.Path, row.UserName, row.HasPassword, row.CustomField1, row.ID, row.IsConnected));

            Assert.Equal(new[] { "Web", "Sub", "Task" }, folder.FolderObjectsAsDisplayRowList(true).Select(r => r.Name));
            Assert.Equal(new[] { "Web", "Sub" }, folder.FolderObjectsAsDisplayRowList(false).Select(r => r.Name));
            Assert.Equal(new[] { "Web", "Sub" }, folder.FolderObjectsAsDisplayRowList(true, 2).Select(r => r.Name));
        }

        [Fact]
        public void DashboardRetrieverListsTheFoldersObjects()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "Servers");
            NewObject<RoyalRDSConnection>(folder, "One");
            NewObject<RoyalToDo>(folder, "Two");
            using (var retriever = new FolderRetriever(folder))
            {
                Assert.Equal(new[] { "One", "Two" }, retriever.Retrieve().DisplayRows.Select(r => r.Name));

                var done = new System.Threading.ManualResetEventSlim();
                RoyalObjectDashboardItemRetrieverEventArgs result = null;
                retriever.DataRetrieved += (sender, e) => { result = e; done.Set(); };
                retriever.FilterObject = folder;
                retriever.RetrieveAsync();
                Assert.True(done.Wait(10000));
                Assert.Null(result.Error);
                Assert.Same(folder, result.FilterObject);
                Assert.Equal(new[] { "One", "Two" }, result.Data.DisplayRows.Select(r => r.Name));
            }
            using (var failing = new FolderRetriever(null))
            {
                Assert.Throws<NullReferenceException>(() => failing.Retrieve());
            }
        }

        // job 7
        [Fact]
        public void SelectionInfoFlagsAMixedSelection()
        {
            RoyalStore store = DocumentFileTests.NewStore();
            DallaRex document = store.CreateNewDocument();
            RoyalFolder folder = NewFolder(store, document, "F");
            RoyalRDSConnection connected = NewObject<RoyalRDSConnection>(folder, "On");
            RoyalSSHConnection idle = NewObject<RoyalSSHConnection>(folder, "Off");
            RoyalToDo open = NewObject<RoyalToDo>(folder, "Open");
            open.Status = (int)RoyalToDoStatusTypes.Open;
            RoyalToDo complete = NewObject<RoyalToDo>(folder, "Done");
            complete.Status = (int)RoyalToDoStatusTypes.Complete;
            connected.Connect();
            connected.Favorite = true;

            var info = new RoyalObjectSelectionInfo(new List<RoyalBase> { connected, idle, folder, open, complete });

            Assert.Equal(
                (false, false, false, false, false, false, false, false),
                (info.IsSingleObject, info.AllSameType, info.AllConnections, info.AllFolders, info.AllFavorites, info.NoFavorites, info.AllToDosCompleted, info.NoToDosCompleted));
            Assert.Equal(
                (true, true, true, true, false, false, false),
                (info.AtLeastOneConnection, info.AtLeastOneConnectedConnection, info.AtLeastOneDisconnectedConnection, info.AtLeastOneToDo, info.AtLeastOneCredential, info.AtLeastOneDocument, info.AtLeastOneImmutableFolder));

            info.Selection = new List<RoyalBase> { complete };
            Assert.Equal((true, true, false, true), (info.IsSingleObject, info.AllToDosCompleted, info.NoToDosCompleted, info.NoFavorites));
            info.Selection = new List<RoyalBase> { folder, document.Trashcan, document };
            Assert.Equal((true, true, true, false), (info.AllFolders, info.AtLeastOneImmutableFolder, info.AtLeastOneDocument, info.AtLeastOneApplicationDocument));
        }
    }
}
