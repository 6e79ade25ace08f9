using System;

namespace TaltaBex
{
  /// <summary>
  /// Signals that a security rule refused an operation on a document, such as a failed signature
  /// check or a missing password.
  /// </summary>
  public class RoyalSecurityException : Exception
  {
    public RoyalSecurityException()
    {
    }

    public RoyalSecurityException(string message) : base(message)
    {
    }
  }

  /// <summary>
  /// Signals that a file to merge or replace from holds another document than the one open.
  /// </summary>
  public class DallaRexMismatchException : Exception
  {
  }

  /// <summary>
  /// Signals that a file to merge or replace from uses another encryption mode than the document.
  /// </summary>
  public class DallaRexEncryptionModeMismatchException : Exception
  {
  }
}
