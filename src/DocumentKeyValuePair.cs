namespace TaltaBex
{
  /// <summary>
  /// One stored value of one object, as a document is written to and read from a file.
  /// </summary>
  public class DocumentKeyValuePair
  {
    public string ObjectID { get; set; }

    public string Key { get; set; }

    public string Value { get; set; }
  }
}
