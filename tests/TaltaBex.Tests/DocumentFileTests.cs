/*
 * Round-trips a small document through a file with the store's save and load calls. It checks that
 * each tested encryption mode comes back with the same objects and that the credential's password
 * is readable after loading but absent from the file text. It also checks that a document saved in
 * mode 2 cannot be opened with a wrong or empty password. Each test builds the document in one
 * store and loads it in a fresh one, so nothing can come from the saving store's memory.
 */
using System;
using System.IO;
using System.Linq;
using TaltaBex.Stubs;
using Xunit;

namespace TaltaBex.Tests
{
    public class DocumentFileTests : TempDirectoryTests
    {
        /// <summary>
        /// Builds a store for the Linux platform whose two security arguments are the same AES
        /// instance; DocumentTests calls this too, so both test classes construct stores the same
        /// way.
        /// </summary>
        internal static RoyalStore NewStore()
        {
            AesSecurityInterface security = new AesSecurityInterface();
            return new RoyalStore("tester", string.Empty, Platforms.Linux, security, security);
        }

        /// <summary>
        /// The example's document: a folder with a credential and an RDS connection that uses it.
        /// </summary>
        private static DallaRex NewDocument(RoyalStore store, string password, int encryptionMode)
        {
            DallaRex document = store.CreateNewDocument();
            document.Name = "Doc";
            document.Password = password;
            // The password is applied with ReEncryptPasswords and the mode is changed only at the
            // end; the rules test in DocumentTests expects ChangeEncryptionMode(2) to throw while
            // no password is set.
            document.ReEncryptPasswords();

            RoyalFolder folder = (RoyalFolder)store.CreateNewRoyalObjectByName("RoyalFolder");
            folder.Name = "Servers";
            document.Add(folder);
            RoyalCredential credential = (RoyalCredential)store.CreateNewRoyalObjectByName("RoyalCredential");
            folder.Add(credential);
            credential.Name = "Admin";
            credential.UserName = @"EXAMPLE\admin";
            credential.Password = "s3cret";
            RoyalRDSConnection connection = (RoyalRDSConnection)store.CreateNewRoyalObjectByName("RoyalRDSConnection");
            connection.Name = "Server";
            // The connection has no username of its own; the load test reads it through
            // EffectiveUsername, which must resolve via this assigned credential.
            connection.AssignObject(credential);
            folder.Add(connection);

            document.ChangeEncryptionMode(encryptionMode);
            return document;
        }

        [Theory]
        [InlineData(0)]
        [InlineData(1)]
        [InlineData(2)]
        public void SavedDocumentLoadsBackInEachEncryptionMode(int encryptionMode)
        {
            string fileName = Path.Combine(_directory, "doc.rtsz");
            DallaRex saved = NewDocument(NewStore(), "pw", encryptionMode);
            saved.Store.SaveDocument(saved, fileName);

            // A second, fresh store loads the file, so the result can only come from what was
            // written to disk.
            DallaRex loaded = NewStore().LoadDocument(fileName, "pw");

            Assert.Equal(encryptionMode, loaded.EncryptionMode);
            // Compares ID, name, type and parent of every descendant, trashed ones included, in
            // order, so both structure and ordering must survive.
            Assert.Equal(
                saved.GetChildren(true, ObjectScopes.IncludeTrashcan).Select(o => (o.ID, o.Name, o.ObjectType, o.ParentID)),
                loaded.GetChildren(true, ObjectScopes.IncludeTrashcan).Select(o => (o.ID, o.Name, o.ObjectType, o.ParentID)));
            RoyalCredential credential = loaded.GetChildren(true).OfType<RoyalCredential>().Single();
            Assert.Equal("s3cret", credential.Password);
            Assert.Equal(@"EXAMPLE\admin", loaded.GetChildren(true).OfType<RoyalRDSConnection>().Single().EffectiveUsername);
            // The plain password must not appear anywhere in the file text, in any of the three
            // modes.
            Assert.DoesNotContain("s3cret", File.ReadAllText(fileName));
        }

        [Fact]
        public void FullyEncryptedDocumentRefusesAWrongPassword()
        {
            string fileName = Path.Combine(_directory, "doc.rtsz");
            DallaRex saved = NewDocument(NewStore(), "pw", 2);
            saved.Store.SaveDocument(saved, fileName);
            RoyalStore store = NewStore();

            // Both a wrong and an empty password must raise RoyalSecurityException, and neither
            // failed load may leave a document registered in the store.
            Assert.Throws<RoyalSecurityException>(() => store.LoadDocument(fileName, "wrong"));
            Assert.Throws<RoyalSecurityException>(() => store.LoadDocument(fileName, string.Empty));
            Assert.Empty(store.DallaRexs);
        }
    }
}
