/*
 * Wraps one option of a list control: either a real value or a null entry, which is marked by a
 * non-null nullValueText. ValueToShow picks the display text in a fixed order: the null text, then
 * the format function, then an enum's description, then the chosen property's value, then
 * ToString.
 */
using System;
using System.Reflection;
using CALVILIO.Common.Extensions;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class ListControlItem
    {
        private readonly object value;
        private readonly Type valueType;
        private string nullValueText;
        private PropertyInfo property;

        protected ListControlItem()
        {
        }

        /// <summary>
        /// The value must not be null, since its runtime type is read here.
        /// </summary>
        public ListControlItem(object value)
        {
            valueType = value.GetType();
            this.value = value;
        }

        /// <summary>
        /// A string argument binds to this overload at compile time, so a string value reaches the
        /// object overload only when passed as object.
        /// </summary>
        public ListControlItem(String nullValueText)
        {
            this.nullValueText = nullValueText;
        }

        public FormatFunction FormatFunction { get; set; }

        public virtual object ValueToShow
        {
            get
            {
                // The null entry returns its text before any other rule is tried.
                if (IsNullListControlItem) return nullValueText;
                if (FormatFunction != null) return FormatFunction(value);
                if (valueType.IsEnum) return ((Enum)value).GetDescription();
                if (property != null) return property.GetValue(value, null);
                return value.ToString();
            }
        }

        public bool IsNullListControlItem
        {
            get { return nullValueText != null; }
        }

        public string NullValueText
        {
            set { nullValueText = value; }
        }

        public virtual object Value
        {
            get { return value; }
        }

        public virtual string PropertyToShow
        {
            // The property is looked up by name on the value's runtime type; an unknown name
            // leaves it null, so ValueToShow falls back to ToString.
            set { property = valueType.GetProperty(value); }
        }
    }
}
