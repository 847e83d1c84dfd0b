/*
 * Helpers for building SQL text and commands by hand. They bracket names, add the @ prefix to
 * parameters, map CLR types to SqlDbType and to column type text, turn values into literals, and
 * read columns that may be null from a data reader.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.POS.Common.Localization;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Infrastructure.Extensions
{
    public static class SqlExtensions
    {
        public static string Join(this IEnumerable<string> strings, string separator)
        {
            return string.Join(separator, strings.ToArray());
        }

        public static string ToSqlName(this string @string)
        {
            // For example, "Order" becomes "[Order]". Any brackets already inside the name are
            // left as they are.
            return string.Format("[{0}]", @string);
        }

        public static string ToSqlParam(this string @string)
        {
            return string.Format("@{0}", @string);
        }

        /// <summary>
        /// Enums map to Int because their value is stored. Any type not listed, including nullable
        /// value types, throws with a localized message.
        /// </summary>
        public static SqlDbType ToSqlType(this Type type)
        {
            if (type == typeof(string))
                return SqlDbType.NVarChar;

            if (type == typeof(DateTime))
                return SqlDbType.DateTime;

            if (type == typeof(decimal))
                return SqlDbType.Decimal;

            if (type == typeof(int))
                return SqlDbType.Int;

            if (type == typeof(short))
                return SqlDbType.SmallInt;

            if (type == typeof(long))
                return SqlDbType.BigInt;

            if (type == typeof(bool))
                return SqlDbType.Bit;

            if (type == typeof(Guid))
                return SqlDbType.UniqueIdentifier;

            if (type == typeof(byte[]))
                return SqlDbType.VarBinary;

            if (type.IsEnum)
                return SqlDbType.Int;

            throw new Exception(Localize.Text(Res.Msg.MSG_TYPE_CANNOT_BE_CONVERTED, type.Name));
        }

        /// <summary>
        /// Adds the fixed sizes used for generated column definitions: strings become
        /// "NVarChar(512)" and decimals become "Decimal(20,10)". Other types get the bare enum
        /// name, such as "Int".
        /// </summary>
        public static string FormatSqlType(this Type type)
        {
            var sqlType = type.ToSqlType();
            var str = sqlType.ToString();

            if (sqlType == SqlDbType.NVarChar)
                str += "(512)";

            if (sqlType == SqlDbType.Decimal)
                str += "(20,10)";

            return str;
        }

        /// <summary>
        /// Produces SQL literal text. Null and DBNull become null, and int values are written
        /// unquoted. Everything else is quoted with single quotes doubled, so O'Brien becomes
        /// 'O''Brien'. Dates and decimals are converted using Convert.ToString, which follows the
        /// current culture.
        /// </summary>
        public static string FormatSqlValue(this object value)
        {
            if (value == DBNull.Value || value == null)
                return "null";

            if (value.GetType() == typeof(int))
                return value.ToString();

            return String.Format("'{0}'", Convert.ToString(value).Replace("'", "''"));
        }

        public static void AddParameterFor(this SqlCommand cmd, DataColumn column)
        {
            // For string columns, the DataColumn's MaxLength becomes the parameter size.
            if (column.DataType == typeof(string))
                cmd.Parameters.Add(column.ColumnName.ToSqlParam(), column.DataType.ToSqlType(), column.MaxLength);
            else
                cmd.Parameters.Add(column.ColumnName.ToSqlParam(), column.DataType.ToSqlType());
        }

        public static int? GetNullableInt32(this IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? null : (int?)reader.GetInt32(column);
        }

        public static decimal? GetNullableDecimal(this IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? null : (decimal?)reader.GetDecimal(column);
        }

        /// <summary>
        /// A database null is returned as Guid.Empty rather than as a nullable value.
        /// </summary>
        public static Guid GetNullableGuid(this IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? Guid.Empty : reader.GetGuid(column);
        }

        public static string GetNullableString(this IDataReader reader, int column)
        {
            return reader.IsDBNull(column) ? null : reader.GetString(column);
        }
    }
}
