// Stand-in for Microsoft.Data.SqlClient.SqlDataAdapter (SQL Server over PostgreSQL): fills data
// sets from a SqlCommand.
using System.Data;
using System.Data.Common;

namespace Microsoft.Data.SqlClient
{
    public sealed class SqlDataAdapter : DbDataAdapter
    {
        public SqlDataAdapter(SqlCommand selectCommand)
        {
            SelectCommand = selectCommand;
        }
    }
}
