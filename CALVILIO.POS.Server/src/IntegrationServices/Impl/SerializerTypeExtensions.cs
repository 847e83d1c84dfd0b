/*
 * Type tests and reflection helpers for serializing models. They decide whether a property type is
 * an array or a primitive-like value, and they unwrap XOptional, XOptionalNullable and Nullable to
 * the type inside. They also build found or not-found XOptionalNullable values for a property at
 * run time.
 */
using System;
using System.Drawing;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.IntegrationServices.Impl
{
	public static class SerializerTypeExtensions
	{
		public static Type GetArrayElementType(this Type arrayType)
		{
			// Expects the array type itself; Type.GetElementType returns null for a wrapper such
			// as XOptional<int[]>.
			return arrayType.GetElementType();
		}

		public static bool IsArray(this Type propertyType)
		{
			// The extension recurses through XOptional layers, so XOptional<int[]> counts as an
			// array while XOptionalNullable<int[]> does not.
			return propertyType.IsArray || propertyType.IsOptional() && propertyType.GetUnderlyingType().IsArray();
		}

		public static bool IsPrimitive(this Type propertyType)
		{
			Type[] primitives = { typeof(string), typeof(bool), typeof(int), typeof(bool), typeof(decimal), typeof(DateTime), typeof(TimeSpan), typeof(Color) };

			if (propertyType.IsIn(primitives) || propertyType.IsEnum)
			{
				return true;
			}

			// Unwraps just one level, so XOptional<int?> is not treated as primitive, since int?
			// itself is not in the list.
			if (propertyType.IsOptional() || propertyType.IsOptionalNullable() || propertyType.IsNullable())
			{
				var underlyingType = propertyType.GetUnderlyingType();
				return underlyingType.IsIn(primitives) || underlyingType.IsEnum;
			}

			return false;
		}

		public static bool IsNullable(this Type propertyType)
		{
			return propertyType.IsGenericType && propertyType.GetGenericTypeDefinition() == typeof(Nullable<>);
		}

		public static object Found(this System.Reflection.PropertyInfo property, object value)
		{
			// Calls the static Found of XOptionalNullable built over the property's underlying
			// type, naming the value after the property, as SaleCenterModel does by hand with
			// NotFound.
			return typeof(XOptionalNullable<>)
				.MakeGenericType(property.PropertyType.GetUnderlyingType())
				.GetMethod("Found", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
				.Invoke(null, new[] { property.Name, value });
		}

		public static object NotFound(this System.Reflection.PropertyInfo property)
		{
			return typeof(XOptionalNullable<>)
				.MakeGenericType(property.PropertyType.GetUnderlyingType())
				.GetMethod("NotFound", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public)
				.Invoke(null, new object[] { property.Name });
		}

		public static Type GetUnderlyingType(this Type type)
		{
			// Takes the first generic argument of any generic type, not only of the wrappers:
			// XOptional<int> gives int, and a two-argument type gives its first argument.
			return type.IsGenericType ? type.GetGenericArguments()[0] : type;
		}

		public static bool IsOptional(this Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(XOptional<>);
		}

		public static bool IsOptionalNullable(this Type type)
		{
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(XOptionalNullable<>);
		}
	}
}
