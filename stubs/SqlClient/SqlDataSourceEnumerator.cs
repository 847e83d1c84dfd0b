// Stand-in for Microsoft.Data.Sql.SqlDataSourceEnumerator (SQL Server over PostgreSQL): lists the
// database server on this machine when it answers on its port.
using System.Data;
using System.Net.Sockets;

namespace Microsoft.Data.Sql
{
    public sealed class SqlDataSourceEnumerator
    {
        private SqlDataSourceEnumerator() { }

        public static SqlDataSourceEnumerator Instance { get; } = new SqlDataSourceEnumerator();

        public DataTable GetDataSources()
        {
            var table = new DataTable("SqlDataSources");
            table.Columns.Add("ServerName", typeof(string));
            table.Columns.Add("InstanceName", typeof(string));
            table.Columns.Add("IsClustered", typeof(string));
            table.Columns.Add("Version", typeof(string));
            try
            {
                using (var client = new TcpClient())
                {
                    if (client.ConnectAsync("127.0.0.1", 5432).Wait(TimeSpan.FromSeconds(2)) && client.Connected)
                        table.Rows.Add("127.0.0.1", "", "No", "");
                }
            }
            catch (Exception)
            {
                // no server answers: the list stays empty
            }
            return table;
        }
    }
}
