using System;
using System.Collections.Generic;

namespace TaltaBex
{
  /// <summary>
  /// Password values in clear text by object ID and property name, held while objects move to
  /// another document.
  /// </summary>
  public class DocumentPasswordCache : Dictionary<Guid, Dictionary<string, string>>
  {
    public void Add(Guid objectId, string propertyName, string value)
    {
      Dictionary<string, string> values;
      if (!TryGetValue(objectId, out values))
      {
        values = new Dictionary<string, string>();
        Add(objectId, values);
      }
      values[propertyName] = value;
    }
  }
}
