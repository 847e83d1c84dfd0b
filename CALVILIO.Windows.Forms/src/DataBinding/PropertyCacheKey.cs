/*
 * Key pairing a type with a property path, used by the PropertyNavigator and PseudoPropertyInfo
 * caches; two keys are equal when both the type and the path are equal.
 */
using System;

namespace CALVILIO.Windows.Forms.DataBinding
{
    internal struct PropertyCacheKey
    {
        private readonly Type type;
        private readonly string propertyPath;

        public PropertyCacheKey(Type type, string propertyPath)
        {
            this.type = type;
            this.propertyPath = propertyPath;
        }

        public override bool Equals(object obj)
        {
            if (obj is PropertyCacheKey)
            {
                var other = (PropertyCacheKey)obj;
                return Equals(other.type, type) && Equals(other.propertyPath, propertyPath);
            }

            // Any other kind of object gets the ValueType comparison, which is false for a
            // non-key.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // The multiplier 29 keeps the same path under different types apart in the hash.
            return 29 * type.GetHashCode() + propertyPath.GetHashCode();
        }
    }
}
