// Stand-in for Microsoft.Data.SqlClient.SqlDataReader (SQL Server over PostgreSQL): reads the
// Npgsql results, converting where SQL Server and PostgreSQL types differ (a bigint read as int,
// an int read as bit, ...), naming the columns as the SQL text writes them (those of a "*" as the
// table declares them), and reports PostgreSQL errors as SqlException.
using System.Collections;
using System.Data;
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlDataReader : DbDataReader
    {
        private readonly NpgsqlDataReader inner;
        private readonly NpgsqlBatch batch;
        private readonly int earlierRecords;
        private readonly Action onClose;
        private readonly Dictionary<string, string> names;
        private bool closed;

        internal SqlDataReader(NpgsqlDataReader inner, NpgsqlBatch batch, int earlierRecords, Action onClose, Dictionary<string, string> names)
        {
            this.inner = inner;
            this.batch = batch;
            this.earlierRecords = earlierRecords;
            this.onClose = onClose;
            this.names = names;
        }

        private SqlDataReader(int earlierRecords)
        {
            this.earlierRecords = earlierRecords;
        }

        /// <summary>A reader with no result, for a batch that had nothing to run on the server.</summary>
        internal static SqlDataReader Empty(int recordsAffected) => new SqlDataReader(recordsAffected);

        private T Guard<T>(Func<T> action)
        {
            try
            {
                return action();
            }
            catch (NpgsqlException ex)
            {
                throw SqlException.From(ex);
            }
        }

        public override int Depth => 0;

        public override int FieldCount => inner == null ? 0 : inner.FieldCount;

        public override bool HasRows => inner != null && inner.HasRows;

        public override bool IsClosed => closed || (inner?.IsClosed ?? true);

        public override int RecordsAffected
        {
            get
            {
                var own = inner?.RecordsAffected ?? -1;
                if (own < 0)
                    return earlierRecords;
                return Math.Max(0, earlierRecords) + own;
            }
        }

        public override object this[int ordinal] => GetValue(ordinal);

        public override object this[string name] => GetValue(GetOrdinal(name));

        public override bool Read() => inner != null && Guard(() => inner.Read());

        public override bool NextResult() => inner != null && Guard(() => inner.NextResult());

        public override void Close()
        {
            if (closed)
                return;
            closed = true;
            if (inner != null)
            {
                Guard(() =>
                {
                    inner.Close();
                    return 0;
                });
            }
            batch?.Dispose();
            onClose?.Invoke();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                Close();
            base.Dispose(disposing);
        }

        public override DataTable GetSchemaTable() => inner?.GetSchemaTable();

        public override string GetName(int ordinal) => names.TryGetValue(inner.GetName(ordinal), out var written) ? written : inner.GetName(ordinal);

        public override int GetOrdinal(string name) => inner.GetOrdinal(name);

        public override string GetDataTypeName(int ordinal) => inner.GetDataTypeName(ordinal);

        public override Type GetFieldType(int ordinal) => inner.GetFieldType(ordinal);

        public override bool IsDBNull(int ordinal) => inner.IsDBNull(ordinal);

        public override object GetValue(int ordinal) => inner.GetValue(ordinal);

        public override int GetValues(object[] values) => inner.GetValues(values);

        public override IEnumerator GetEnumerator() => new DbEnumerator(this);

        private object Value(int ordinal)
        {
            var value = inner.GetValue(ordinal);
            if (value is DBNull)
                throw new InvalidCastException("Data is Null. This method or property cannot be called on Null values.");
            return value;
        }

        /// <summary>
        /// Unlike SqlClient, whose typed getters throw InvalidCastException when the column holds
        /// another type, these run the value through Convert, so GetInt32 on a bigint column
        /// returns the number when it fits and throws OverflowException when it does not, and
        /// GetGuid also parses a string. Only a null value gives the InvalidCastException from
        /// Value.
        /// </summary>
        public override bool GetBoolean(int ordinal) => Convert.ToBoolean(Value(ordinal), CultureInfo.InvariantCulture);

        public override byte GetByte(int ordinal) => Convert.ToByte(Value(ordinal), CultureInfo.InvariantCulture);

        public override short GetInt16(int ordinal) => Convert.ToInt16(Value(ordinal), CultureInfo.InvariantCulture);

        public override int GetInt32(int ordinal) => Convert.ToInt32(Value(ordinal), CultureInfo.InvariantCulture);

        public override long GetInt64(int ordinal) => Convert.ToInt64(Value(ordinal), CultureInfo.InvariantCulture);

        public override float GetFloat(int ordinal) => Convert.ToSingle(Value(ordinal), CultureInfo.InvariantCulture);

        public override double GetDouble(int ordinal) => Convert.ToDouble(Value(ordinal), CultureInfo.InvariantCulture);

        public override decimal GetDecimal(int ordinal) => Convert.ToDecimal(Value(ordinal), CultureInfo.InvariantCulture);

        public override DateTime GetDateTime(int ordinal) => Convert.ToDateTime(Value(ordinal), CultureInfo.InvariantCulture);

        /// <summary>
        /// SqlClient's GetChar throws NotSupportedException; this stub returns the first character
        /// of a string value, which throws IndexOutOfRangeException on an empty string.
        /// </summary>
        public override char GetChar(int ordinal)
        {
            var value = Value(ordinal);
            return value is string s ? s[0] : Convert.ToChar(value, CultureInfo.InvariantCulture);
        }

        public override string GetString(int ordinal)
        {
            var value = Value(ordinal);
            return value as string ?? Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        public override Guid GetGuid(int ordinal)
        {
            var value = Value(ordinal);
            return value is Guid g ? g : Guid.Parse(Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length) =>
            inner.GetBytes(ordinal, dataOffset, buffer, bufferOffset, length);

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length) =>
            inner.GetChars(ordinal, dataOffset, buffer, bufferOffset, length);
    }
}
