/*
 * Serializes one custom property to a single CustomProperty element and back. ToXML writes all
 * five values as attributes, null strings as empty text and DateValue in the invariant round-trip
 * "o" format. FromXML reverses this: a null written as empty comes back as an empty string, a
 * missing BooleanValue gives false and a missing DateValue gives DateTime.MinValue.
 */
namespace CytaTro.Utils
{
    using System;
    using System.Globalization;
    using System.Xml.Linq;

    /// <summary>
    /// A typed value that a user adds to an object. An object keeps each one as the XML fragment
    /// that ToXML writes and FromXML reads back.
    /// </summary>
    public class RoyalCustomProperty
    {
        public string Type { get; set; }

        public string ReplacementTokenString { get; set; }

        public string StringValue { get; set; }

        public bool BooleanValue { get; set; }

        public DateTime DateValue { get; set; }

        public string ToXML()
        {
            // DisableFormatting keeps the fragment on one line; XAttribute writes BooleanValue as
            // "true" or "false", which the bool? cast in FromXML reads back.
            return new XElement("CustomProperty",
                new XAttribute("Type", Type ?? string.Empty),
                new XAttribute("ReplacementTokenString", ReplacementTokenString ?? string.Empty),
                new XAttribute("StringValue", StringValue ?? string.Empty),
                new XAttribute("BooleanValue", BooleanValue),
                new XAttribute("DateValue", DateValue.ToString("o", CultureInfo.InvariantCulture))).ToString(SaveOptions.DisableFormatting);
        }

        public static RoyalCustomProperty FromXML(string xml)
        {
            // Malformed XML throws XmlException here; it is not caught in this method.
            XElement element = XElement.Parse(xml);
            // DateValue is parsed with RoundtripKind so the DateTimeKind written by the "o" format
            // is restored along with the value.
            return new RoyalCustomProperty
            {
                Type = (string)element.Attribute("Type"),
                ReplacementTokenString = (string)element.Attribute("ReplacementTokenString"),
                StringValue = (string)element.Attribute("StringValue"),
                BooleanValue = (bool?)element.Attribute("BooleanValue") ?? false,
                DateValue = DateTime.Parse((string)element.Attribute("DateValue") ?? DateTime.MinValue.ToString("o", CultureInfo.InvariantCulture), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind)
            };
        }
    }
}
