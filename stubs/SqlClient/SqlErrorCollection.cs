// Stand-in for Microsoft.Data.SqlClient.SqlErrorCollection (SQL Server over PostgreSQL).
using System.Collections;

namespace Microsoft.Data.SqlClient
{
    /// <summary>
    /// SqlClient's collection also implements ICollection; this one only IEnumerable.
    /// </summary>
    public sealed class SqlErrorCollection : IEnumerable
    {
        private readonly List<SqlError> errors = new List<SqlError>();

        internal SqlErrorCollection() { }

        public int Count => errors.Count;

        public SqlError this[int index] => errors[index];

        internal void Add(SqlError error) => errors.Add(error);

        public IEnumerator GetEnumerator() => errors.GetEnumerator();
    }
}
