/*
 * Serializes any value to a single-line XML string with XmlSerializer, using the compile-time type
 * T rather than the runtime type.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class SerializationExtensions
    {
        public static string ToXml<T>(this T data)
        {
            var xmlSerializer = new XmlSerializer(typeof(T));
            var stringWriter = new StringWriter();
            // With no indentation and empty newline characters, the output stays on one line.
            using (var writer = XmlWriter.Create(stringWriter, new XmlWriterSettings
            {
                Indent = false,
                NewLineChars = "",
                NewLineHandling = NewLineHandling.None
            }))
            {
                xmlSerializer.Serialize(writer, data);
                return stringWriter.ToString();
            }
        }
    }
}
