// Stand-in for Microsoft.Data.SqlClient.SqlParameter (SQL Server over PostgreSQL): a named
// parameter (@name) with its SqlDbType / DbType; SqlCommand hands it to Npgsql (ToNpgsql).
using System.Data;
using System.Data.Common;
using Npgsql;
using NpgsqlTypes;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlParameter : DbParameter
    {
        private SqlDbType? sqlDbType;
        private DbType? dbType;
        private string parameterName = "";
        private string sourceColumn = "";

        public SqlParameter() { }

        public SqlParameter(string parameterName, object value)
        {
            ParameterName = parameterName;
            Value = value;
        }

        public SqlParameter(string parameterName, SqlDbType dbType)
        {
            ParameterName = parameterName;
            SqlDbType = dbType;
        }

        public SqlParameter(string parameterName, SqlDbType dbType, int size)
            : this(parameterName, dbType)
        {
            Size = size;
        }

        public SqlDbType SqlDbType
        {
            get => sqlDbType ?? ToSqlDbType(DbType);
            set
            {
                sqlDbType = value;
                dbType = null;
            }
        }

        public override DbType DbType
        {
            get => dbType ?? (sqlDbType.HasValue ? ToDbType(sqlDbType.Value) : InferDbType(Value));
            set
            {
                dbType = value;
                sqlDbType = null;
            }
        }

        /// <summary>
        /// Direction is never read by ToNpgsql, so an Output or InputOutput parameter gets no value
        /// back after execution, unlike SqlClient, which fills Value from the server.
        /// </summary>
        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName
        {
            get => parameterName;
            set => parameterName = value ?? "";
        }

        /// <summary>
        /// Size is stored but never handed to Npgsql, so a longer input value goes to the server
        /// whole, unlike SqlClient, which cuts input values down to Size.
        /// </summary>
        public override int Size { get; set; }

        public override string SourceColumn
        {
            get => sourceColumn;
            set => sourceColumn = value ?? "";
        }

        public override bool SourceColumnNullMapping { get; set; }

        public override DataRowVersion SourceVersion { get; set; } = DataRowVersion.Current;

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            dbType = null;
            sqlDbType = null;
        }

        public override string ToString() => ParameterName;

        /// <summary>The name without its '@'.</summary>
        internal string BareName => ParameterName.StartsWith("@") ? ParameterName.Substring(1) : ParameterName;

        /// <summary>
        /// Only the value and the type go into the NpgsqlParameter; Precision and Scale are not
        /// overridden here, so DbParameter's defaults drop whatever is set on them, while SqlClient
        /// keeps and sends both.
        /// </summary>
        internal NpgsqlParameter ToNpgsql()
        {
            var value = Value ?? DBNull.Value;
            var p = new NpgsqlParameter();
            NpgsqlDbType? type = sqlDbType.HasValue ? FromSqlDbType(sqlDbType.Value) : dbType.HasValue ? ToNpgsqlDbType(dbType.Value) : (NpgsqlDbType?)null;
            if (type.HasValue)
            {
                p.NpgsqlDbType = type.Value;
                value = Coerce(value, type.Value);
            }
            else if (value is char c)
                value = c.ToString();
            else if (value is byte b)
                value = (short)b;
            else if (value is sbyte sb)
                value = (short)sb;
            else if (value is ushort us)
                value = (int)us;
            else if (value is uint ui)
                value = (long)ui;
            else if (value is Enum e)
                value = Convert.ChangeType(e, Enum.GetUnderlyingType(e.GetType()));
            p.Value = value;
            return p;
        }

        /// <summary>SQL Server converts the value to the parameter's type; so does this.</summary>
        private static object Coerce(object value, NpgsqlDbType type)
        {
            if (value == DBNull.Value)
                return value;
            switch (type)
            {
                case NpgsqlDbType.Boolean: return value is bool ? value : Convert.ToBoolean(value);
                case NpgsqlDbType.Smallint: return value is short ? value : Convert.ToInt16(value);
                case NpgsqlDbType.Integer: return value is int ? value : Convert.ToInt32(value);
                case NpgsqlDbType.Bigint: return value is long ? value : Convert.ToInt64(value);
                case NpgsqlDbType.Numeric: return value is decimal ? value : Convert.ToDecimal(value);
                case NpgsqlDbType.Double: return value is double ? value : Convert.ToDouble(value);
                case NpgsqlDbType.Real: return value is float ? value : Convert.ToSingle(value);
                case NpgsqlDbType.Text:
                case NpgsqlDbType.Varchar:
                case NpgsqlDbType.Char: return value is string ? value : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                case NpgsqlDbType.Uuid: return value is Guid ? value : value is string s ? Guid.Parse(s) : value;
                case NpgsqlDbType.Timestamp:
                case NpgsqlDbType.Date: return value is DateTime || value is DateTimeOffset ? value : Convert.ToDateTime(value);
                default: return value;
            }
        }

        private static NpgsqlDbType FromSqlDbType(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.BigInt: return NpgsqlDbType.Bigint;
                case SqlDbType.Binary:
                case SqlDbType.Image:
                case SqlDbType.VarBinary:
                case SqlDbType.Timestamp: return NpgsqlDbType.Bytea;
                case SqlDbType.Bit: return NpgsqlDbType.Boolean;
                case SqlDbType.Date: return NpgsqlDbType.Date;
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2:
                case SqlDbType.SmallDateTime: return NpgsqlDbType.Timestamp;
                case SqlDbType.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case SqlDbType.Decimal:
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: return NpgsqlDbType.Numeric;
                case SqlDbType.Float: return NpgsqlDbType.Double;
                case SqlDbType.Int: return NpgsqlDbType.Integer;
                case SqlDbType.Real: return NpgsqlDbType.Real;
                case SqlDbType.SmallInt:
                case SqlDbType.TinyInt: return NpgsqlDbType.Smallint;
                case SqlDbType.Time: return NpgsqlDbType.Time;
                case SqlDbType.UniqueIdentifier: return NpgsqlDbType.Uuid;
                default: return NpgsqlDbType.Text;
            }
        }

        private static NpgsqlDbType? ToNpgsqlDbType(DbType t)
        {
            switch (t)
            {
                case DbType.AnsiString:
                case DbType.AnsiStringFixedLength:
                case DbType.String:
                case DbType.StringFixedLength:
                case DbType.Xml: return NpgsqlDbType.Text;
                case DbType.Binary: return NpgsqlDbType.Bytea;
                case DbType.Boolean: return NpgsqlDbType.Boolean;
                case DbType.Byte:
                case DbType.SByte:
                case DbType.Int16: return NpgsqlDbType.Smallint;
                case DbType.UInt16:
                case DbType.Int32: return NpgsqlDbType.Integer;
                case DbType.UInt32:
                case DbType.Int64: return NpgsqlDbType.Bigint;
                case DbType.UInt64:
                case DbType.Currency:
                case DbType.Decimal:
                case DbType.VarNumeric: return NpgsqlDbType.Numeric;
                case DbType.Double: return NpgsqlDbType.Double;
                case DbType.Single: return NpgsqlDbType.Real;
                case DbType.Date: return NpgsqlDbType.Date;
                case DbType.DateTime:
                case DbType.DateTime2: return NpgsqlDbType.Timestamp;
                case DbType.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case DbType.Time: return NpgsqlDbType.Time;
                case DbType.Guid: return NpgsqlDbType.Uuid;
                default: return null;
            }
        }

        private static DbType ToDbType(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.BigInt: return DbType.Int64;
                case SqlDbType.Binary:
                case SqlDbType.Image:
                case SqlDbType.Timestamp:
                case SqlDbType.VarBinary: return DbType.Binary;
                case SqlDbType.Bit: return DbType.Boolean;
                case SqlDbType.Char: return DbType.AnsiStringFixedLength;
                case SqlDbType.Date: return DbType.Date;
                case SqlDbType.DateTime:
                case SqlDbType.SmallDateTime: return DbType.DateTime;
                case SqlDbType.DateTime2: return DbType.DateTime2;
                case SqlDbType.DateTimeOffset: return DbType.DateTimeOffset;
                case SqlDbType.Decimal: return DbType.Decimal;
                case SqlDbType.Float: return DbType.Double;
                case SqlDbType.Int: return DbType.Int32;
                case SqlDbType.Money:
                case SqlDbType.SmallMoney: return DbType.Currency;
                case SqlDbType.NChar: return DbType.StringFixedLength;
                case SqlDbType.Real: return DbType.Single;
                case SqlDbType.SmallInt: return DbType.Int16;
                case SqlDbType.TinyInt: return DbType.Byte;
                case SqlDbType.Time: return DbType.Time;
                case SqlDbType.UniqueIdentifier: return DbType.Guid;
                case SqlDbType.VarChar:
                case SqlDbType.Text: return DbType.AnsiString;
                case SqlDbType.Xml: return DbType.Xml;
                case SqlDbType.Variant: return DbType.Object;
                default: return DbType.String;
            }
        }

        private static SqlDbType ToSqlDbType(DbType? t)
        {
            switch (t)
            {
                case DbType.Int64: return SqlDbType.BigInt;
                case DbType.Binary: return SqlDbType.VarBinary;
                case DbType.Boolean: return SqlDbType.Bit;
                case DbType.AnsiStringFixedLength: return SqlDbType.Char;
                case DbType.Date: return SqlDbType.Date;
                case DbType.DateTime: return SqlDbType.DateTime;
                case DbType.DateTime2: return SqlDbType.DateTime2;
                case DbType.DateTimeOffset: return SqlDbType.DateTimeOffset;
                case DbType.Decimal:
                case DbType.VarNumeric: return SqlDbType.Decimal;
                case DbType.Double: return SqlDbType.Float;
                case DbType.Int32: return SqlDbType.Int;
                case DbType.Currency: return SqlDbType.Money;
                case DbType.StringFixedLength: return SqlDbType.NChar;
                case DbType.Single: return SqlDbType.Real;
                case DbType.Int16: return SqlDbType.SmallInt;
                case DbType.Byte: return SqlDbType.TinyInt;
                case DbType.Time: return SqlDbType.Time;
                case DbType.Guid: return SqlDbType.UniqueIdentifier;
                case DbType.AnsiString: return SqlDbType.VarChar;
                case DbType.Xml: return SqlDbType.Xml;
                case DbType.Object: return SqlDbType.Variant;
                default: return SqlDbType.NVarChar;
            }
        }

        private static DbType InferDbType(object value)
        {
            switch (value)
            {
                case null:
                case DBNull _: return DbType.String;
                case bool _: return DbType.Boolean;
                case byte _: return DbType.Byte;
                case short _: return DbType.Int16;
                case int _: return DbType.Int32;
                case long _: return DbType.Int64;
                case decimal _: return DbType.Decimal;
                case double _: return DbType.Double;
                case float _: return DbType.Single;
                case DateTime _: return DbType.DateTime;
                case DateTimeOffset _: return DbType.DateTimeOffset;
                case TimeSpan _: return DbType.Time;
                case Guid _: return DbType.Guid;
                case byte[] _: return DbType.Binary;
                default: return DbType.String;
            }
        }
    }
}
