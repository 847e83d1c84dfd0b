/*
 * Small helpers for reading, creating and setting direct child elements of an XElement, and for
 * writing an XDocument to a string.
 */
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class LinqToXmlExtensions
    {
        public static void AddElement(this XElement parent, XName childName, string childValue)
        {
            parent.Add(new XElement(childName, childValue));
        }

        public static XElement GetOrCreateChild(this XElement element, XName childName)
        {
            // Only direct children are searched, and the first match wins when there are several.
            var child = element.Elements(childName).FirstOrDefault();

            if (child != null)
                return child;

            // The new empty child is appended to the element before it is returned, so callers can
            // fill it in place.
            element.Add(child = new XElement(childName));
            return child;
        }

        public static bool HasElement(this XElement element, XName name)
        {
            return element.Elements(name).Count() != 0;
        }

        public static string GetValueOf(this XElement element, XName childName)
        {
            // Single throws when the child is missing or appears more than once, so use HasElement
            // or GetOrCreateChild first if either can happen.
            return element.Elements(childName).Single().Value;
        }

        public static void SetValueOf(this XElement element, XName childName, string value)
        {
            element.Elements(childName).Single().Value = value;
        }

        public static string ToXmlString(this XDocument xDocument)
        {
            // A StringWriter reports UTF-16 as its encoding, so the saved XML declaration names
            // utf-16.
            using (var stringWriter = new global::System.IO.StringWriter())
            using (var xmlTextWriter = new XmlTextWriter(stringWriter))
            {
                xDocument.Save(xmlTextWriter);
                return stringWriter.ToString();
            }
        }
    }
}
