/*
 * Resolves one path segment, either a plain property name or the indexed form "Name[n]", on an
 * owner type, and gets or sets it on an object. An indexed segment reaches the n-th element of a
 * collection property through IList; its type is the array's element type or the argument of the
 * IList<T> the collection implements. Instances are cached per owner type and segment, so Create
 * is the only way to get one, and the constructor throws when the named property does not exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text.RegularExpressions;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.Common.System.Impl;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class PseudoPropertyInfo
    {
        private static readonly ICache<PropertyCacheKey, PseudoPropertyInfo> CACHE = new Cache<PropertyCacheKey, PseudoPropertyInfo>();
        /// <summary>
        /// Matches a word name followed by one decimal index in brackets, for example "Lines[12]"
        /// gives name "Lines" and index 12; "Lines[-1]" or "Lines[i]" do not match, are treated as
        /// plain names and then fail the existence check.
        /// </summary>
        private static readonly Regex regex = new Regex(@"^(?<propertyName>\w+)\[(?<indexValue>\d+)\]$", RegexOptions.Compiled);

        private readonly string indexedPropertyName;
        private readonly int indexValue;
        private readonly bool isIndexedProperty;
        private readonly string propertyExpression;
        private readonly Type propertyOwnerType;
        private readonly Type propertyType;

        #region PseudoPropertyInfo Factory

        public static PseudoPropertyInfo Create(Type modelType, string propertyPath)
        {
            var key = new PropertyCacheKey(modelType, propertyPath);

            return CACHE.Get(key, x => new PseudoPropertyInfo(modelType, propertyPath));
        }

        private PseudoPropertyInfo(Type propertyOwnerType, string propertyExpression)
        {

            this.propertyExpression = propertyExpression;
            this.propertyOwnerType = propertyOwnerType;
            Match match = regex.Match(this.propertyExpression);

            isIndexedProperty = match.Success;

            if (isIndexedProperty)
            {
                indexedPropertyName = match.Groups["propertyName"].Value;
                // A digit run beyond the int range makes int.Parse throw OverflowException.
                indexValue = int.Parse(match.Groups["indexValue"].Value);
            }

            // For an indexed segment this checks the collection property, not the whole
            // expression.
            if (propertyOwnerType.GetProperty(PropertyName) == null)
            {
               throw new ArgumentException("Property {0} does not exist in type {1}".FormatWith(propertyExpression, propertyOwnerType.FullName));
            }

            propertyType = GetPseudoPropertyType();
        }

        #endregion

        public bool IsIndexedProperty
        {
            get { return isIndexedProperty; }
        }

        public string PropertyName
        {
            get { return isIndexedProperty ? indexedPropertyName : propertyExpression; }
        }

        public Type PropertyType
        {
            get { return propertyType; }
        }

        /// <summary>
        /// Only indexed segments have an index; asking a plain one throws.
        /// </summary>
        public int IndexValue
        {
            get
            {
                if (!isIndexedProperty)
                {
                    throw new InvalidOperationException("Cannot get IndexValue because the property {0} is not an indexed property".FormatWith(propertyExpression));
                }
                return indexValue;
            }
        }

        public object GetValue(object target)
        {
            return IsIndexedProperty ? GetValueOfIndexedProperty(target) : GetValueOfNonIndexedProperty(target);
        }

        public void SetValue(object target, object value)
        {
            if (IsIndexedProperty)
            {
                SetValueOfIndexedProperty(target, value);
            }
            else
            {
                SetValueOfNonIndexedProperty(target, value);
            }
        }

        private void SetValueOfNonIndexedProperty(object target, object value)
        {
            // The property is looked up by name on the target's runtime type, not on the owner
            // type.
            target.GetType().GetProperty(propertyExpression).SetValue(target, value, null);
        }

        private void SetValueOfIndexedProperty(object target, object value)
        {
            // Writes through the IList indexer; an index outside the list makes the list throw.
            GetTargetCollectionAsIList(target)[IndexValue] = value;
        }

        private object GetValueOfIndexedProperty(object target)
        {
            return GetTargetCollectionAsIList(target)[IndexValue];
        }

        private IList GetTargetCollectionAsIList(object target)
        {
            // The collection must implement the non-generic IList; otherwise the cast gives null
            // and an ArgumentException follows.
            var anIList = target.GetType().GetProperty(PropertyName).GetValue(target, null) as IList;

            if (anIList == null)
            {
                throw new ArgumentException("Cannot get indexed value of property {0} from type {1}".FormatWith(PropertyName, target.GetType().FullName));
            }
            return anIList;
        }

        private object GetValueOfNonIndexedProperty(object target)
        {
            return target.GetType().GetProperty(propertyExpression).GetValue(target, null);
        }

        private Type GetPseudoPropertyType()
        {
            if (IsIndexedProperty)
            {
                var propertyType = propertyOwnerType.GetProperty(PropertyName).PropertyType;

                // Example: a Line[] property gives Line; a List<Line> property gives Line through
                // its IList<Line> interface.
                return propertyType.IsArray ? propertyType.GetElementType() : GetGenericParameterOfIList(propertyType);
            }
            return propertyOwnerType.GetProperty(propertyExpression).PropertyType;
        }

        private Type GetGenericParameterOfIList(Type type)
        {
            // A non-generic type with no interfaces cannot hold an element type.
            if(!type.IsGenericType && type.GetInterfaces().Length == 0)
            {
                throw new InvalidOperationException("Cannot get type of collection of pseudoproperty {0}".FormatWith(propertyExpression));
            }

            // Covers a property declared as IList<T> itself, whose interfaces do not include
            // IList<T>.
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IList<>))
            {
                return type.GetGenericArguments()[0];
            }

            // Otherwise takes the first IList<T> the type implements.
            foreach (var @interface in type.GetInterfaces())
            {
                if (@interface.IsGenericType && @interface.GetGenericTypeDefinition() == (typeof(IList<>)))
                {
                    return @interface.GetGenericArguments()[0];
                }
            }
            throw new InvalidOperationException("Cannot get type of collection of pseudoproperty {0}".FormatWith(propertyExpression));
        }
    }
 }
