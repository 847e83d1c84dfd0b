/*
 * Works out, from one grid column's value type, which filter conditions to offer and which values
 * to suggest. Both properties are recomputed on every read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using static CALVILIO.Common.Loc;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.DataGridViewFilter
{
	public class FilterColumnMetadata
	{
		private readonly DataGridViewColumn column;

		public FilterColumnMetadata(DataGridViewColumn column)
		{
			this.column = column;
		}

		/// <summary>
		/// bool and enum columns get only equal and not equal, plus the null checks when nullable.
		/// Other types get equal and not equal, then Contains for strings, then the null checks for
		/// strings or nullable types, then greater than and less than. For example, string yields
		/// seven conditions and a plain int yields four.
		/// </summary>
		public FilterCondition[] AvailableConditions
		{
			get
			{
				bool nullableValues;
				var type = CoercionUtility.GetUnderlyingType( column.ValueType, out nullableValues );

				var result = new List<FilterCondition>();

				if ( type == typeof( bool ) || type.IsEnum )
				{
					result.AddRange( new[] { FilterCondition.IsEqualTo, FilterCondition.IsNotEqualTo } );
					if ( nullableValues )
					{
						result.AddRange( new[] { FilterCondition.IsNullOrEmpty, FilterCondition.IsNotNullOrEmpty } );
					}
					return result.ToArray();
				}

				result.Add( FilterCondition.IsEqualTo );
				result.Add( FilterCondition.IsNotEqualTo );

				if ( type == typeof( string ) )
				{
					result.Add( FilterCondition.Contains );
				}

				if ( nullableValues || type == typeof( string ) )
				{
					result.AddRange( new[] { FilterCondition.IsNullOrEmpty, FilterCondition.IsNotNullOrEmpty } );
				}

				result.Add( FilterCondition.IsGreaterThan );
				result.Add( FilterCondition.IsLessThan );

				return result.ToArray();
			}
		}

		/// <summary>
		/// A bool column gives the localized yes and no words and an enum column gives its member
		/// texts. Other columns collect distinct non-null values from the grid's DataSource when it
		/// is a non-empty IList, and give an empty array otherwise.
		/// </summary>
		public object[] ExistingValues
		{
			get
			{
				bool nullableValues;
				var type = CoercionUtility.GetUnderlyingType( column.ValueType, out nullableValues );

				if ( type == typeof( bool ) )
				{
					return GetBooleanValues();
				}
				if ( type.IsEnum )
				{
					return GetEnumValues();
				}

				// Get the distinct values in the underlying data
				var collection = ( column.DataGridView ).DataSource as IList;
				if ( collection == null || collection.Count == 0 )
				{
					return new object[ 0 ];
				}

				// The accessor is built from the first item's runtime type, and every item is read
				// through it.
				var accessor = PropertyNavigator.Create( collection[ 0 ].GetType(), column.DataPropertyName );
				var values = new List<object>();
				foreach ( var item in collection )
				{
					var value = accessor.GetValue( item );
					// Contains compares with Equals, so each value is checked against the whole
					// list so far. Sort uses the default comparer, which throws if the values
					// cannot be compared with each other.
					if ( value != null && !values.Contains( value ) )
					{
						values.Add( value );
					}
				}
				values.Sort();

				return values.ToArray();
			}
		}

		private static object[] GetBooleanValues()
		{
			return new object[] { MSG.UI_Yes, MSG.UI_No };
		}

		private object[] GetEnumValues()
		{
			// Enum members are read from the underlying value type, so a nullable enum column yields
			// the same members as its enum.
			var fields = ( Nullable.GetUnderlyingType( column.ValueType ) ?? column.ValueType ).GetFields( BindingFlags.Public | BindingFlags.Static );
			var result = new List<string>();
			foreach ( var field in fields )
			{
				// A member with a DescriptionAttribute shows its description instead of its name;
				// this is the same text FilterValueParser.ParseEnum looks up.
				var attributes = field.GetCustomAttributes( typeof( DescriptionAttribute ), true );
				if ( attributes == null || attributes.Length == 0 )
				{
					result.Add( field.Name );
					continue;
				}

				result.Add( ( ( DescriptionAttribute ) ( attributes[ 0 ] ) ).Description );
			}
			return result.ToArray();
		}
	}
}
