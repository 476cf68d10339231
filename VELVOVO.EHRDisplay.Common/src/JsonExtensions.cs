/*
 * Turns an object into JSON text and back with the data contract JSON serializer. Dictionaries
 * are written as plain JSON objects, so Settings.Save gives {"key":"value",...}.
 */
using System.IO;
using System.Runtime.Serialization.Json;
using System.Text;

namespace VELVOVO.EHRDisplay.Common
{
	public static class JsonExtensions
	{
		static readonly DataContractJsonSerializerSettings settings = new DataContractJsonSerializerSettings { UseSimpleDictionaryFormat = true };

		public static string ToJson<T>(this T obj)
		{
			using (MemoryStream stream = new MemoryStream())
			{
				new DataContractJsonSerializer(typeof(T), settings).WriteObject(stream, obj);
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		public static T FromJson<T>(this string json)
		{
			using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
			{
				return (T)new DataContractJsonSerializer(typeof(T), settings).ReadObject(stream);
			}
		}
	}
}
