/*
 * Converts the text of a filter value into an object of a column's value type. bool and enum have
 * their own rules, and every other type goes through Convert.ChangeType. Failures surface as
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using CALVILIO.Common.Extensions;
using static CALVILIO.Common.Loc;
using CALVILIO.Windows.Forms.DataBinding;

namespace CALVILIO.Windows.Forms.DataGridViewFilter
{
	public static class FilterValueParser
	{
		public static object Parse(string text, Type desiredType)
		{
			// If the type is nullable, get the actual type and return null if the text is empty
			bool nullable;
			var type = CoercionUtility.GetUnderlyingType( desiredType, out nullable );
			// Only nullable types turn empty text into null; for a plain int, empty text reaches
			// ChangeType and throws.
			if ( nullable )
			{
				if ( string.IsNullOrEmpty( text ) )
				{
					return null;
				}

				desiredType = type;
			}

			if ( desiredType == typeof( bool ) )
			{
				return ParseBool( text );
			}
			if ( desiredType.IsEnum )
			{
				return ParseEnum( text, desiredType );
			}

			// The current culture is used, so "1,5" becomes the double 1.5 only where a comma is
			// the decimal separator.
			return Convert.ChangeType( text, desiredType, CultureInfo.CurrentCulture );
		}

		private static object ParseBool(string text)
		{
			// The accepted words come from comma-separated localized lists, each entry trimmed.
			// The input is lowered and trimmed but the entries are not lowered, so matches need
			// the entries to be in lowercase.
			var trueRepresentations = MSG.UI_TrueRepresentations.Split( ',' ).Select( x => x.Trim() ).ToArray();
			var falseRepresentations = MSG.UI_FalseRepresentations.Split( ',' ).Select( x => x.Trim() ).ToArray();

			text = text.ToLower().Trim();
			if ( Array.IndexOf( trueRepresentations, text ) != -1 )
			{
				return true;
			}
			if ( Array.IndexOf( falseRepresentations, text ) != -1 )
			{
				return false;
			}

			throw new ArgumentException( string.Format( MSG.Err_CannotConvertTextToBooleanValue, text ), "text" );
		}

		private static object ParseEnum(string text, Type desiredType)
		{
			var fields = desiredType.GetFields( BindingFlags.Public | BindingFlags.Static );
			var dictionary = new Dictionary<string, object>();
			foreach ( var field in fields )
			{
				var value = field.GetValue( null );
				var attributes = field.GetCustomAttributes( typeof( DescriptionAttribute ), false );
				if ( attributes == null || attributes.Length == 0 )
				{
					dictionary.Add( field.Name.ToLower(), value );
				}
				else
				{
					dictionary.Add( ( ( DescriptionAttribute ) ( attributes[ 0 ] ) ).Description.ToLower(), value );
				}
			}

			// Keys are lowered member names or descriptions. Unknown text throws
			// KeyNotFoundException, and two members with the same lowered key make Add throw.
			return dictionary[ text.ToLower().Trim() ];
		}
	}
}
