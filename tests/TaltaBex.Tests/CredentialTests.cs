/*
 * Tests credential resolution, replacement tokens, duplicate naming and ad hoc connection creation
 * against a store. Each test builds objects under a folder in a new document, sets credential,
 * gateway or token fields on them, and then asserts the resulting CredentialInfo, resolved string
 * or created connection. Credential prompts are observed through the store's MultipleCredentials
 * event: the handler records its arguments and then picks a credential or types one. Token
 * resolution is observed through the callbacks passed to ResolveTokens, one that can cancel a
 * token and one that receives the resolver message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CytaTro.Utils;
using TaltaBex.Stubs;
using TaltaBex.Utils;
using Xunit;

namespace TaltaBex.Tests
{
    public class CredentialTests : StoreTests
    {
        /// <summary>
        /// Tokens that reveal a secret carry this policy name in their token data, and the before
        /// callback in SecretTokensCarryTheNoRevealPolicy cancels on it.
        /// </summary>
        private const string NoReveal = "DoNotAllowRevealPasswords";
        /// <summary>
        /// Most objects in these tests are created here. Tests that need a second, separate
        /// document create it themselves.
        /// </summary>
        private readonly RoyalFolder _folder;

        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own "Servers" folder.
        /// </summary>
        public CredentialTests()
        {
            _folder = Add<RoyalFolder>(_store.CreateNewDocument(), "Servers");
        }

        /// <summary>
        /// Creates an object by type name, so one theory can cover several kinds. The cast throws
        /// if that type is not a RoyalObject.
        /// </summary>
        private RoyalObject Add(string type, RoyalFolder parent)
        {
            RoyalObject item = (RoyalObject)_store.CreateNewRoyalObjectByName(type);
            // The object is named after its type, so name searches in these tests never hit it by
            // accident.
            item.Name = type;
            parent.Add(item);
            return item;
        }

        /// <summary>
        /// The default user includes a domain so that the tests can see the domain being stripped.
        /// Assertions rely on the fixed password "s3cret".
        /// </summary>
        private RoyalCredential Credential(string name, string user = @"EXAMPLE\admin")
        {
            RoyalCredential credential = Add<RoyalCredential>(_folder, name);
            credential.UserName = user;
            credential.Password = "s3cret";
            return credential;
        }

        /// <summary>
        /// Packs the three compared fields into a tuple. Tuples compare by value, so one
        /// Assert.Equal checks all three at once.
        /// </summary>
        private static (string, string, Guid) Of(CredentialInfo info)
        {
            return (info.Username, info.Password, info.CredentialID);
        }

        // Each credential mode of each kind GetEffectiveCredential branches on.
        [Theory]
        [InlineData("RoyalSSHConnection")]
        [InlineData("RoyalFileTransferConnection")]
        [InlineData("RoyalRDSConnection")]
        [InlineData("RoyalFolder")]
        public void EffectiveCredentialFollowsEachModeOfEachKind(string type)
        {
            // Modes 2, 3 and 4 should give own values with an empty ID, the credential found by
            // ID, and the credential found by name.
            RoyalCredential credential = Credential("Admin");
            RoyalObject item = Add(type, _folder);
            item.CredentialMode = 2;
            item.CredentialUsername = "own";
            item.CredentialPassword = "pw";
            Assert.Equal(("own", "pw", Guid.Empty), Of(item.GetEffectiveCredential()));

            item.CredentialMode = 3;
            item.CredentialId = credential.ID;
            Assert.Equal((@"EXAMPLE\admin", "s3cret", credential.ID), Of(item.GetEffectiveCredential()));

            item.CredentialMode = 4;
            item.CredentialName = "Admin";
            Assert.Equal((@"EXAMPLE\admin", "s3cret", credential.ID), Of(item.GetEffectiveCredential()));

            // A folder cannot test inheritance as the child, so an RDS connection takes its place.
            // The child sits in a new folder set to mode 3, and CredentialFromParent makes it
            // inherit that folder's resolution.
            RoyalObject child = Add(type == "RoyalFolder" ? "RoyalRDSConnection" : type, (RoyalFolder)Add("RoyalFolder", _folder));
            child.GetParent().CredentialMode = 3;
            child.GetParent().CredentialId = credential.ID;
            child.CredentialFromParent = true;
            Assert.Equal((@"EXAMPLE\admin", "s3cret", credential.ID), Of(child.GetEffectiveCredential()));
        }

        [Theory]
        [InlineData("RoyalSSHConnection")]
        [InlineData("RoyalFileTransferConnection")]
        public void OwnKeyFileAndPassphraseFallBackToTheConnections(string type)
        {
            // In mode 2 with an empty credential key file, the result falls back to the
            // connection's PrivateKeyPath and Passphrase. These are set by name because the file
            // transfer type is only known as RoyalConnection here.
            RoyalConnection connection = (RoyalConnection)Add(type, _folder);
            connection.CredentialMode = 2;
            connection.SetPropertyValueByName("PrivateKeyPath", "/keys/id");
            connection.SetPropertyValueByName("Passphrase", "phrase");
            CredentialInfo info = connection.GetEffectiveCredential();
            Assert.Equal(("/keys/id", null, "phrase"), (info.Keyfile, info.KeyContent, info.Passphrase));

            // Once key mode 1 supplies key content, the key file comes out empty and the bytes are
            // used instead. The passphrase still comes from the fallback because
            // CredentialPassphrase stays empty.
            connection.CredentialKeyFile = "/keys/own";
            connection.CredentialKeyMode = 1;
            connection.CredentialKeyContent = new byte[] { 1, 2 };
            info = connection.GetEffectiveCredential();
            Assert.Equal((string.Empty, "phrase"), (info.Keyfile, info.Passphrase));
            Assert.Equal(new byte[] { 1, 2 }, info.KeyContent);
        }

        [Fact]
        public void InheritedOwnValuesKeepTheParentsKeyContent()
        {
            // The parent holds its key as content in mode 2. The child inheriting it should get
            // that content and an empty key file.
            RoyalFolder parent = Add<RoyalFolder>(_folder, "Keyed");
            parent.CredentialMode = 2;
            parent.CredentialUsername = "root";
            parent.CredentialKeyMode = 1;
            parent.CredentialKeyContent = new byte[] { 7 };
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(parent, "Server");
            connection.CredentialFromParent = true;

            CredentialInfo info = connection.GetEffectiveCredential();

            Assert.Equal(("root", string.Empty), (info.Username, info.Keyfile));
            Assert.Equal(new byte[] { 7 }, info.KeyContent);
        }

        [Theory]
        [InlineData("Missing", false, PromptReasons.NoCredFound, 0)]
        [InlineData("Admin", true, PromptReasons.Forced, 1)]
        [InlineData("Twice", false, PromptReasons.MultipleCredsFound, 2)]
        public void NameSearchAsksTheHandlerAndOmitsTheDomainOfItsPick(string name, bool force, PromptReasons reason, int candidates)
        {
            // Three cases. "Missing" matches nothing, which gives NoCredFound with 0 candidates.
            // "Admin" matches once but the lookup is forced, which gives Forced with 1 candidate.
            // "Twice" matches two credentials, which gives MultipleCredsFound with 2 candidates.
            RoyalCredential admin = Credential("Admin");
            Credential("Twice");
            Credential("Twice");
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(_folder, "Server");
            connection.CredentialOmitDomain = true;
            connection.CredentialMode = 4;
            connection.CredentialName = name;
            RoyalEventArgs asked = null;
            // If the handler were never raised, asked would stay null and the assertions would
            // throw. In every case the handler returns admin, whose user loses its "EXAMPLE\" part
            // because CredentialOmitDomain is set.
            _store.MultipleCredentials += (s, e) => { asked = e; e.SelectedCredential = admin.ID; };

            CredentialInfo info = connection.GetEffectiveCredential(force);

            Assert.Equal(reason, asked.PromptReason);
            Assert.Equal(candidates, asked.CredentialIDs.Count);
            Assert.Equal(("admin", "s3cret", admin.ID), Of(info));
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void HandlerMayCancelOrTypeAUser(bool cancel)
        {
            RoyalCommandTask task = Add<RoyalCommandTask>(_folder, "Task");
            task.CredentialMode = 4;
            task.CredentialName = "Missing";
            // The handler sets both Cancel and a typed user. The expected result shows that
            // cancelling discards the typed values: Canceled is true and both fields are empty.
            _store.MultipleCredentials += (s, e) => { e.Cancel = cancel; e.SelectedUsername = "typed"; e.SelectedPassword = "pw"; };

            CredentialInfo info = task.GetEffectiveCredential();

            Assert.Equal(cancel, info.Canceled);
            Assert.Equal(cancel ? (string.Empty, string.Empty) : ("typed", "pw"), (info.Username, info.Password));
        }

        [Fact]
        public void TrashedCredentialByIdGivesEmptyValuesWithoutAsking()
        {
            RoyalCredential credential = Credential("Admin");
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(_folder, "Server");
            // After assignment the connection refers to the credential by ID. Once that credential
            // is moved to the trash, it should resolve to empty values.
            connection.AssignObject(credential);
            _store.MoveToTrash(credential);
            // The handler throws, so the test fails if resolving the trashed reference raises a
            // prompt.
            _store.MultipleCredentials += (s, e) => throw new InvalidOperationException();

            Assert.Equal((string.Empty, string.Empty, Guid.Empty), Of(connection.GetEffectiveCredential()));
        }

        [Theory]
        [InlineData(1)]
        [InlineData(2)]
        [InlineData(3)]
        public void SecureGatewayCredentialOfAConnectionAndOfAnEndpoint(int mode)
        {
            // The gateway and the endpoint get identical own values, ID and name, so every mode
            // yields the same user and password. Only the credential ID differs: it is empty in
            // mode 1 because own values carry none.
            RoyalCredential credential = Credential("Gate", "gateuser");
            RoyalSecureGateway gateway = Add<RoyalSecureGateway>(_folder, "Gateway");
            RoyalManagementEndpoint endpoint = Add<RoyalManagementEndpoint>(_folder, "Endpoint");
            foreach (RoyalGatewayBase g in new RoyalGatewayBase[] { gateway, endpoint })
            {
                g.SecureGatewayCredentialMode = mode;
                g.SecureGatewayUsername = "gateuser";
                g.SecureGatewayPassword = "s3cret";
                g.SecureGatewayCredentialID = credential.ID;
                g.SecureGatewayCredentialName = "Gate";
            }
            // The connection reaches the gateway through its parent folder. Reading
            // SecureGatewayID with SecureGatewayFromParent set is expected to return the folder's
            // gateway ID.
            RoyalFolder parent = Add<RoyalFolder>(_folder, "Behind");
            parent.SecureGatewayID = gateway.ID;
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(parent, "Server");
            connection.SecureGatewayFromParent = true;
            Guid id = mode == 1 ? Guid.Empty : credential.ID;

            RoyalSecureGateway used = (RoyalSecureGateway)_store.GetObjectByID(connection.SecureGatewayID);

            Assert.Equal(("gateuser", "s3cret", id), Of(used.GetEffectiveCredential()));
            Assert.Equal(("gateuser", "s3cret", id), Of(endpoint.GetEffectiveSecureGatewayCredential()));
        }

        // Tokens.
        [Theory]
        [InlineData(@"EXAMPLE\admin", "EXAMPLE")]
        [InlineData("admin@example.com", "example.com")]
        public void TokensResolveFromTheConnection(string user, string domain)
        {
            // The domain is taken from before a backslash or after an at sign. Both forms strip
            // down to "admin".
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(_folder, "Server");
            connection.URI = "host1";
            connection.CredentialMode = 2;
            connection.CredentialUsername = user;
            connection.CredentialPassword = "pw";
            connection.CustomField1 = "rack 4";
            connection.CustomPropertiesList = new List<RoyalCustomProperty>
            {
                new RoyalCustomProperty { Type = "String", ReplacementTokenString = "Site", StringValue = "Berlin" },
                new RoyalCustomProperty { Type = "Boolean", ReplacementTokenString = "Live", BooleanValue = true },
            };

            string resolved = "$URI$|$EffectiveUsername$|$EffectiveUserdomain$|$EffectiveUsernameWithoutDomain$|$EffectivePassword$|$CustomField1$|$CustomProperty.Site$|$CustomProperty.Live$|$NoSuchToken$"
                .ResolveTokens(connection);

            // A Boolean custom property renders as "Yes", and an unknown token stays in the text
            // unchanged.
            Assert.Equal($"host1|{user}|{domain}|admin|pw|rack 4|Berlin|Yes|$NoSuchToken$", resolved);
            // Omitting the domain changes both the token and the effective credential itself.
            connection.CredentialOmitDomain = true;
            Assert.Equal(("admin", "admin"), ("$EffectiveUsername$".ResolveTokens(connection), connection.GetEffectiveCredential().Username));
        }

        [Theory]
        [InlineData("$EffectivePassword$")]
        [InlineData("$CredentialPassword$")]
        [InlineData("$CustomField11$")]
        [InlineData("$CustomProperty.Pin$")]
        public void SecretTokensCarryTheNoRevealPolicy(string token)
        {
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(_folder, "Server");
            connection.CredentialMode = 2;
            connection.CredentialPassword = "secret";
            connection.CustomField11 = "secret";
            connection.CustomPropertiesList = new List<RoyalCustomProperty> { new RoyalCustomProperty { Type = "Protected", ReplacementTokenString = "Pin", StringValue = "secret" } };

            // With no callback, all four secret tokens resolve, whether they come from the
            // credential, a protected custom field or a protected custom property.
            Assert.Equal("secret", token.ResolveTokens(connection));
            // When the before callback cancels every token carrying the no-reveal policy, each
            // token is left as literal text.
            Assert.Equal(token, token.ResolveTokens(connection, beforeAction: (s, e) => e.Cancel = e.TokenData.PolicyName == NoReveal));
        }

        [Fact]
        public void ThisTokensResolveAgainstTheThisObjectAndItsCredential()
        {
            RoyalRDSConnection context = Add<RoyalRDSConnection>(_folder, "Context");
            context.URI = "ctx";
            RoyalRDSConnection self = Add<RoyalRDSConnection>(_folder, "Self");
            self.URI = "self";
            CredentialInfo contextUser = new CredentialInfo(@"D\ctxuser", "p1", string.Empty, string.Empty, Guid.Empty);
            CredentialInfo selfUser = new CredentialInfo("selfuser@d", "p2", string.Empty, string.Empty, Guid.Empty);

            // Plain tokens resolve against the first object and credential, and $this.$ tokens
            // against the second pair. The given CredentialInfo values are used instead of the
            // connections' own settings.
            string resolved = "$URI$ $this.URI$ $EffectiveUsername$ $this.EffectiveUsernameWithoutDomain$"
                .ResolveTokens(context, contextUser, self, selfUser);

            Assert.Equal(@"ctx self D\ctxuser selfuser", resolved);
        }

        [Fact]
        public void UnknownAndDuplicateTokensAreReported()
        {
            RoyalRDSConnection connection = Add<RoyalRDSConnection>(_folder, "Server");
            connection.CustomPropertiesList = new List<RoyalCustomProperty> { new RoyalCustomProperty { Type = "String", ReplacementTokenString = "Site", StringValue = "Berlin" } };
            string report = null;

            // A duplicate token still resolves at each place it appears. The report only lists it,
            // under a fixed heading, next to the unknown names.
            string resolved = "$CustomProperty.Site$ $CustomProperty.Site$ $Nope$ $CustomProperty.Gone$"
                .ResolveTokens(connection, null, (s, e) => report = e.ResolverMessage);

            Assert.Equal("Berlin Berlin $Nope$ $CustomProperty.Gone$", resolved);
            Assert.Contains("Nope", report);
            Assert.Contains("CustomProperty.Gone", report);
            Assert.Contains("There were duplicate tokens during resolution:" + Environment.NewLine + "CustomProperty.Site", report);
        }

        [Theory]
        [InlineData("Other", 0, "Other")]
        [InlineData("Server", 0, "Server - Duplicate")]
        [InlineData("Server", 1, "Server - Duplicate 2")]
        [InlineData("Server", 2, "Server - Duplicate 3")]
        [InlineData("Server - Duplicate 2", 2, "Server - Duplicate 3")]
        public void FindDuplicateNameCountsUpInTheFolder(string name, int duplicates, string expected)
        {
            // The name in use is "Server", plus the first one or two suffixed names when
            // duplicates is 1 or 2.
            Add<RoyalRDSConnection>(_folder, "Server");
            foreach (string taken in new[] { "Server - Duplicate", "Server - Duplicate 2" }.Take(duplicates))
            {
                Add<RoyalRDSConnection>(_folder, taken);
            }

            // A free name comes back unchanged. A taken name gets " - Duplicate", then " 2", " 3"
            // and so on. In the last case the suffixed name counts from its base: with duplicates
            // 2 it gives "Server - Duplicate 3", not a second suffix.
            Assert.Equal(expected, name.FindDuplicateName(_folder));
        }

        // Ad hoc connections.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AdHocConnectionFromATemplateAndAUri(bool withContext)
        {
            // Both calls run before _store.AdHocFolder is read further down.
            _store.CreateNewDocument(true);
            _store.VerifyApplicationDocument();
            RoyalCredential credential = Credential("Admin");
            RoyalRDSConnection template = Add<RoyalRDSConnection>(_folder, "Template");
            template.IsConnectionTemplate = true;
            // $URI$ in the template resolves to the URI given to GetAdHocConnection, here "host9".
            // The description token shows which credential the new connection ended up with.
            template.URI = "rdp://$URI$";
            template.Description = "$EffectiveUsername$";
            RoyalRDSConnection context = Add<RoyalRDSConnection>(_folder, "Context");
            context.AssignObject(credential);
            CredentialInfo given = withContext ? null : new CredentialInfo("given", "pw", string.Empty, string.Empty, Guid.Empty);

            // With a context, the connection takes the context's credential by ID (mode 3).
            // Without one, it takes the given values as its own (mode 2).
            RoyalConnection adHoc = _store.GetAdHocConnection(template, withContext ? context : null, "host9", _store.AdHocFolder, false, given);

            Assert.Equal("rdp://host9", adHoc.URI);
            Assert.True(adHoc.IsAdHoc);
            Assert.Same(_store.AdHocFolder, adHoc.GetParent());
            Assert.Same(adHoc, _store.GetObjectByID(adHoc.ID));
            // Creating the ad hoc connection must leave the trash empty.
            Assert.Empty(_folder.GetDocument().Trashcan.GetChildren(true, ObjectScopes.IncludeTrashcan));
            Assert.Equal(withContext ? (3, @"EXAMPLE\admin") : (2, "given"), (adHoc.CredentialMode, adHoc.Description));
            Assert.Equal(withContext ? credential.ID : Guid.Empty, adHoc.CredentialId);
        }

        [Theory]
        [InlineData(false, "pw")]
        [InlineData(true, "$EffectivePassword$")]
        public void AdHocCopyInAFolderTakesTheContextCredentialAndHidesPasswordsUnderLockdown(bool lockedDown, string description)
        {
            // The template is not marked as a template, and the target is an ordinary folder. The
            // copy is therefore not ad hoc, and $URIS$ also resolves to the given URI, giving
            // "pre-host8".
            RoyalRDSConnection template = Add<RoyalRDSConnection>(_folder, "Plain");
            template.URI = "pre-$URIS$";
            template.Description = "$EffectivePassword$";
            // The context lives in a second new document. The lockdown hash is set on that
            // document, and lockdown is requested by the fifth argument.
            RoyalRDSConnection context = Add<RoyalRDSConnection>(_store.CreateNewDocument(), "Context");
            context.CredentialMode = 2;
            context.CredentialUsername = "ctx";
            context.CredentialPassword = "pw";
            context.CredentialPassphrase = "phrase";
            if (lockedDown)
            {
                context.GetDocument().LockdownPasswordHash = new AesSecurityInterface().GetPasswordHash("lock");
            }

            RoyalConnection copy = _store.GetAdHocConnection(template, context, "host8", _folder, lockedDown);

            Assert.Equal(("pre-host8", false, description), (copy.URI, copy.IsAdHoc, copy.Description));
            Assert.Same(_folder, copy.GetParent());
            Assert.Equal((2, "ctx"), (copy.CredentialMode, copy.CredentialUsername));
            // Under lockdown the copied password and passphrase are emptied, and the description
            // keeps the literal $EffectivePassword$. The mode and user are still copied from the
            // context.
            Assert.Equal(lockedDown ? (string.Empty, string.Empty) : ("pw", "phrase"), (copy.CredentialPassword, copy.CredentialPassphrase));
        }
    }
}
