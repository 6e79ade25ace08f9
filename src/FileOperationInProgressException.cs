/*
 * Exception type offering the standard constructors: empty, message only, or message with inner
 * exception.
 */
using System;

namespace TaltaBex
{
  public class FileOperationInProgressException : Exception
  {
    public FileOperationInProgressException()
    {
    }

    public FileOperationInProgressException(string message) : base(message)
    {
    }

    public FileOperationInProgressException(string message, Exception ex) : base(message, ex)
    {
    }
  }
}
