using System.IO;
using XS = System.Xml.Serialization.XmlSerializer;

namespace CALVILIO.POS.Infrastructure.System
{
	/// <summary>
	/// One serializer per closed type T, built once in the static initializer. Building one is
	/// costly, so it is reused on every call.
	/// </summary>
	public static class XmlSerializer<T>
	{
        private static readonly XS Serializer = new XS(typeof(T));

        public static T Deserialize(string xmlData)
		{
			using(var reader = new StringReader(xmlData))
			{
			    return (T)Serializer.Deserialize(reader);
			}
		}

		/// <summary>
		/// StringWriter reports UTF-16, so the XML declaration names utf-16.
		/// </summary>
		public static string Serialize(T value)
		{
			using(var writer = new StringWriter())
			{
			    Serializer.Serialize(writer, value);
			    return writer.ToString();
			}
		}
	}
}
