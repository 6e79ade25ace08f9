using System;
using System.Collections.Generic;

namespace TaltaBex
{
  /// <summary>
  /// Passed to every store event. Handlers set Cancel to stop the operation, and the fields of the
  /// event that raised it carry the values in and out.
  /// </summary>
  public class RoyalEventArgs : EventArgs
  {
    private DallaRex _dallaRex;

    public RoyalBase RoyalObject { get; set; }

    public List<RoyalBase> RoyalObjects { get; set; }

    public RoyalStore RoyalStore { get; set; }

    /// <summary>
    /// The document set on the event, or else the document that holds RoyalObject.
    /// </summary>
    public DallaRex DallaRex
    {
      get { return _dallaRex ?? (RoyalObject == null ? null : RoyalObject.GetDocument()); }
      set { _dallaRex = value; }
    }

    public bool Cancel { get; set; }

    public string Command { get; set; }

    public bool AppCloseReason { get; set; }

    public string FileName { get; set; }

    public byte[] FileContent { get; set; }

    public int DocumentEncryptionMode { get; set; }

    public SecureContainerConfiguration ContainerConfig { get; set; }

    public string SelectedUsername { get; set; }

    public string SelectedPassword { get; set; }

    public Guid SelectedCredential { get; set; }

    public List<Guid> CredentialIDs { get; set; }

    public PromptReasons PromptReason { get; set; }

    public bool AllowPasswordForReuse { get; set; }

    public string EncryptedValue { get; set; }

    public string DecryptedValue { get; set; }

    public Exception LastException { get; set; }

    public int Progress { get; set; }

    public int ObjectCount { get; set; }

    public ProgressStates ProgressState { get; set; }

    public ProgressTypes ProgressType { get; set; }

    public bool IsAddOperation { get; set; }

    public bool CrossDocumentMove { get; set; }

    public bool FixReferenceIds { get; set; }

    public RoyalEventArgs(RoyalBase royalObject)
    {
      RoyalObject = royalObject;
      Cancel = false;
    }
  }

  /// <summary>
  /// Asks the handlers of QuerySecurityFeature whether a lockdown feature is on for a document;
  /// Value stays false unless a handler sets it.
  /// </summary>
  public class RoyalSecurityEventArgs : EventArgs
  {
    public DallaRex Document { get; private set; }

    public SecurityFeatures SecurityFeature { get; private set; }

    public bool Value { get; set; }

    public RoyalSecurityEventArgs(DallaRex document, SecurityFeatures securityFeature)
    {
      Document = document;
      SecurityFeature = securityFeature;
    }
  }
}
