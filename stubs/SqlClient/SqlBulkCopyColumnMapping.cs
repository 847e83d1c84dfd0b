// Stand-in for Microsoft.Data.SqlClient.SqlBulkCopyColumnMapping and its collection (SQL Server
// over PostgreSQL): which source column goes to which destination column.
using System.Collections;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlBulkCopyColumnMapping
    {
        public SqlBulkCopyColumnMapping(string sourceColumn, string destinationColumn)
        {
            SourceColumn = sourceColumn;
            DestinationColumn = destinationColumn;
        }

        public string SourceColumn { get; }

        public string DestinationColumn { get; }
    }

    public sealed class SqlBulkCopyColumnMappingCollection : CollectionBase
    {
        internal SqlBulkCopyColumnMappingCollection() { }

        public SqlBulkCopyColumnMapping Add(string sourceColumn, string destinationColumn)
        {
            var mapping = new SqlBulkCopyColumnMapping(sourceColumn, destinationColumn);
            List.Add(mapping);
            return mapping;
        }
    }
}
