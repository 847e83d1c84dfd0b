/*
 * Converts between a list-like container (an array or any type that is or implements IList<>) and
 * a BindingList<> of the same element type, using reflection. The constructor checks the container
 * type and works out its element type once; ToBindingList copies a container's items into a new
 * BindingList, and FromBindingList turns a BindingList back into an array, a List or a new
 * instance of the container type. Both directions check the argument's runtime type first and
 * throw ArgumentException when it does not match.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace CALVILIO.Windows.Forms.DataBinding
{
    public class BindingListConverter
    {
        private readonly Type containerType;
        private readonly Type elementType;

        /// <summary>
        /// Validation runs before the element type is looked up, because GetElementType assumes an
        /// array or an IList&lt;&gt; is present and would otherwise fail inside First.
        /// </summary>
        public BindingListConverter(Type containerType)
        {
            AssertContainerTypeIsValid(containerType);
            this.containerType = containerType;
            elementType = GetElementType(containerType);
        }

        public Type ElementType
        {
            get { return elementType; }
        }

        /// <summary>
        /// Accepts arrays, IList&lt;&gt; itself (for example IList&lt;string&gt;) and any type
        /// implementing it (for example List&lt;int&gt; or Collection&lt;int&gt;); any other type,
        /// such as a plain IEnumerable&lt;&gt;, throws ArgumentException.
        /// </summary>
        private static void AssertContainerTypeIsValid(Type containerType)
        {
            if (containerType.IsArray) return;

            Func<Type, bool> isIList = x => (x.IsGenericType && x.GetGenericTypeDefinition() == typeof (IList<>));
            if (isIList(containerType) || containerType.GetInterfaces().Any(isIList)) return;

            throw new ArgumentException(string.Format("{0} must implement IList<> or be an Array", containerType.Name));
        }

        /// <summary>
        /// Accepts the converter's container type or any subtype. Items are read through the
        /// non-generic IList, which arrays and List&lt;&gt; both implement, and are added one by
        /// one, so an int[] {1, 2} becomes a BindingList&lt;int&gt; holding 1 and 2 in the same
        /// order.
        /// </summary>
        public object ToBindingList(object container)
        {
            if (!containerType.IsAssignableFrom(container.GetType()))
            {
                throw new ArgumentException($"Cannot convert to BindingList. Invalid parameter type.");
            }

            Type resultType = typeof (BindingList<>).MakeGenericType(elementType);
            object bindingList = Activator.CreateInstance(resultType);
            // Add is looked up by name on the closed BindingList type, since the element type is
            // known only at run time.
            MethodInfo addMethod = resultType.GetMethod("Add");
            foreach (object item in (IList) container)
            {
                addMethod.Invoke(bindingList, new[] {item});
            }

            return bindingList;
        }

        private static Type GetElementType(Type containerType)
        {
            // For a list this takes the generic argument of the IList<> it is or implements.
            if (containerType.IsArray) return containerType.GetElementType();
            Func<Type, bool> isIList = x => (x.IsGenericType && x.GetGenericTypeDefinition() == typeof (IList<>));
            // When a type implements more than one IList<>, the first one reported by
            // GetInterfaces decides the element type.
            Type listType = isIList(containerType) ? containerType : containerType.GetInterfaces().First(isIList);
            return listType.GetGenericArguments()[0];
        }

        public object FromBindingList(object list)
        {
            Type resultType = typeof (BindingList<>).MakeGenericType(elementType);
            // A subclass of BindingList<elementType> also passes this check.
            if (!resultType.IsAssignableFrom(list.GetType()))
            {
                throw new ArgumentException(string.Format("El parámetro no es del tipo BindingList<{0}>.", elementType.Name), "list");
            }

            // Returns a new array or List of the element type, matching the kind of container this
            // converter was built for; a container type that a List cannot be assigned to, such as
            // a Collection<> subclass, is created as that type and filled item by item.
            if (!containerType.IsArray && !containerType.IsAssignableFrom(typeof(List<>).MakeGenericType(elementType)))
            {
                object container = Activator.CreateInstance(containerType);
                MethodInfo addMethod = typeof(ICollection<>).MakeGenericType(elementType).GetMethod("Add");
                foreach (object item in (IList) list) addMethod.Invoke(container, new[] {item});
                return container;
            }
            // For List<string> or IList<string> containers, ToList is used and yields a
            // List<string>; for string[] containers, ToArray yields a string[]. In both cases the
            // BindingList is passed as the IEnumerable source.
            MethodInfo method = (containerType.IsArray ? typeof(Enumerable).GetMethod("ToArray") : typeof(Enumerable).GetMethod("ToList"));
            return method.MakeGenericMethod(elementType).Invoke(null, new object[]{list});
        }
    }
}
