/*
 * Compares two items by the value of one public property of T, found by name through reflection,
 * for sorting grid rows.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace CALVILIO.Windows.Forms
{
    internal class PropertyComparer<T> : IComparer<T> where T : class
    {
        private readonly PropertyInfo sortProperty;
        private readonly int orderFactor = 1;
        
        public PropertyComparer(string propertyName)
        {
            Type type = typeof(T);
            sortProperty = type.GetProperty(propertyName);
        }
        
        public PropertyComparer(string propertyName, SortOrder order) : this(propertyName)
        {
            if (order == SortOrder.Descending)
                orderFactor = -1;
        }
        
        public int Compare(T x, T y)
        {
            // An unknown property name, a null item, or a null or non-IComparable value on x makes
            // the pair compare equal.
            if (sortProperty == null)
                return 0;
            
            if (x == null || y == null)
                return 0;
            
            var obj = sortProperty.GetValue(x, null) as IComparable;
            var value = sortProperty.GetValue(y, null);
            if (obj == null)
                return 0;
            // Descending multiplies the result by -1: values 3 and 5 give a negative result
            // ascending and a positive one descending.
            return obj.CompareTo(value) * orderFactor;
        }
    }
}
