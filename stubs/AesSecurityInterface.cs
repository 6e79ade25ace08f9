// Stand-in for the maker's security module, which the store's caller hands in and which is not
// part of this source. It encrypts for real with .NET's AES-GCM: the key is derived from the
// password with PBKDF2 (a fixed key when useStaticKey is set). Password hashes are salted PBKDF2
// as "salt:hash" in base64; a given hash that is not of that form is never matched, so the
// store's signature check (RoyalStore.VerifySignature) never passes with this module.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TaltaBex.Stubs
{
  public class AesSecurityInterface : RoyalSecurityInterfaceBase
  {
    private const int SaltSize = 16;
    private const int NonceSize = 12;
    private const int TagSize = 16;
    private const int KeySize = 32;
    private const int Iterations = 10000;

    private static readonly byte[] StaticKey = SHA256.HashData(Encoding.UTF8.GetBytes("TaltaBex.Stubs static key"));

    public override string Encrypt(string decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
    {
      return Convert.ToBase64String(Encrypt(Encoding.UTF8.GetBytes(decryptedValue ?? string.Empty), useStaticKey, passwordOrEmptyForStaticKey));
    }

    /// <summary>
    /// The result is salt, nonce, tag and cipher text, one after the other.
    /// </summary>
    public override byte[] Encrypt(byte[] decryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
    {
      byte[] salt = RandomNumberGenerator.GetBytes(SaltSize);
      byte[] nonce = RandomNumberGenerator.GetBytes(NonceSize);
      byte[] tag = new byte[TagSize];
      byte[] cipher = new byte[decryptedValue.Length];
      using (AesGcm aes = new AesGcm(GetKey(useStaticKey, passwordOrEmptyForStaticKey, salt), TagSize))
      {
        aes.Encrypt(nonce, decryptedValue, cipher, tag);
      }

      byte[] result = new byte[SaltSize + NonceSize + TagSize + cipher.Length];
      salt.CopyTo(result, 0);
      nonce.CopyTo(result, SaltSize);
      tag.CopyTo(result, SaltSize + NonceSize);
      cipher.CopyTo(result, SaltSize + NonceSize + TagSize);
      return result;
    }

    public override string Decrypt(string encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
    {
      return Encoding.UTF8.GetString(Decrypt(Convert.FromBase64String(encryptedValue), useStaticKey, passwordOrEmptyForStaticKey));
    }

    /// <summary>
    /// Throws CryptographicException when the key is wrong or the value was changed.
    /// </summary>
    public override byte[] Decrypt(byte[] encryptedValue, bool useStaticKey, string passwordOrEmptyForStaticKey)
    {
      if (encryptedValue.Length < SaltSize + NonceSize + TagSize)
      {
        throw new CryptographicException("The value is too short to be encrypted data.");
      }

      byte[] salt = encryptedValue.AsSpan(0, SaltSize).ToArray();
      byte[] plain = new byte[encryptedValue.Length - SaltSize - NonceSize - TagSize];
      using (AesGcm aes = new AesGcm(GetKey(useStaticKey, passwordOrEmptyForStaticKey, salt), TagSize))
      {
        aes.Decrypt(encryptedValue.AsSpan(SaltSize, NonceSize), encryptedValue.AsSpan(SaltSize + NonceSize + TagSize), encryptedValue.AsSpan(SaltSize + NonceSize, TagSize), plain);
      }
      return plain;
    }

    /// <summary>
    /// With an earlier hash of this module, its salt is used again, so the same password gives
    /// the same hash; otherwise a new salt is drawn.
    /// </summary>
    public override string GetPasswordHash(string password, string hash = "")
    {
      byte[] salt = null;
      string[] parts = (hash ?? string.Empty).Split(':');
      if (parts.Length == 2)
      {
        try
        {
          salt = Convert.FromBase64String(parts[0]);
        }
        catch (FormatException)
        {
          salt = null;
        }
      }
      if (salt == null || salt.Length != SaltSize)
      {
        salt = RandomNumberGenerator.GetBytes(SaltSize);
      }

      byte[] derived = Rfc2898DeriveBytes.Pbkdf2(password ?? string.Empty, salt, Iterations, HashAlgorithmName.SHA256, KeySize);
      return Convert.ToBase64String(salt) + ":" + Convert.ToBase64String(derived);
    }

    /// <summary>
    /// The items as type, length and content, encrypted with the container password.
    /// </summary>
    public override byte[] GetSecureContainerContent(SecureContainerConfiguration config)
    {
      using (MemoryStream stream = new MemoryStream())
      {
        using (BinaryWriter writer = new BinaryWriter(stream))
        {
          foreach (SecureContainerItem item in config.ContainerItems ?? new List<SecureContainerItem>())
          {
            writer.Write((int)item.ItemType);
            writer.Write(item.ItemContent.Length);
            writer.Write(item.ItemContent);
          }
        }
        return Encrypt(stream.ToArray(), false, config.Password);
      }
    }

    public override SecureContainerConfiguration GetSecureContainerFromRawData(byte[] content, string password)
    {
      SecureContainerConfiguration config = new SecureContainerConfiguration { Password = password, ContainerItems = new List<SecureContainerItem>() };
      using (BinaryReader reader = new BinaryReader(new MemoryStream(Decrypt(content, false, password))))
      {
        while (reader.BaseStream.Position < reader.BaseStream.Length)
        {
          SecureContainerItemTypes itemType = (SecureContainerItemTypes)reader.ReadInt32();
          config.ContainerItems.Add(new SecureContainerItem { ItemType = itemType, ItemContent = reader.ReadBytes(reader.ReadInt32()) });
        }
      }
      return config;
    }

    private static byte[] GetKey(bool useStaticKey, string password, byte[] salt)
    {
      if (useStaticKey)
      {
        return StaticKey;
      }
      return Rfc2898DeriveBytes.Pbkdf2(password ?? string.Empty, salt, Iterations, HashAlgorithmName.SHA256, KeySize);
    }
  }
}
