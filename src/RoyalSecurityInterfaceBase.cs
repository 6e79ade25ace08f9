using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;

namespace TaltaBex
{
  public abstract class RoyalSecurityInterfaceBase : IRoyalSecurityInterface
  {
    public abstract string Encrypt(string decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
    public abstract byte[] Encrypt(byte[] decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
    public abstract string Decrypt(string encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
    public abstract byte[] Decrypt(byte[] encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey);
    public abstract string GetPasswordHash(string password, string hash = "");
    public abstract byte[] GetSecureContainerContent(SecureContainerConfiguration config);
    public abstract SecureContainerConfiguration GetSecureContainerFromRawData(byte[] content, string password);
    /// <summary>
    /// The password is accepted only if its hash equals the stored hash and, where the document has
    /// an encrypted value, that value decrypts with it.
    /// </summary>
    public virtual bool VerifyPassword(DallaRex document, string password)
    {
      // hash the pw
      // if the document hash matches
      //  then try decrypt the first value found, assume that we've successfully unlocked the doc
      var pwHash = GetPasswordHash(password, document.PasswordHash);

      var encryptedValue = GetFirstEncryptedValue(document);
      bool unlocked = false;
      if (document.PasswordHash == pwHash)
      {
        unlocked = TryDecrypt(encryptedValue, password);
      }

      // This branch is unreachable as written, because unlocked can only be true when the hashes
      // already match.
      if (unlocked && document.PasswordHash != pwHash)
      {
        document.PasswordHash = pwHash;
      }

      return unlocked;
    }
    /// <summary>
    /// Returns the first non-empty password value stored on an object itself, skipping values
    /// inherited from a parent, or an empty string when the document has none.
    /// </summary>
    public virtual string GetFirstEncryptedValue(DallaRex document)
    {
      var encryptedValue = string.Empty;
      var allObjects = document.GetChildren(true, ObjectScopes.ExcludeTrashcan).ToList();
      foreach (var obj in allObjects)
      {
        var passwordProps = obj.GetAllPasswordPropertyNamesUnsorted().ToList();
        foreach (PropertyInfo prop in passwordProps)
        {
          if (obj.KeyValueStoreContainsKey(prop.Name) && obj.RegisteredPasswordProperties.ContainsKey(prop.Name) && !obj.PropertyInheritsFromParent(obj.RegisteredPasswordProperties[prop.Name]))
          {
            var thisValue = obj.KeyValueStoreGet(prop.Name);
            if (thisValue.Length > 0)
            {
              encryptedValue = thisValue;
            }
          }
          if (!string.IsNullOrWhiteSpace(encryptedValue))
          {
            break;
          }
        }
        if (!string.IsNullOrWhiteSpace(encryptedValue))
        {
          break;
        }
      }

      return encryptedValue;
    }
    public virtual bool TryDecrypt(string encryptedValue, string password)
    {
      // determine if we had any encrypted values found
      if (string.IsNullOrWhiteSpace(encryptedValue))
      {
        // no value was found, so just return true.  An empty document throwing on password verification is not ideal.
        return true;
      }

      // An empty password is reported as success without trying to decrypt.
      if (string.IsNullOrEmpty(password))
      {
        // the user wants to decrypt with an empty password, just return true - saves time
        return true;
      }

      try
      {
        Decrypt(encryptedValue, false, password);
      }
      catch
      {
        return false;
      }

      return true;
    }
    public virtual bool TryDecrypt(byte[] encryptedValue, string password)
    {
      if (encryptedValue == null)
      {
        return true;
      }

      if (encryptedValue.Length == 0)
      {
        return true;
      }

      if (string.IsNullOrEmpty(password))
      {
        // the user wants to decrypt with an empty password, just return true - saves time
        return true;
      }

      try
      {
        Decrypt(encryptedValue, false, password);
      }
      catch
      {
        return false;
      }

      return true;
    }
  }

  public class SecureContainerConfiguration
  {
    public string Password { get; set; }
    public List<SecureContainerItem> ContainerItems { get; set; }
  }

  public class SecureContainerItem
  {
    public SecureContainerItemTypes ItemType { get; set; }
    public byte[] ItemContent { get; set; }
  }
}
