/*
 * Converts objects to and from DataContract XML strings. Options uses this pair for its
 * dictionary.
 */
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Xml;

namespace VELVOVO.EHRDisplay.RadCore.Net
{
    public static class SerializationExtensions
    {
        public static string Serialize<T>(this T obj)
        {
            // The runtime type of obj is used, so a null obj throws, and the text must be read
            // back as that same type.
            XmlObjectSerializer serializer = new DataContractSerializer(obj.GetType());

            using (StringWriter sw = new StringWriter())
            {
                using (XmlTextWriter xtw = new XmlTextWriter(sw))
                {
                    serializer.WriteObject(xtw, obj);
                    return sw.ToString();
                }
            }
        }

        public static T Deserialize<T>(this string serialized)
        {
            DataContractSerializer ds = new DataContractSerializer(typeof(T));

            using (StringReader stream = new StringReader(serialized))            
            {
                using (XmlTextReader reader = new XmlTextReader(stream))
                {
                    // Prohibiting DTDs and clearing the resolver keep the reader from processing
                    // DTDs or loading external resources while reading.
                    reader.DtdProcessing = DtdProcessing.Prohibit;
                    reader.XmlResolver = null;
                    return (T)ds.ReadObject(reader);
                }
            }
        }
    }
}
