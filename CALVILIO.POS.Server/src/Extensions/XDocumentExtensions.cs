/*
 * Reads typed values from XML attributes or child elements, and from JSON properties, through
 * XOptional and XOptionalNullable wrappers. Optional<T> sends Color, string and TimeSpan to
 * dedicated parsers and all other types to XOptionalNullable. Required<T> sends int?, decimal? and
 * DateTime? through OptionalNullable and otherwise returns Optional<T>.Value. Validate checks XML
 * against caller-supplied schemas and collects errors and warnings instead of throwing.
 * GetXsdContent loads an embedded .xsd file, and ToStringWithDeclaration serializes a document
 * while keeping its declared encoding.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Domain;
using Newtonsoft.Json.Linq;
using global::System.Xml.Schema;

namespace CALVILIO.POS.Server.Extensions
{
    public static class XDocumentExtensions
    {
        /// <summary>
        /// For int?, decimal? and DateTime?, the result is null whenever the wrapper reports no
        /// value. Any other type returns Optional&lt;T&gt;(name).Value.
        /// </summary>
        public static T Required<T>(this JObject token, string name)
        {
            // The double cast through object is needed because the compiler cannot convert a
            // concrete nullable type straight to the open type T.
            if (typeof(T) == typeof(int?))
                return (T)(object)token.GetRequiredNullableInt(name);

            if (typeof(T) == typeof(decimal?))
                return (T)(object)token.GetRequiredNullableDecimal(name);

            if (typeof(T) == typeof(DateTime?))
                return (T)(object)token.GetRequiredNullableDateTime(name);

            return token.Optional<T>(name).Value;
        }

        /// <summary>
        /// Unlike the path for other types, the int?, decimal? and DateTime? branches ignore
        /// fromChild and always read an attribute.
        /// </summary>
        public static T Required<T>(this XElement element, string name, bool fromChild = false)
        {
            if (typeof (T) == typeof (int?))
                return (T)(object)element.GetRequiredNullableInt(name);

            if (typeof(T) == typeof(decimal?))
                return (T)(object)element.GetRequiredNullableDecimal(name);

            if (typeof (T) == typeof (DateTime?))
                return (T)(object)element.GetRequiredNullableDateTime(name);

            return element.Optional<T>(name, fromChild).Value;
        }

        public static XOptionalNullable<T> OptionalNullable<T>(this JObject token, string name)
        {
            // Strings and colors are rejected here and must go through Optional<T>, where an empty
            // value still counts as found: an empty string, or the default back color.
            Check.Require(!typeof(T).IsIn(typeof(string), typeof(Color)), "Los strings y colores SIEMPRE llevan valor. Hay que usar Optional<T>, no OptionalNullable<T>");
            return XOptionalNullable<T>.FromProperty(token, name);
        }

        public static XOptionalNullable<T> OptionalNullable<T>(this XElement element, string name, bool fromChild = false)
        {
            Check.Require(!typeof(T).IsIn(typeof(string), typeof(Color)), "Los strings y colores SIEMPRE llevan valor. Hay que usar Optional<T>, no OptionalNullable<T>");
            // fromChild chooses between a child element and an attribute with the same name.
            return fromChild ? XOptionalNullable<T>.FromChild(element, name) : XOptionalNullable<T>.FromAttribute(element, name);
        }

        public static XOptional<T> Optional<T>(this XElement element, string name, bool fromChild = false)
        {
            // Color, string and TimeSpan are parsed by the private helpers below, so empty text
            // gets a fallback value there instead of reaching XOptionalNullable.
            if (typeof(T) == typeof(Color))
                return (XOptional<T>)(object)element.GetAsColor(name, fromChild);

            if (typeof(T) == typeof(string))
                return (XOptional<T>)(object)element.GetAsString(name, fromChild);

            if (typeof(T) == typeof(TimeSpan))
                return (XOptional<T>)(object)element.GetAsTimeSpan(name, fromChild);

            // A present value is kept, and an absent one becomes default(T). The XOptional
            // constructor then rejects a present null value.
            XOptionalNullable<T> optional = fromChild ? XOptionalNullable<T>.FromChild(element, name) : XOptionalNullable<T>.FromAttribute(element, name);
            return new XOptional<T>(name, optional.IsPresent, optional.IsPresent ? optional.Value : default(T));
        }

        public static XOptional<T> Optional<T>(this JObject token, string name)
        {
            if (typeof(T) == typeof(Color))
                return (XOptional<T>)(object)token.GetAsColor(name);

            if (typeof(T) == typeof(string))
                return (XOptional<T>)(object)token.GetAsString(name);

            if (typeof(T) == typeof(TimeSpan))
                return (XOptional<T>)(object)token.GetAsTimeSpan(name);

            // Same as the XML overload, but the value comes from a JSON property.
            XOptionalNullable<T> optional = XOptionalNullable<T>.FromProperty(token, name);
            return new XOptional<T>(name, optional.IsPresent, optional.IsPresent ? optional.Value : default(T));
        }

        /// <summary>
        /// The action runs only when the value is present; absent values are skipped without error.
        /// </summary>
        public static void IfPresent<T>(this XOptional<T> optional, Action<T> action)
        {
            if (optional.IsPresent)
                action(optional.Value);
        }

        /// <summary>
        /// The six GetRequiredNullable helpers differ only in type and source. Each returns the
        /// wrapped value, or null when HasValue is false.
        /// </summary>
        private static decimal? GetRequiredNullableDecimal(this JObject token, string name)
        {
            XOptionalNullable<decimal> nullableOptional = token.OptionalNullable<decimal>(name);
            if (nullableOptional.HasValue)
                return nullableOptional.Value;
            return null;
        }

        /// <summary>
        /// The XML variants pass no fromChild flag, so they always read an attribute.
        /// </summary>
        private static decimal? GetRequiredNullableDecimal(this XElement element, string name)
        {
            XOptionalNullable<decimal> nullableOptional = element.OptionalNullable<decimal>(name);
            if (nullableOptional.HasValue)
                return nullableOptional.Value;
            return null;
        }

        private static int? GetRequiredNullableInt(this JObject token, string name)
        {
            XOptionalNullable<int> nullableOptional = token.OptionalNullable<int>(name);
            if (nullableOptional.HasValue)
                return nullableOptional.Value;
            return null;
        }

        private static int? GetRequiredNullableInt(this XElement element, string name)
        {
            XOptionalNullable<int> nullableOptional = element.OptionalNullable<int>(name);
            if (nullableOptional.HasValue)
                return nullableOptional.Value;
            return null;
        }

        private static DateTime? GetRequiredNullableDateTime(this JObject token, string name)
        {
            XOptionalNullable<DateTime> nullableOptional = token.OptionalNullable<DateTime>(name);
            if (nullableOptional.HasValue)
                return nullableOptional.Value;
            return null;
        }

        private static DateTime? GetRequiredNullableDateTime(this XElement element, string name)
        {
            XOptionalNullable<DateTime> nullableOptional = element.OptionalNullable<DateTime>(name);
            if (nullableOptional.HasValue)
                return nullableOptional.Value;
            return null;
        }

        /// <summary>
        /// A missing property is NotFound. A property that is present with a null or empty value is
        /// still Found, carrying that value.
        /// </summary>
        private static XOptionalNullable<string> GetAsString(this JObject token, string name)
        {
            if (token.Property(name) == null)
                return XOptionalNullable<string>.NotFound(name);

            string value = token.Value<string>(name);
            return XOptionalNullable<string>.Found(name, value);
        }

        private static XOptionalNullable<string> GetAsString(this XElement element, string name, bool fromChild)
        {
            // A missing attribute or child is NotFound; an empty one is Found with an empty
            // string.
            string value = string.Empty;
            if (fromChild)
            {
                XElement child = element.Element(name);
                if (child == null)
                    return XOptionalNullable<string>.NotFound(name);
                value = child.Value;
            }
            else
            {
                XAttribute attribute = element.Attribute(name);
                if (attribute == null)
                    return XOptionalNullable<string>.NotFound(name);
                value = attribute.Value;
            }

            return XOptionalNullable<string>.Found(name, value);
        }

        private static XOptionalNullable<Color> GetAsColor(this JObject token, string name)
        {
            if (token.Property(name) == null)
                return XOptionalNullable<Color>.NotFound(name);

            string value = token.Value<string>(name);

            // Null or empty text maps to Style.DefaultBackColor. Other text goes to
            // ColorTranslator.FromHtml, so "#FF0000" gives red and unrecognized text throws.
            return XOptionalNullable<Color>.Found(
                name,
                string.IsNullOrEmpty(value) ? Style.DefaultBackColor : ColorTranslator.FromHtml(value));
        }

        private static XOptionalNullable<Color> GetAsColor(this XElement element, string name, bool fromChild)
        {
            string value = string.Empty;
            if (fromChild)
            {
                XElement child = element.Element(name);
                if (child == null)
                    return XOptionalNullable<Color>.NotFound(name);
                value = child.Value;
            }
            else
            {
                XAttribute attribute = element.Attribute(name);
                if (attribute == null)
                    return XOptionalNullable<Color>.NotFound(name);
                value = attribute.Value;
            }

            // Same fallback rule as the JSON variant: empty text gives the default back color
            // instead of failing.
            return XOptionalNullable<Color>.Found(
                name,
                string.IsNullOrEmpty(value) ? Style.DefaultBackColor : ColorTranslator.FromHtml(value));
        }

        private static XOptionalNullable<TimeSpan> GetAsTimeSpan(this JObject token, string name)
        {
            if (token.Property(name) == null)
                return XOptionalNullable<TimeSpan>.NotFound(name);

            string value = token.Value<string>(name);

            // Empty text gives a zero TimeSpan. Other text goes to TimeSpan.Parse, so "01:30:00"
            // gives 90 minutes and malformed text throws.
            return XOptionalNullable<TimeSpan>.Found(
                name,
                string.IsNullOrEmpty(value) ? new TimeSpan() : TimeSpan.Parse(value));
        }

        private static XOptionalNullable<TimeSpan> GetAsTimeSpan(this XElement element, string name, bool fromChild)
        {
            string value = string.Empty;
            if (fromChild)
            {
                XElement child = element.Element(name);
                if (child == null)
                    return XOptionalNullable<TimeSpan>.NotFound(name);
                value = child.Value;
            }
            else
            {
                XAttribute attribute = element.Attribute(name);
                if (attribute == null)
                    return XOptionalNullable<TimeSpan>.NotFound(name);
                value = attribute.Value;
            }

            // As in the JSON variant, empty text gives a zero TimeSpan rather than NotFound.
            return XOptionalNullable<TimeSpan>.Found(
                name,
                string.IsNullOrEmpty(value) ? new TimeSpan() : TimeSpan.Parse(value));
        }

        ///<summary>
        ///This is required since XDocument.ToString() does not output the encoding attribute
        ///</summary>
        public static string ToStringWithDeclaration(this XDocument doc)
        {
            // doc.Declaration must also be non-null and name an encoding that Encoding.GetEncoding
            // knows, or the next step fails.
            if (doc == null)
                throw new ArgumentNullException("doc");

            var builder = new StringBuilder();
            // The writer reports the declared encoding, so Save writes that encoding into the XML
            // declaration instead of the UTF-16 that a plain StringWriter reports.
            using (var writer = new CustomEncodedStringWriter(builder, Encoding.GetEncoding(doc.Declaration.Encoding)))
                doc.Save(writer);
            return builder.ToString();
        }

        public static XsdValidationResult Validate(this XDocument document, XmlResolver resolver, IDictionary<XNamespace, XmlReader> schemas)
        {
            // Validation runs on the serialized text, so reported line and position numbers refer
            // to the ToString output, not to any source file.
            return Validate(document.ToString(), resolver, schemas);
        }

        public static XsdValidationResult Validate(this XElement element, XmlResolver resolver, IDictionary<XNamespace, XmlReader> schemas)
        {
            return Validate(element.ToString(), resolver, schemas);
        }

        private static XsdValidationResult Validate(string xmlContent, XmlResolver resolver, IDictionary<XNamespace, XmlReader> schemas)
        {
            // Both arguments are preconditions; an empty schema dictionary passes this check.
            Check.Require(resolver != null, "Debe indicar un resolver");
            Check.Require(schemas != null, "Debe indicar los schemas");

            // The resolver set on the schema set resolves includes and imports referenced by the
            // added schemas.
            var settings = new XmlReaderSettings
                {
                    ValidationType = ValidationType.Schema,
                    Schemas = { XmlResolver = resolver }
                };

            // Each schema reader is registered under the name of its namespace key.
            schemas.Each(x => settings.Schemas.Add(x.Key.NamespaceName, x.Value));

            // Unique Particle Attribution checking is turned off, so schemas with ambiguous
            // content models still compile.
            settings.Schemas.CompilationSettings.EnableUpaCheck = false;

            List<string> errors = new List<string>();
            List<string> warnings = new List<string>();

            // With a handler attached, the reader reports validation problems here instead of
            // throwing them. Each message is formatted as "(line, position): message".
            settings.ValidationEventHandler += (x, y) =>
                {
                    string message = string.Format("({0}, {1}): {2}", y.Exception.LineNumber, y.Exception.LinePosition, y.Message);
                    switch (y.Severity)
                    {
                        case XmlSeverityType.Error:
                            errors.Add(message);
                            break;
                        case XmlSeverityType.Warning:
                            warnings.Add(message);
                            break;
                        default:
                            throw new ArgumentOutOfRangeException();
                    }
                };

            try
            {
                // Reading every node to the end is what drives validation of the whole document.
                using (var sr = new StringReader(xmlContent))
                using (var reader = XmlReader.Create(sr, settings))
                    while (reader.Read()) { }
            }
            catch (Exception ex)
            {
                // Exceptions such as malformed XML or a schema that fails to compile are recorded
                // as errors. Past the preconditions, Validate therefore returns a result rather
                // than throwing.
                errors.Add(ex.Message);
            }

            return new XsdValidationResult(errors, warnings);
        }

        /// <summary>
        /// Looks up the resource xsdName + ".xsd" in the namespace of typeWithNamespace, within
        /// that type's assembly. For example, "Order" with a type in namespace A.B reads the
        /// resource A.B.Order.xsd.
        /// </summary>
        public static string GetXsdContent(this string xsdName, Type typeWithNamespace)
        {
            using (var stream = typeWithNamespace.Assembly.GetManifestResourceStream(typeWithNamespace, xsdName + ".xsd"))
            {
                // A missing resource fails this check with a message that names the expected .xsd
                // file.
                Check.Ensure(stream != null, "Hace falta crear el fichero {0}.xsd con el esquema para validar este nodo xml".F(xsdName));

                using (var streamReader = new StreamReader(stream))
                    return streamReader.ReadToEnd();
            }
        }

        /// <summary>
        /// A StringWriter whose Encoding property reports the given encoding. The text is still
        /// accumulated in the supplied StringBuilder.
        /// </summary>
        private class CustomEncodedStringWriter : StringWriter
        {
            private readonly Encoding encoding;

            public CustomEncodedStringWriter(StringBuilder sb, Encoding encoding)
                : base(sb)
            {
                this.encoding = encoding;
            }

            public override Encoding Encoding
            {
                get { return encoding; }
            }
        }
    }
}
