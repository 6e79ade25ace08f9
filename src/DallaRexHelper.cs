/*
 * Converts a document to file bytes in one of three formats and reads any of them back into one
 * list of key-value rows. Saving picks a method by EncryptionMode. Modes 1 and 2 share the XML
 * from SaveRtsz, and mode 2 gzips and encrypts it. Loading first tries plain XML, then decrypts
 * and unzips, and tells mode 0 from mode 1 by the root element name. GetRtszKeyValuePairs flattens
 * the element tree into the same row shape as mode 0, so callers get one row list whatever the
 * file mode was.
 */
namespace TaltaBex
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.Compression;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Linq;

    /// <summary>
    /// The document file formats. EncryptionMode 0 writes the key-value rows as XML, 1 writes the
    /// objects as XML elements in one root element, 2 writes that XML compressed and encrypted with
    /// the document password. Password values are stored encrypted in all three.
    /// </summary>
    public static class DallaRexHelper
    {
        /// <summary>
        /// These names are both written on save and matched on load; changing one makes existing
        /// files read as a different mode.
        /// </summary>
        private const string KeyValueRootElement = "KeyValuePairs";
        private const string KeyValueRowElement = "Row";
        private const string RtszRootElement = "Objects";

        #region save

        /// <summary>
        /// EncryptionMode 0. Raises one progress event per object unless noProgress is set.
        /// </summary>
        public static byte[] GetXmlFromDocumentKeyValuePairs(List<DocumentKeyValuePair> kvPairs, RoyalStore store, ProgressTypes progressType, bool noProgress = false)
        {
            RoyalEventArgs e = new RoyalEventArgs(null) { RoyalStore = store, ProgressType = progressType };
            // Each object has exactly one row with the type key, so this counts objects, not rows:
            // 3 objects of 5 rows each give 15 rows, ObjectCount 3 and Progress 1 to 3.
            e.ObjectCount = kvPairs.Count(kvp => kvp.Key == RoyalBase.RoyalObjectTypeKey);

            using (MemoryStream stream = new MemoryStream())
            {
                // UTF8Encoding(false) writes no byte order mark.
                using (XmlWriter xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    xmlWriter.WriteStartElement(KeyValueRootElement);
                    foreach (DocumentKeyValuePair kvp in kvPairs)
                    {
                        // The progress event is raised before that object's first row is written.
                        if (!noProgress && kvp.Key == RoyalBase.RoyalObjectTypeKey)
                        {
                            e.Progress++;
                            e.ProgressState = ProgressStates.Progress;
                            store.RaiseDocumentProgress(e);
                        }

                        xmlWriter.WriteStartElement(KeyValueRowElement);
                        xmlWriter.WriteAttributeString("ObjectID", kvp.ObjectID);
                        xmlWriter.WriteAttributeString("Key", kvp.Key);
                        xmlWriter.WriteAttributeString("Value", kvp.Value);
                        xmlWriter.WriteEndElement();
                    }
                    xmlWriter.WriteEndElement();
                }
                // Called after the XmlWriter is disposed, so all buffered output is already in the
                // stream.
                return stream.ToArray();
            }
        }

        /// <summary>
        /// EncryptionMode 1: the XML that SaveRtsz writes for the document and all its objects.
        /// </summary>
        public static byte[] GetRtszXmlFromDocument(DallaRex dallaRex, ProgressTypes progressType, bool noProgress = false)
        {
            RoyalEventArgs e = new RoyalEventArgs(dallaRex) { RoyalStore = dallaRex.Store, ProgressType = progressType };

            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter xmlWriter = XmlWriter.Create(stream, new XmlWriterSettings { Encoding = new UTF8Encoding(false) }))
                {
                    xmlWriter.WriteStartElement(RtszRootElement);
                    dallaRex.SaveRtsz(xmlWriter, e);
                    xmlWriter.WriteEndElement();
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// EncryptionMode 2: the XML of mode 1, compressed, then encrypted with the document
        /// password through the document's security interface.
        /// </summary>
        public static byte[] GetZippedRtszXmlFromDocument(DallaRex dallaRex, ProgressTypes progressType, bool noProgress = false)
        {
            // Checked before any XML is built, so an empty password fails fast without serializing
            // the document.
            if (string.IsNullOrEmpty(dallaRex.Password))
            {
                throw new RoyalSecurityException("Password must not be empty when using EncryptionMode 2 (rtsz, full encrypted).");
            }

            byte[] xml = GetRtszXmlFromDocument(dallaRex, progressType, noProgress);
            using (MemoryStream stream = new MemoryStream())
            {
                // The GZipStream must be disposed before stream.ToArray, or the compressed data
                // would be incomplete.
                using (GZipStream zip = new GZipStream(stream, CompressionMode.Compress))
                {
                    zip.Write(xml, 0, xml.Length);
                }
                return dallaRex.SecurityInterface.Encrypt(stream.ToArray(), false, dallaRex.Password);
            }
        }

        #endregion

        #region load

        /// <summary>
        /// Reads e.FileContent in any of the three formats into key-value rows and sets
        /// e.DocumentEncryptionMode. Content that is not XML is taken as mode 2 and decrypted with
        /// e.SelectedPassword; a missing or wrong password throws RoyalSecurityException.
        /// </summary>
        public static List<DocumentKeyValuePair> GetDocumentKeyValuePairsFromFile(RoyalEventArgs e)
        {
            // Plain XML is tried first; only content that does not parse goes on to decryption.
            XDocument xml = ParseXml(e.FileContent);
            if (xml == null)
            {
                // Unzip throws if no password was given. A null result here means the decrypted
                // bytes were not XML.
                xml = ParseXml(Unzip(e.FileContent, e.SelectedPassword, e.RoyalStore.SecurityInterface));
                if (xml == null)
                {
                    throw new RoyalSecurityException("The file could not be decrypted with the given password.");
                }
                e.DocumentEncryptionMode = 2;
                return GetRtszKeyValuePairs(xml.Root);
            }

            if (xml.Root.Name.LocalName == KeyValueRootElement)
            {
                e.DocumentEncryptionMode = 0;
                // Missing attributes become null values rather than being skipped.
                return xml.Root.Elements(KeyValueRowElement).Select(row => new DocumentKeyValuePair
                {
                    ObjectID = (string)row.Attribute("ObjectID"),
                    Key = (string)row.Attribute("Key"),
                    Value = (string)row.Attribute("Value")
                }).ToList();
            }

            // Any root other than KeyValuePairs is taken as mode 1.
            e.DocumentEncryptionMode = 1;
            return GetRtszKeyValuePairs(xml.Root);
        }

        private static List<DocumentKeyValuePair> GetRtszKeyValuePairs(XElement root)
        {
            List<DocumentKeyValuePair> kvPairs = new List<DocumentKeyValuePair>();
            foreach (XElement royalObject in root.Elements())
            {
                // Without an ID child element, objectId is null for all of this object's rows.
                string objectId = (string)royalObject.Element(RoyalBase.IDKey);
                // The element name becomes the type row. For <A><X>1</X></A>, the rows are (id,
                // type key, "A") then (id, "X", "1"); the ID element itself also yields a row.
                kvPairs.Add(new DocumentKeyValuePair { ObjectID = objectId, Key = RoyalBase.RoyalObjectTypeKey, Value = royalObject.Name.LocalName });
                foreach (XElement value in royalObject.Elements())
                {
                    // value.Value joins all text inside the element, so nested markup is flattened
                    // to its text.
                    kvPairs.Add(new DocumentKeyValuePair { ObjectID = objectId, Key = value.Name.LocalName, Value = value.Value });
                }
            }
            return kvPairs;
        }

        /// <summary>
        /// Returns null for null content and for anything that raises XmlException; other
        /// exceptions propagate.
        /// </summary>
        private static XDocument ParseXml(byte[] content)
        {
            if (content == null)
            {
                return null;
            }

            try
            {
                using (MemoryStream stream = new MemoryStream(content))
                {
                    return XDocument.Load(stream);
                }
            }
            catch (XmlException)
            {
                return null;
            }
        }

        /// <summary>
        /// Undoes GetZippedRtszXmlFromDocument: decrypt with the password, then gunzip.
        /// </summary>
        private static byte[] Unzip(byte[] content, string password, IRoyalSecurityInterface securityInterface)
        {
            // Thrown outside the try, so this message reaches the caller unchanged.
            if (string.IsNullOrEmpty(password))
            {
                throw new RoyalSecurityException("A password is needed to open this file.");
            }

            try
            {
                byte[] zipped = securityInterface.Decrypt(content, false, password);
                using (MemoryStream output = new MemoryStream())
                {
                    using (GZipStream zip = new GZipStream(new MemoryStream(zipped), CompressionMode.Decompress))
                    {
                        zip.CopyTo(output);
                    }
                    return output.ToArray();
                }
            }
            catch (Exception ex)
            {
                // Any failure, whether a wrong password, corrupt data or bad gzip, becomes
                // RoyalSecurityException with the inner message appended.
                throw new RoyalSecurityException("The file could not be decrypted with the given password: " + ex.Message);
            }
        }

        #endregion
    }
}
