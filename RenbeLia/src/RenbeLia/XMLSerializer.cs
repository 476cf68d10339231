/*
 * Turns objects into XML text and back with XmlSerializer, using strings in both directions.
 * Deserialize builds its serializer from the requested type, Serialize builds it from the object's
 * runtime type, and output goes through Utf8StringWriter.
 */
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace RenbeLia {
    public class XMLSerializer {
        /// <summary>
        /// Targets a Type that has been serialized with <see cref="Serialize{T}(T)"/>.
        /// </summary>
        /// <typeparam name="T">The object Type of which to deserialize.</typeparam>
        /// <param name="input">The original serialized Xml string</param>
        public T Deserialize<T>(string input) where T : class {
            System.Xml.Serialization.XmlSerializer ser = new System.Xml.Serialization.XmlSerializer(typeof(T));

            using (StringReader sr = new StringReader(input)) {
                return (T)ser.Deserialize(sr);
            }
        }

        /// <summary>
        /// Serializes an object of T type into an xml string utilizing the UTF-8 encoding scheme.
        /// </summary>
        /// <typeparam name="T">The object Type of which to serialize</typeparam>
        /// <param name="ObjectToSerialize">The object to serialize</param>
        public string Serialize<T>(T ObjectToSerialize) {
            // GetType throws NullReferenceException on a null argument. Using the runtime type
            // means a derived object is written as its own type.
            XmlSerializer XmlSerializer = new XmlSerializer(ObjectToSerialize.GetType());

            using (Utf8StringWriter textWriter = new Utf8StringWriter()) {
                XmlSerializer.Serialize(textWriter, ObjectToSerialize);
                return textWriter.ToString();
            }
        }

        /// <summary>
        /// Overriding Encoding makes the XML declaration say utf-8 instead of utf-16; the result is
        /// still a .NET string, not encoded bytes.
        /// </summary>
        public class Utf8StringWriter : StringWriter {
            public override Encoding Encoding {
                get { return Encoding.UTF8; }
            }
        }
    }
}
