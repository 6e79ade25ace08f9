/*
 * Tests how tasks and credentials get linked to objects in a store. It covers parsing key
 * sequences into strokes, finding key sequence, pre-connect and post-disconnect tasks by ID or by
 * name, building a command task's clipboard string for each platform, assigning credentials to
 * each kind of object, and choosing web auto-fill settings. Each test builds new objects under one
 * folder through the base class's Add helper and sets mode, ID and name properties. It then checks
 * the link from both sides: the object's IsTaskAssigned or IsCredentialAssigned answer, and the
 * task's or credential's GetAssignedObjectList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TaltaBex.Utils;
using Xunit;

namespace TaltaBex.Tests
{
    public class TaskTests : StoreTests
    {
        private readonly RoyalFolder _folder;

        public TaskTests()
        {
            // xUnit creates a new instance for every test, so each test gets a new "Servers"
            // folder in a new document, and no objects or assignments carry over between tests.
            _folder = Add<RoyalFolder>(_store.CreateNewDocument(), "Servers");
        }

        // Key sequences.
        [Fact]
        public void KeySequenceSplitsIntoTextAndKeys()
        {
            // Each line break in the input becomes its own {ENTER} stroke. A "\r\n" pair gives one
            // {ENTER}, and a lone "\r" or "\n" also gives one each, so this input ends with three
            // {ENTER} strokes from line breaks besides the written one.
            List<RoyalKeyStroke> strokes = new RoyalKeyStrokeManager().ParseKeySequence("user\r\npass{TAB}{TAB}x{WAIT:100}{ENTER}\r{B}end\n");

            // "{B}end" stays one piece, so a braced token that is not a known key is kept together
            // with the text that follows it.
            Assert.Equal(new[] { "user", "{ENTER}", "pass", "{TAB}", "{TAB}", "x", "{WAIT:100}", "{ENTER}", "{ENTER}", "{B}end", "{ENTER}" },
                strokes.Select(s => s.RawValue));
            // Index 6 is "{WAIT:100}", the only stroke typed as a wait; index 9 is "{B}end", typed
            // as plain text.
            Assert.Equal(RoyalKeyStroke.KeyStrokeTypes.Wait, strokes[6].StrokeType);
            Assert.Equal(RoyalKeyStroke.KeyStrokeTypes.String, strokes[9].StrokeType);
        }

        [Theory]
        [InlineData(KeySequenceModes.TaskIdByID, true, true)]
        [InlineData(KeySequenceModes.TaskIdByName, true, true)]
        [InlineData(KeySequenceModes.TaskIdByIdHardcoded, true, false)]
        [InlineData(KeySequenceModes.TaskIdByID, false, false)]
        [InlineData(KeySequenceModes.Internal, true, false)]
        public void ConnectionUsesAKeySequenceTaskByIdOrName(KeySequenceModes mode, bool enabled, bool named)
        {
            RoyalKeySequenceTask task = Add<RoyalKeySequenceTask>(_folder, "Login");
            RoyalFolder parent = Add<RoyalFolder>(_folder, "Keyed");
            parent.KeySequenceEnabled = enabled;
            parent.KeySequenceMode = (int)mode;
            // Only TaskIdByName clears the ID, and only TaskIdByID clears the name. The hardcoded
            // and internal modes keep both, which shows that the mode alone picks what is used.
            parent.KeySequenceId = mode == KeySequenceModes.TaskIdByName ? Guid.Empty : task.ID;
            parent.KeySequenceName = mode == KeySequenceModes.TaskIdByID ? string.Empty : "Login";
            RoyalSSHConnection connection = Add<RoyalSSHConnection>(parent, "Server");
            // The connection has no key sequence settings of its own; it takes them from the
            // "Keyed" folder.
            connection.KeySequenceFromParent = true;
            // The hardcoded mode still counts as an assignment even though it reports no name.
            // Internal mode, or a disabled sequence, assigns nothing.
            bool assigned = enabled && mode != KeySequenceModes.Internal;

            // In TaskIdByID mode the stored name is empty, yet "Login" comes back, so the name is
            // looked up from the task ID.
            Assert.Equal(named ? "Login" : string.Empty, connection.EffectiveKeySequenceTaskName);
            Assert.Equal(assigned, connection.IsTaskAssigned(task));
            // The task lists both the folder that holds the setting and the connection that
            // inherits it. Sorting by name gives "Keyed" before "Server".
            Assert.Equal(assigned ? new RoyalBase[] { parent, connection } : new RoyalBase[0], task.GetAssignedObjectList().OrderBy(o => o.Name));
        }

        // Tasks.
        [Theory]
        [InlineData(Platforms.Windows, true, "cd \"C:\\Tools\" & \"run.exe\" -v")]
        [InlineData(Platforms.Windows, false, "\"run.exe\"")]
        [InlineData(Platforms.OSX, true, "cd /tmp; ls -la")]
        [InlineData(Platforms.OSX, false, "ls")]
        [InlineData(Platforms.Undefined, true, "")]
        public void CommandTaskClipboardStringPerPlatform(Platforms platform, bool full, string expected)
        {
            RoyalCommandTask task = Add<RoyalCommandTask>(_folder, "Run");
            task.CommandLine = "run.exe";
            task.CommandLineOSX = "ls";
            if (full)
            {
                task.WorkingDirectory = @"C:\Tools";
                task.Arguments = "-v";
                task.WorkingDirectoryOSX = "/tmp";
                task.ArgumentsOSX = "-la";
            }

            // On Windows the working directory and command are quoted and joined with "&". On OSX
            // nothing is quoted and the parts are joined with ";". The Undefined platform yields
            // an empty string even when all fields are set.
            Assert.Equal(expected, task.ToClipboardString(platform));
        }

        [Theory]
        [InlineData(true, TaskModes.TaskIdByID)]
        [InlineData(true, TaskModes.TaskIdByName)]
        [InlineData(false, TaskModes.TaskIdByID)]
        [InlineData(false, TaskModes.TaskIdByName)]
        public void ConnectAndDisconnectTasksByIdOrName(bool preConnect, TaskModes mode)
        {
            RoyalCommandTask task = Add<RoyalCommandTask>(_folder, "Prep");
            RoyalCommandTask other = Add<RoyalCommandTask>(_folder, "Other");
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(_folder, "Server");
            Guid id = mode == TaskModes.TaskIdByID ? task.ID : Guid.Empty;
            string name = mode == TaskModes.TaskIdByName ? "Prep" : string.Empty;
            if (preConnect)
            {
                connection.PreConnectTaskMode = (int)mode;
                connection.PreConnectTaskId = id;
                connection.PreConnectTaskName = name;
            }
            else
            {
                connection.PostDisconnectTaskMode = (int)mode;
                connection.PostDisconnectTaskId = id;
                connection.PostDisconnectTaskName = name;
            }

            Assert.True(connection.IsTaskAssigned(task));
            Assert.False(connection.IsTaskAssigned(other));
            // Only the slot that was set reports "Prep"; the other slot stays empty.
            Assert.Equal(preConnect ? ("Prep", "") : ("", "Prep"), (connection.EffectiveConnectTaskName, connection.EffectiveDisconnectTaskName));
            Assert.Equal(new RoyalBase[] { connection }, task.GetAssignedObjectList());
        }

        [Theory]
        [InlineData("RoyalRDSConnection", 3)]
        [InlineData("RoyalFolder", 3)]
        [InlineData("RoyalCommandTask", 3)]
        [InlineData("RoyalKeySequenceTask", 2)]
        [InlineData("RoyalManagementEndpoint", 2)]
        public void CredentialIsAssignedButATaskIsNot(string type, int mode)
        {
            RoyalCredential credential = Add<RoyalCredential>(_folder, "Admin");
            RoyalBase target = _store.CreateNewRoyalObjectByName(type);
            _folder.Add(target);
            RoyalCommandTask task = Add<RoyalCommandTask>(_folder, "Task");

            // AssignObject turns a task down but accepts a credential.
            Assert.False(target.AssignObject(task));
            Assert.True(target.AssignObject(credential));
            // Accepting a credential sets its mode to 3 for connections, folders and command
            // tasks, and to 2 for key sequence tasks and management endpoints. The endpoint keeps
            // this under a property with a different name.
            Assert.Equal(mode, target.GetPropertyValue<int>(type == "RoyalManagementEndpoint" ? "RoyalServerCredentialMode" : "CredentialMode"));
            Assert.True(target.IsCredentialAssigned(credential));
            Assert.Equal(credential.ID, target.GetEffectiveCredential().CredentialID);
            Assert.Equal(new[] { target }, credential.GetAssignedObjectList());
        }

        [Theory]
        [InlineData("RoyalRDSConnection", 1, true, true)]
        [InlineData("RoyalRDSConnection", 3, true, false)]
        [InlineData("RoyalRDSConnection", 4, false, true)]
        [InlineData("RoyalRDSConnection", 2, false, false)]
        [InlineData("RoyalFolder", 1, true, true)]
        [InlineData("RoyalFolder", 3, true, false)]
        [InlineData("RoyalFolder", 4, false, true)]
        [InlineData("RoyalCommandTask", 3, true, false)]
        [InlineData("RoyalCommandTask", 4, false, true)]
        [InlineData("RoyalCommandTask", 2, false, false)]
        [InlineData("RoyalKeySequenceTask", 2, true, false)]
        [InlineData("RoyalKeySequenceTask", 3, false, true)]
        [InlineData("RoyalKeySequenceTask", 4, false, false)]
        public void IsCredentialAssignedByModeForEachKind(string type, int mode, bool byId, bool byName)
        {
            RoyalCredential credential = Add<RoyalCredential>(_folder, "Admin");
            RoyalBase item = _store.CreateNewRoyalObjectByName(type);
            _folder.Add(item);
            // The values are set through the property name as strings, so the same code works for
            // every kind of object.
            item.SetPropertyValueByName("CredentialMode", mode.ToString());
            item.SetPropertyValueByName("CredentialId", credential.ID.ToString());
            Assert.Equal(byId, item.IsCredentialAssigned(credential));

            // With the ID cleared, only the name can match, so this second check tests name
            // matching alone. The table shows the mode numbers shift by one for key sequence
            // tasks: 2 is by ID and 3 by name there, while other kinds use 3 and 4, and mode 1
            // matches both ways.
            item.SetPropertyValueByName("CredentialId", Guid.Empty.ToString());
            item.SetPropertyValueByName("CredentialName", "Admin");
            Assert.Equal(byName, item.IsCredentialAssigned(credential));
        }

        [Fact]
        public void SecureGatewayReportsItsCredential()
        {
            RoyalCredential credential = Add<RoyalCredential>(_folder, "Admin");
            RoyalSecureGateway gateway = Add<RoyalSecureGateway>(_folder, "Gateway");
            // The gateway has no credential mode; setting its credential ID alone is enough to
            // link it.
            gateway.SecureGatewayCredentialID = credential.ID;

            Assert.True(gateway.IsCredentialAssigned(credential));
            Assert.Equal(new[] { gateway }, credential.GetAssignedObjectList());
        }

        // Web auto fill.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AutoFillComesFromTheConnectionOrItsInheritedCredential(bool own)
        {
            RoyalCredential credential = Add<RoyalCredential>(_folder, "Admin");
            // The blank entry is dropped, so only "user=#login" comes back when the credential
            // supplies the mapping.
            credential.AutoFillMapping = new[] { "user=#login", " " };
            credential.AutoFillDelay = 500;
            credential.RetryAutoFillUntilSuccess = true;
            RoyalFolder parent = Add<RoyalFolder>(_folder, "Sites");
            // The credential is assigned to the folder; the web connection gets it only through
            // CredentialFromParent.
            parent.AssignObject(credential);
            RoyalWebConnection web = Add<RoyalWebConnection>(parent, "Portal");
            web.CredentialFromParent = true;
            if (own)
            {
                web.AutoFillMappingX = new[] { "", "pass=#pw" };
                web.AutoFillDelay = 50;
            }

            // Once the connection has its own mapping and delay, no credential is reported as
            // used, and both out values come back null.
            string[] mappings = web.GetAutoFillMappings(out CredentialInfo info, out RoyalCredential used);

            Assert.Equal(own ? new[] { "pass=#pw" } : new[] { "user=#login" }, mappings);
            Assert.Same(own ? null : credential, used);
            Assert.Equal(own ? null : credential.ID, info?.CredentialID);
            Assert.Equal(own ? 50 : 500, web.GetAutoFillDelay());
            // Retrying only happens when the inherited credential supplies the settings; the
            // connection's own setting, left unset here, gives false.
            Assert.Equal(!own, web.GetRetryAutoFillUntilSuccess());
        }
    }
}
