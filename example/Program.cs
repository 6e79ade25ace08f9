/*
 * Main builds a folder, a credential and an RDS connection in one RoyalStore, writes them to disk,
 * then reads the file back through a second RoyalStore and prints the tree. The steps run in a
 * fixed order. The document password is set before ReEncryptPasswords. Objects are created and
 * linked before the save. EncryptionMode 2 is chosen only when a password exists, because
 * GetZippedRtszXmlFromDocument throws RoyalSecurityException for an empty one. Exit code 1 means a
 * missing file argument or a failed save; 0 means the round trip printed.
 */
using System;
using TaltaBex;
using TaltaBex.Stubs;

// Builds a document with a folder, a credential and an RDS connection that uses it, saves it to
// the file named on the command line, loads it back in a new store and prints its tree.
// Usage: dotnet run --project example -- <file> [password]
public static class Program
{
    public static int Main(string[] args)
    {
        string fileName = args.Length > 0 ? args[0] : string.Empty;
        string password = args.Length > 1 ? args[1] : string.Empty;
        if (string.IsNullOrWhiteSpace(fileName))
        {
            Console.Error.WriteLine("Give the file to save to: dotnet run --project example -- <file> [password]");
            return 1;
        }

        AesSecurityInterface security = new AesSecurityInterface();
        // The same AesSecurityInterface instance is passed twice here and again to the second
        // store, so loading runs through the same security interface that encrypted on save.
        RoyalStore store = new RoyalStore(Environment.UserName, string.Empty, Platforms.Linux, security, security);

        DallaRex document = store.CreateNewDocument();
        document.Name = "Example";
        document.Password = password;
        // Runs after the password is assigned so stored password values follow the document
        // password.
        document.ReEncryptPasswords();

        RoyalFolder folder = (RoyalFolder)store.CreateNewRoyalObjectByName("RoyalFolder");
        folder.Name = "Servers";
        document.Add(folder);

        RoyalCredential credential = (RoyalCredential)store.CreateNewRoyalObjectByName("RoyalCredential");
        folder.Add(credential);
        credential.Name = "Administrator";
        credential.UserName = @"EXAMPLE\admin";
        credential.Password = "s3cret";

        RoyalRDSConnection connection = (RoyalRDSConnection)store.CreateNewRoyalObjectByName("RoyalRDSConnection");
        connection.Name = "Server 1";
        connection.URI = "server1.example.test";
        // Links the connection to the credential created above; Print later shows the connection's
        // EffectiveUsername.
        connection.AssignObject(credential);
        folder.Add(connection);

        // Without a password the document keeps the mode it was created with, since mode 2 would
        // make the save throw.
        if (!string.IsNullOrEmpty(password))
        {
            document.ChangeEncryptionMode(2);
        }

        try
        {
            // The full path is built the same way for saving and loading, so both calls refer to
            // the same file.
            store.SaveDocument(document, System.IO.Path.GetFullPath(fileName));
        }
        catch (Exception ex)
        {
            Console.Error.WriteLine("Could not save {0}: {1}", fileName, ex.Message);
            return 1;
        }

        RoyalStore otherStore = new RoyalStore(Environment.UserName, string.Empty, Platforms.Linux, security, security);
        // An empty password is fine for XML files, because the loader asks for a password only
        // when the content is not XML.
        DallaRex loaded = otherStore.LoadDocument(System.IO.Path.GetFullPath(fileName), password);
        Console.WriteLine("{0} (encryption mode {1})", loaded.Name, loaded.EncryptionMode);
        Print(loaded, 1);
        return 0;
    }

    /// <summary>
    /// Indents two spaces per level: children of the document print at depth 1 with two spaces,
    /// children of a folder inside it at depth 2 with four.
    /// </summary>
    private static void Print(RoyalFolder folder, int depth)
    {
        foreach (RoyalBase child in folder.GetChildren(false))
        {
            string line = new string(' ', depth * 2) + child.Name + " [" + child.ObjectType + "]";
            // Only connections get the " user: " suffix; folders recurse below.
            if (child is RoyalConnection)
            {
                line += " user: " + child.EffectiveUsername;
            }
            Console.WriteLine(line);
            if (child is RoyalFolder)
            {
                Print((RoyalFolder)child, depth + 1);
            }
        }
    }
}
