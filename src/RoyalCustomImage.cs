using System.Collections.Generic;
using System.Linq;

namespace TaltaBex
{
  /// <summary>
  /// One custom image of an object at one size. An object stores its images as a string array
  /// with one "size;imageData" entry each.
  /// </summary>
  public class RoyalCustomImage
  {
    public string ImageData { get; set; }

    public int Size { get; set; }

    public RoyalCustomImage(string imageData, int size)
    {
      ImageData = imageData;
      Size = size;
    }

    /// <summary>
    /// Entries that are blank or have no valid size are skipped.
    /// </summary>
    public static List<RoyalCustomImage> CustomImageListFromStringArray(string[] imageList)
    {
      var customImages = new List<RoyalCustomImage>();
      foreach (string entry in imageList ?? new string[] { })
      {
        int separator = entry == null ? -1 : entry.IndexOf(';');
        int size;
        if (separator > 0 && int.TryParse(entry.Substring(0, separator), out size))
        {
          customImages.Add(new RoyalCustomImage(entry.Substring(separator + 1), size));
        }
      }
      return customImages;
    }

    public static string[] CustomImageListToStringArray(IEnumerable<RoyalCustomImage> imageList)
    {
      if (imageList == null)
      {
        return new string[] { };
      }
      return imageList.Select(i => i.Size + ";" + i.ImageData).ToArray();
    }
  }
}
