/*
 * Converts objects to and from XML text and files with XmlSerializer. Writing serializes by the
 * object's runtime type into a memory stream and reads the result back as a string, which the file
 * overload then writes to disk. Reading first parses the text into an XmlDocument with no resolver
 * and then deserializes its OuterXml as T. All methods except the file write swallow exceptions
 * and return null or default(T) on failure; the file write throws.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;

namespace VELVOVO.EHRDisplay.Common
{
    /// <summary>
    /// Provides methods to serialize and desrialize objects into or from files or streams.
    /// </summary>
    public static class Serializer
    {
        /// <summary>
        /// Serializes the specified object to an XML string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializableObject">The object.</param>
        /// <returns>XML string.</returns>
        public static string SerializeObject<T>(T serializableObject)
        {
            string xmlText = null;

            try
            {
                // A null object yields a null result without any exception.
                if (serializableObject != null)
                {
                    // Using GetType rather than typeof(T) means a derived object is written with
                    // its own type's XML shape.
                    var serializer = new System.Xml.Serialization.XmlSerializer(serializableObject.GetType());
                    using (var stream = new MemoryStream())
                    {
                        serializer.Serialize(stream, serializableObject);
                        // The stream is rewound so the reader starts at the beginning of the
                        // serialized XML.
                        stream.Position = 0;
                        using (var reader = new StreamReader(stream))
                        {
                            xmlText = reader.ReadToEnd();
                        }
                        stream.Close();
                    }
                }
            }
            catch (Exception)
            {
            }

            return xmlText;
        }

        /// <summary>
        /// Serializes the specified object and writes the XML to a file.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serializableObject">The object.</param>
        /// <param name="filePath">The file path.</param>
        public static void SerializeObject<T>(T serializableObject, string filePath)
        {
            var xmlText = SerializeObject<T>(serializableObject);
            // Nothing is written when serialization failed or the object was null; a failed
            // serialization throws, and File.WriteAllText errors are not caught here.
            if (xmlText != null)
            {
                File.WriteAllText(filePath, xmlText);
            }
            else if (serializableObject != null)
            {
                throw new InvalidOperationException("The object could not be serialized.");
            }
        }
        
        /// <summary>
        /// Deserializes a file to an instance of a specific type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="filePath">The file path.</param>
        /// <returns>Instance of a specific object.</returns>
        public static T DeSerializeObjectFile<T>(string filePath)
        {
            T objectOut = default(T);

            try
            {
                // A missing or unreadable file and malformed XML all end in default(T), so callers
                // cannot tell a failure from a file that holds a default value.
                string attributeXml = File.ReadAllText(filePath);
                objectOut = DeSerializeObject<T>(attributeXml);

            }
            catch (Exception)
            {
            }

            return objectOut;
        }

        /// <summary>
        /// Deserializes an XML text to an instance of a specific type.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="text">The XML text.</param>
        /// <returns>Instance of a specific object.</returns>
        public static T DeSerializeObject<T>(string text)
        {
            // Null or empty text returns default(T) before any parsing.
            if (string.IsNullOrEmpty(text))
            {
                return default(T);
            }

            T objectOut = default(T);

            try
            {
                string attributeXml = string.Empty;
                XmlDocument xmlDocument = new XmlDocument();
                // With XmlResolver set to null, neither the document load nor the reader below
                // fetches external entities or DTDs.
                xmlDocument.XmlResolver = null;
                xmlDocument.LoadXml(text);
                // Deserialization reads the text the XmlDocument writes back out, not the original
                // input.
                attributeXml = xmlDocument.OuterXml;

                using (StringReader read = new StringReader(attributeXml))
                {
                    Type outType = typeof(T);

                    var serializer = new System.Xml.Serialization.XmlSerializer(outType);
                    using (XmlReader reader = new XmlTextReader(read) { XmlResolver = null })
                    {
                        // The root element must match what XmlSerializer expects for T, otherwise
                        // the exception is swallowed and default(T) is returned.
                        objectOut = (T)serializer.Deserialize(reader);
                        reader.Close();
                    }

                    read.Close();
                }
            }
            catch (Exception)
            {
            }

            return objectOut;
        }
    }
}
