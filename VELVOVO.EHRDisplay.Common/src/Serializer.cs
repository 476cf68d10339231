/*
 * Converts objects to and from XML text with XmlSerializer, and the file methods build on the text
 * methods. Exceptions are caught inside, so serializing yields null and deserializing yields
 * default(T); callers must check the result. Writing a file throws when serializing fails.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace VELVOVO.EHRDisplay.Common
{
	/// <summary>
	/// Object Serializer class
	/// </summary>
	public static class Serializer
	{
		/// <summary>
		/// Method to convert an object of Type T to a string.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="serializableObject"></param>
		/// <returns></returns>
		public static string SerializeObject<T>(T serializableObject)
		{
			string serializedText = null;
			try
			{
				if (serializableObject != null)
				{
					// Uses the object's runtime type, not T, so members of a derived class are
					// written too. Deserializing still uses typeof(T).
					XmlSerializer serializer = new XmlSerializer(serializableObject.GetType());
					using (MemoryStream memoryStream = new MemoryStream())
					{
						serializer.Serialize(memoryStream, serializableObject);
						// Rewinds the stream so the reader starts at the beginning of the written
						// XML instead of at its end.
						memoryStream.Position = 0;
						using (StreamReader sr = new StreamReader(memoryStream))
						{
							serializedText = sr.ReadToEnd();
						}
						memoryStream.Close();
					}
				}
			}
			catch (Exception) { }
			return serializedText;
		}

		/// <summary>
		/// Method to write an object as xml to a file.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="serializableObject"></param>
		/// <param name="filePath"></param>
		public static void SerializeObject<T>(T serializableObject, string filePath)
		{
			string serializedText = SerializeObject(serializableObject);
			// Null means the object was null or serialization failed, and in that case the file is
			// neither created nor changed; a failed serialization throws.
			if (serializedText != null)
			{
				File.WriteAllText(filePath, serializedText);
			}
			else if (serializableObject != null)
			{
				throw new InvalidOperationException("The object could not be serialized.");
			}
		}

		/// <summary>
		/// Method to reconstruct an object from xml file.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="filePath"></param>
		/// <returns></returns>
		public static T DeSerializeObjectFile<T>(string filePath)
		{
			T desObject = default(T);
			try
			{
				string text = System.IO.File.ReadAllText(filePath);
				desObject = DeSerializeObject<T>(text);
			}
			catch (Exception) { }
			return desObject;
		}

		/// <summary>
		/// Method to reconstruct an object from xml text source.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="text"></param>
		/// <returns></returns>
		public static T DeSerializeObject<T>(string text)
		{
			// Null or empty text returns default(T) without reaching the parser.
			if (string.IsNullOrEmpty(text))
			{
				return default(T);
			}

			T objectOut = default(T);

			try
			{
				XmlDocument doc = new XmlDocument();
				// With no resolver, external DTDs or entities referenced in the text are not
				// fetched. The reader below is set up the same way.
				doc.XmlResolver = null;
				doc.LoadXml(text);
				// Parsing into an XmlDocument first makes malformed text fail here, and the
				// serializer then reads the document's re-emitted XML.
				string stringToDeserialize = doc.OuterXml;

				using (StringReader input = new StringReader(stringToDeserialize))
				{
					Type outType = typeof(T);
					XmlSerializer serializer = new XmlSerializer(outType);

					using (XmlTextReader reader = new XmlTextReader(input))
					{
						reader.XmlResolver = null;
						objectOut = (T)serializer.Deserialize(reader);
						reader.Close();
					}

					input.Close();
				}
			}
			catch (Exception) { }

			return objectOut;
		}
	}
}
