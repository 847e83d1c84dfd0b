/*
 * Reads and writes the value at a dotted property path such as "Customer.Address.City" or
 * "Lines[2].Price", starting from a model type and going one segment at a time with
 * PseudoPropertyInfo. Instances are cached per type and path, so Create is the only way to get
 * one. The constructor walks the path once to find the final property type and whether it can be
 * written, and throws ArgumentException for a segment that does not exist.
 */
using System;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.Common.System.Impl;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class PropertyNavigator
    {
        private static readonly ICache<PropertyCacheKey, PropertyNavigator> CACHE = new Cache<PropertyCacheKey, PropertyNavigator>();

        private readonly bool canWrite;
        private readonly Type modelType;
        private readonly string propertyPath;
        private readonly Type propertyType;

        public static PropertyNavigator Create(Type modelType, string propertyPath)
        {
            var key = new PropertyCacheKey(modelType, propertyPath);

            // The factory builds a navigator only for a type and path not already in the cache.
            return CACHE.Get(key, x => new PropertyNavigator(modelType, propertyPath));
        }

        private PropertyNavigator(Type modelType, string propertyPath)
        {
            this.propertyPath = propertyPath;
            this.modelType = modelType;
            GetTargetPropertyInformation(out this.propertyType, out this.canWrite);
        }

        public string PropertyPath
        {
            get { return propertyPath; }
        }

        public bool CanWrite
        {
            get { return canWrite; }
        }

        public Type PropertyType
        {
            get { return propertyType; }
        }

        public int PropertyDepth
        {
            // Counts the dots, for example 2 for "A.B.C"; this is the index of the last segment
            // once the path is split on '.'.
            get { return propertyPath.Count(x => x == '.'); }
        }

        public void SetValue(object model, object propertyValue)
        {
            var properties = propertyPath.Split('.');
            var obj = model;

            // Walks every segment but the last to reach the object that owns the final property,
            // using each object's runtime type.
            for (var i = 0; i < properties.Length - 1; i++)
            {
                obj = PseudoPropertyInfo.Create(obj.GetType(), properties[i]).GetValue(obj);
            }

            PseudoPropertyInfo.Create(obj.GetType(), properties[properties.Length-1]).SetValue(obj, propertyValue);
        }

        public object GetValue(object model)
        {
            var properties = propertyPath.Split('.');
            var className = modelType;
            var obj = model;

            // Uses the declared type of each segment to find the next one, carrying the value
            // along.
            for (var i = 0; i < properties.Length; i++)
            {
                var pseudoProperty = PseudoPropertyInfo.Create(className, properties[i]);
                
                var classType = pseudoProperty.PropertyType;

                if (classType == null)
                {
                    throw new ArgumentException("No se puede encontrar la propiedad {0} en el tipo {1}".FormatWith(properties[i], className));
                }
                
                obj = pseudoProperty.GetValue(obj);
                className = classType;
            }

            return obj;
        }

        private void GetTargetPropertyInformation(out Type targetPropertyType, out bool canWrite)
        {
            var properties = propertyPath.Split('.');
            canWrite = false;
            targetPropertyType = modelType;

            for (var i = 0; i < properties.Length; i++)
            {
                var pseudoProperty = PseudoPropertyInfo.Create(targetPropertyType, properties[i]);

                var classType = pseudoProperty.PropertyType;

                if (classType == null)
                {
                    throw new ArgumentException("No se puede encontrar la propiedad {0} en el tipo {1}".FormatWith(properties[i], targetPropertyType));
                }

                // Only the last segment's writability remains, since each pass overwrites it;
                // indexed segments count as writable, and the || keeps GetProperty from being
                // called with a name like "Lines[0]".
                canWrite = pseudoProperty.IsIndexedProperty || targetPropertyType.GetProperty(properties[i]).CanWrite;
                targetPropertyType = classType;
            }
        }
    }
}
