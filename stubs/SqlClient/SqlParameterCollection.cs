// Stand-in for Microsoft.Data.SqlClient.SqlParameterCollection (SQL Server over PostgreSQL): the
// parameters of a SqlCommand, found by name with or without the '@'.
using System.Collections;
using System.Data;
using System.Data.Common;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlParameterCollection : DbParameterCollection
    {
        private readonly List<SqlParameter> items = new List<SqlParameter>();

        internal SqlParameterCollection() { }

        public override int Count => items.Count;

        public override object SyncRoot => ((ICollection)items).SyncRoot;

        /// <summary>
        /// Unlike SqlClient, which throws ArgumentException when the parameter already belongs to
        /// another SqlParameterCollection, this adds it without that check, so one parameter object
        /// can sit in several collections.
        /// </summary>
        public SqlParameter Add(SqlParameter value)
        {
            items.Add(value ?? throw new ArgumentNullException(nameof(value)));
            return value;
        }

        public override int Add(object value)
        {
            Add((SqlParameter)value);
            return items.Count - 1;
        }

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType) => Add(new SqlParameter(parameterName, sqlDbType));

        public SqlParameter Add(string parameterName, SqlDbType sqlDbType, int size) => Add(new SqlParameter(parameterName, sqlDbType, size));

        public SqlParameter AddWithValue(string parameterName, object value) => Add(new SqlParameter(parameterName, value));

        public override void AddRange(Array values)
        {
            foreach (var value in values)
                Add(value);
        }

        public override void Clear() => items.Clear();

        public override bool Contains(object value) => items.Contains(value as SqlParameter);

        public override bool Contains(string value) => IndexOf(value) >= 0;

        public override void CopyTo(Array array, int index) => ((ICollection)items).CopyTo(array, index);

        public override IEnumerator GetEnumerator() => items.GetEnumerator();

        public override int IndexOf(object value) => items.IndexOf(value as SqlParameter);

        public override int IndexOf(string parameterName)
        {
            var bare = (parameterName ?? "").TrimStart('@');
            return items.FindIndex(x => string.Equals(x.BareName, bare, StringComparison.OrdinalIgnoreCase));
        }

        public override void Insert(int index, object value) => items.Insert(index, (SqlParameter)value);

        public override void Remove(object value) => items.Remove((SqlParameter)value);

        public override void RemoveAt(int index) => items.RemoveAt(index);

        public override void RemoveAt(string parameterName) => items.RemoveAt(IndexOfExisting(parameterName));

        protected override DbParameter GetParameter(int index) => items[index];

        protected override DbParameter GetParameter(string parameterName) => items[IndexOfExisting(parameterName)];

        protected override void SetParameter(int index, DbParameter value) => items[index] = (SqlParameter)value;

        protected override void SetParameter(string parameterName, DbParameter value) => items[IndexOfExisting(parameterName)] = (SqlParameter)value;

        private int IndexOfExisting(string parameterName)
        {
            var index = IndexOf(parameterName);
            if (index < 0)
                throw new IndexOutOfRangeException("An SqlParameter with ParameterName '" + parameterName + "' is not contained by this SqlParameterCollection.");
            return index;
        }

        internal SqlParameter Find(string name)
        {
            var index = IndexOf(name);
            return index < 0 ? null : items[index];
        }
    }
}
