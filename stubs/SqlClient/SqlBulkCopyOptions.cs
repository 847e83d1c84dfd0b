// Stand-in for Microsoft.Data.SqlClient.SqlBulkCopyOptions (SQL Server over PostgreSQL).
namespace Microsoft.Data.SqlClient
{
    [Flags]
    public enum SqlBulkCopyOptions
    {
        Default = 0,
        KeepIdentity = 1,
    }
}
