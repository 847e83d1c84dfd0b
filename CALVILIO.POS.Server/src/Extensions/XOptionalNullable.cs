/*
 * Holds a value read from an XML child element, an XML attribute or a JSON property in one of
 * three states: not found, present but empty, or found with a value. It keeps the source name for
 * its error messages. The factories decide the state from the source and convert the text to T:
 * enums are parsed by name, TimeSpan uses the hh:mm form, and other types go through a type
 * conversion. Reading HasValue or Value in a state that lacks it throws InvalidOperationException.
 */
using System;
using Castle.Core.Internal;
using CALVILIO.POS.Common.Localization;
using Newtonsoft.Json.Linq;
using System.Xml.Linq;
using static CALVILIO.POS.Common.Localization.Res;

namespace CALVILIO.POS.Server.Extensions
{
    public class XOptionalNullable<T> : IComparable<XOptionalNullable<T>>, IXOptional
    {
        private readonly string nodeOrAttribute;
        /// <summary>
        /// isPresent is false only for NotFound, and hasValue is checked only after isPresent.
        /// </summary>
        private readonly bool isPresent;
        private readonly bool hasValue;
        private readonly T value;

        protected XOptionalNullable(string nodeOrAttribute, bool isPresent, bool hasValue, T value)
        {
            this.nodeOrAttribute = nodeOrAttribute;
            this.isPresent = isPresent;
            this.hasValue = hasValue;
            this.value = value;
        }

        public static XOptional<T> NotFound(string nodeOrAttribute)
        {
            return new XOptional<T>(nodeOrAttribute, false, default(T));
        }

        /// <summary>
        /// Present but valueless, used for empty element or attribute text and for JSON null.
        /// </summary>
        public static XOptionalNullable<T> Empty(string nodeOrAttribute)
        {
            return new XOptionalNullable<T>(nodeOrAttribute, true, false, default(T));
        }

        public static XOptional<T> Found(string nodeOrAttribute, T value)
        {
            return new XOptional<T>(nodeOrAttribute, true, value);
        }

        public static XOptionalNullable<T> FromChild(XElement element, string child)
        {
            var childElement = element.Element(child);
            if (childElement == null)
                return NotFound(child);

            // XElement.Value is the element's concatenated text, so an element with no text, such
            // as an empty element, gives Empty.
            var value = childElement.Value;
            return FromValue(child, value);
        }

        public static XOptionalNullable<T> FromAttribute(XElement element, string attribute)
        {
            var nodeAttribute = element.Attribute(attribute);
            if (nodeAttribute == null)
                return NotFound(attribute);

            var value = nodeAttribute.Value;
            return FromValue(attribute, value);
        }

        public static XOptionalNullable<T> FromProperty(JObject token, string property)
        {
            // A missing property gives NotFound, while a property set to JSON null gives Empty.
            if (token.Property(property) == null)
                return NotFound(property);

            if (((JValue)token.Value<object>(property)).Value == null)
                return Empty(property);
            
            if (typeof(T).IsEnum)
                return Found(property, (T)Enum.Parse(typeof(T), token.Value<string>(property)));

            if (typeof (T).Is<TimeSpan>())
                return Found(property, (T)(object)TimeSpan.ParseExact(token.Value<string>(property), @"hh\:mm", System.Globalization.CultureInfo.InvariantCulture));

            // Other types use Json.NET's own conversion of the token to T.
            return Found(property, token.Value<T>(property));
        }

        private static XOptionalNullable<T> FromValue(string attribute, string value)
        {
            // Missing or empty text gives Empty rather than a parse error, so an attribute written
            // as Qty="" is allowed.
            if (string.IsNullOrEmpty(value))
                return Empty(attribute);

            // Format, overflow and cast failures are rethrown as ArgumentException with a
            // localized message naming the value and the attribute. Enum.Parse already throws
            // ArgumentException for an unknown name, and that passes through unwrapped.
            try
            {
                return Found(attribute, Convert<T>(value));
            }
            catch (FormatException e)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_VALUE_IS_NOT_VALID_FOR_ATTRIBUTE, value, attribute), e);
            }
            catch (OverflowException e)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_VALUE_IS_NOT_VALID_FOR_ATTRIBUTE, value, attribute), e);
            }
            catch (InvalidCastException e)
            {
                throw new ArgumentException(Localize.Text(Msg.MSG_VALUE_IS_NOT_VALID_FOR_ATTRIBUTE, value, attribute), e);
            }
        }

        private static TOther Convert<TOther>(string value)
        {
            if (typeof(TOther).IsEnum)
                return (TOther)Enum.Parse(typeof(TOther), value);

            if (typeof (TOther).Is<TimeSpan>())
                return (TOther) (object) TimeSpan.ParseExact(value, @"hh\:mm", System.Globalization.CultureInfo.InvariantCulture);

            // The invariant culture makes "1.5" parse as one and a half whatever the server's
            // locale.
            return (TOther) System.Convert.ChangeType(value, typeof (TOther), System.Globalization.CultureInfo.InvariantCulture);
        }

        #region IXOptional member

        public bool IsPresent
        {
            get { return isPresent; }
        }

        public bool HasValue
        {
            get
            {
                // Calling HasValue on a NotFound instance throws, so callers must check IsPresent
                // first.
                AssertIsPresent();
                return hasValue;
            }
        }

        object IXOptional.Value
        {
            get { return Value; }
        }
        #endregion

        public T Value
        {
            get
            {
                // Presence is checked before emptiness, so the error message tells "not present"
                // apart from "empty".
                AssertIsPresent();
                AssertHasValue();
                return value;
            }
        }

        private void AssertIsPresent()
        {
            if (!IsPresent)
            {
                throw new InvalidOperationException(Localize.Text(Msg.MSG_CANNOT_GET_VALUE_OF_ATTRIBUTE_BECAUSE_IT_IS_NOT_PRESENT, nodeOrAttribute));
            }
        }

        private void AssertHasValue()
        {
            if (!HasValue)
            {
                throw new InvalidOperationException(Localize.Text(Msg.MSG_CANNOT_GET_VALUE_OF_ATTRIBUTE_BECAUSE_IT_IS_EMPTY, nodeOrAttribute));
            }
        }

        /// <summary>
        /// Missing and empty values compare as default(T). For int, Empty against Found(5) compares
        /// 0 with 5 and returns -1, and Empty equals Found(0). For reference types, null sorts
        /// before any value. Values that are not IComparable always compare as equal.
        /// </summary>
        public int CompareTo(XOptionalNullable<T> other)
        {
            T v1 = default(T);
            if (isPresent && hasValue)
                v1 = value;

            T v2 = default(T);
            if (other.isPresent && other.hasValue)
                v2 = other.value;

            if (v1 == null || v2 == null)
                return v1 == null ? (v2 == null ? 0 : -1) : 1;

            if (v1 is IComparable)
                return ((IComparable)v1).CompareTo(v2);

            return 0;
        }

        /// <summary>
        /// Returns the value's text, a localized "empty" text for Empty, or a localized "unknown"
        /// text for NotFound.
        /// </summary>
        public override string ToString()
        {
            if (isPresent && hasValue)
                return Value.ToString();

            if (isPresent)
                return Localize.Text(Msg.MSG_EMPTY);

            return Localize.Text(Msg.MSG_UNKNOWN);
        }
    }
}
