/*
 * Carries one set of login material: user name, password, a key file path or raw key bytes, a key
 * passphrase, an ID and a canceled flag; only Username can change after construction.
 */
using System;

namespace TaltaBex
{
  public class CredentialInfo
  {
    /// <summary>
    /// Expanded on every read, so %VAR% references in the stored path follow the current
    /// environment.
    /// </summary>
    public string KeyfileWithExpandedEnvironmentVariables => Environment.ExpandEnvironmentVariables(Keyfile);

    public string Username { get; set; }

    public string Password { get; private set; }

    public string Keyfile { get; private set; }

    public byte[] KeyContent { get; private set; }

    public string Passphrase { get; private set; }

    public Guid CredentialID { get; private set; }

    public bool Canceled { get; private set; }

    public CredentialInfo(string username, string password, string keyfile, byte[] keyContent, string passphrase, Guid credentialId, bool canceled = false)
    {
      this.Username = username;
      this.Password = password;
      this.Keyfile = keyfile;
      this.KeyContent = keyContent;
      this.Passphrase = passphrase;
      this.CredentialID = credentialId;
      this.Canceled = canceled;
    }

    public CredentialInfo(string username, string password, string keyfile, string passphrase, Guid credentialId, bool canceled = false)
      : this(username, password, keyfile, null, passphrase, credentialId, canceled)
    {
    }

    /// <summary>
    /// Only the key source matching PrivateKeyMode is taken: File gives the path and null content,
    /// Content gives the bytes and an empty path, and any other mode gives neither.
    /// </summary>
    public CredentialInfo(RoyalCredential credential)
      : this(credential.UserName,
             credential.Password,
             credential.PrivateKeyMode == (int)EnRoyalCredentialPrivateKeyMode.File ? credential.PrivateKeyPath : string.Empty,
             credential.PrivateKeyMode == (int)EnRoyalCredentialPrivateKeyMode.Content ? credential.PrivateKeyContent : null,
             credential.Passphrase,
             credential.ID,
             false)
    {
    }
  }
}
