// Stand-in for Microsoft.Data.SqlClient.SqlConnectionStringBuilder (SQL Server over PostgreSQL):
// reads and writes the SQL Server style connection string that the settings hold (Data Source,
// Initial Catalog, User ID, Password, Integrated Security, ...), and turns it into the Npgsql
// connection string for the PostgreSQL server (see ToNpgsql).
using System.Data.Common;
using System.Globalization;
using Npgsql;

namespace Microsoft.Data.SqlClient
{
    /// <summary>
    /// Every keyword is stored under one canonical name, so aliases such as Server or UID read and
    /// write the same entry, and the typed properties turn the raw entries back into strings and
    /// booleans.
    /// </summary>
    public sealed class SqlConnectionStringBuilder : DbConnectionStringBuilder
    {
        /// <summary>Role used for Integrated Security=true (there is no Windows login here).</summary>
        internal static string IntegratedUser => Environment.GetEnvironmentVariable("CALVILIO_PG_USER") ?? "calvilio";

        internal static string IntegratedPassword => Environment.GetEnvironmentVariable("CALVILIO_PG_PASSWORD") ?? "calvilio";

        // every keyword SQL Server accepts that this stand-in knows, under its canonical name
        private static readonly Dictionary<string, string> keywords = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        {
            { "Data Source", "Data Source" }, { "Server", "Data Source" }, { "Address", "Data Source" }, { "Addr", "Data Source" }, { "Network Address", "Data Source" },
            { "Initial Catalog", "Initial Catalog" }, { "Database", "Initial Catalog" },
            { "User ID", "User ID" }, { "UID", "User ID" }, { "User", "User ID" },
            { "Password", "Password" }, { "PWD", "Password" },
            { "Integrated Security", "Integrated Security" }, { "Trusted_Connection", "Integrated Security" },
            { "Persist Security Info", "Persist Security Info" }, { "PersistSecurityInfo", "Persist Security Info" },
            { "Connect Timeout", "Connect Timeout" }, { "Connection Timeout", "Connect Timeout" }, { "Timeout", "Connect Timeout" },
            { "Command Timeout", "Command Timeout" },
            { "Pooling", "Pooling" },
            { "Max Pool Size", "Max Pool Size" }, { "Min Pool Size", "Min Pool Size" },
            { "Application Name", "Application Name" }, { "App", "Application Name" },
            { "Workstation ID", "Workstation ID" }, { "WSID", "Workstation ID" },
            { "MultipleActiveResultSets", "MultipleActiveResultSets" }, { "Multiple Active Result Sets", "MultipleActiveResultSets" },
            { "Encrypt", "Encrypt" }, { "TrustServerCertificate", "TrustServerCertificate" }, { "Trust Server Certificate", "TrustServerCertificate" },
            { "Current Language", "Current Language" }, { "Language", "Current Language" },
            { "Packet Size", "Packet Size" }, { "Network Library", "Network Library" }, { "Net", "Network Library" },
            { "Asynchronous Processing", "Asynchronous Processing" }, { "Async", "Asynchronous Processing" },
            { "Enlist", "Enlist" }, { "Load Balance Timeout", "Load Balance Timeout" }, { "Connection Lifetime", "Load Balance Timeout" },
            { "Failover Partner", "Failover Partner" }, { "AttachDbFilename", "AttachDbFilename" }, { "Replication", "Replication" },
            { "User Instance", "User Instance" }, { "ApplicationIntent", "ApplicationIntent" }, { "MultiSubnetFailover", "MultiSubnetFailover" },
            { "Connect Retry Count", "Connect Retry Count" }, { "ConnectRetryCount", "Connect Retry Count" },
            { "Connect Retry Interval", "Connect Retry Interval" }, { "ConnectRetryInterval", "Connect Retry Interval" },
            { "Transaction Binding", "Transaction Binding" }, { "Type System Version", "Type System Version" },
            { "Column Encryption Setting", "Column Encryption Setting" }, { "Authentication", "Authentication" },
        };

        public SqlConnectionStringBuilder(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override object this[string keyword]
        {
            // A supported keyword that was never set gives null in this stub, unlike SqlClient,
            // which returns that keyword's default value, such as an empty string for Data Source.
            get => TryGetValue(Canonical(keyword), out var value) ? value : null;
            set
            {
                if (value == null)
                    Remove(keyword);
                else
                    base[Canonical(keyword)] = value;
            }
        }

        public override bool Remove(string keyword) => base.Remove(Canonical(keyword));

        /// <summary>
        /// In this stub this is true only for a keyword that has been set, and an unknown keyword
        /// throws ArgumentException through Canonical; SqlClient returns true for any keyword it
        /// supports, set or not, and false for an unknown one.
        /// </summary>
        public override bool ContainsKey(string keyword) => base.ContainsKey(Canonical(keyword));

        public override bool ShouldSerialize(string keyword) => base.ShouldSerialize(Canonical(keyword));

        /// <summary>
        /// An unset keyword gives false and an unknown one throws in this stub, while SqlClient
        /// gives true with the default value for a supported keyword and false for an unknown one;
        /// GetString, GetBool and GetInt rely on that false to fall back to their own defaults.
        /// </summary>
        public override bool TryGetValue(string keyword, out object value) => base.TryGetValue(Canonical(keyword), out value);

        private static string Canonical(string keyword)
        {
            if (keyword == null)
                throw new ArgumentNullException(nameof(keyword));
            if (keywords.TryGetValue(keyword.Trim(), out var canonical))
                return canonical;
            throw new ArgumentException("Keyword not supported: '" + keyword + "'.");
        }

        private string GetString(string key) => TryGetValue(key, out var v) ? Convert.ToString(v, CultureInfo.InvariantCulture) : "";

        private bool GetBool(string key, bool defaultValue)
        {
            if (!TryGetValue(key, out var v) || v == null)
                return defaultValue;
            var s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
            if (s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("yes", StringComparison.OrdinalIgnoreCase) || s.Equals("sspi", StringComparison.OrdinalIgnoreCase))
                return true;
            if (s.Equals("false", StringComparison.OrdinalIgnoreCase) || s.Equals("no", StringComparison.OrdinalIgnoreCase))
                return false;
            throw new ArgumentException("Invalid value for key '" + key + "'.");
        }

        private int GetInt(string key, int defaultValue) =>
            TryGetValue(key, out var v) && v != null ? Convert.ToInt32(v, CultureInfo.InvariantCulture) : defaultValue;

        public string DataSource
        {
            get => GetString("Data Source");
            set => this["Data Source"] = value;
        }

        public string InitialCatalog
        {
            get => GetString("Initial Catalog");
            set => this["Initial Catalog"] = value;
        }

        public string UserID
        {
            get => GetString("User ID");
            set => this["User ID"] = value;
        }

        public string Password
        {
            get => GetString("Password");
            set => this["Password"] = value;
        }

        public bool IntegratedSecurity
        {
            get => GetBool("Integrated Security", false);
            set => this["Integrated Security"] = value;
        }

        public bool PersistSecurityInfo
        {
            get => GetBool("Persist Security Info", false);
            set => this["Persist Security Info"] = value;
        }

        /// <summary>
        /// The Npgsql connection string for the same server and database: host and port from Data
        /// Source ("host", "host,port", "tcp:host,port", "host\instance"; "(local)" and "." are
        /// 127.0.0.1), the database from Initial Catalog ("master", or none, is "postgres"), and the
        /// login; Integrated Security uses the role in CALVILIO_PG_USER / CALVILIO_PG_PASSWORD
        /// (default calvilio / calvilio). The T-SQL helpers live in the schema "sys", so it is on
        /// the search path.
        /// </summary>
        internal string ToNpgsql()
        {
            var host = DataSource.Trim();
            if (host.StartsWith("tcp:", StringComparison.OrdinalIgnoreCase))
                host = host.Substring(4);
            var port = 5432;
            var comma = host.IndexOf(',');
            if (comma >= 0)
            {
                port = int.Parse(host.Substring(comma + 1).Trim(), CultureInfo.InvariantCulture);
                host = host.Substring(0, comma).Trim();
            }
            var slash = host.IndexOf('\\');
            if (slash >= 0)
                host = host.Substring(0, slash);
            if (host == "" || host == "." || host.Equals("(local)", StringComparison.OrdinalIgnoreCase) || host.Equals("localhost", StringComparison.OrdinalIgnoreCase))
                host = "127.0.0.1";

            var database = InitialCatalog;
            if (database == "" || database.Equals("master", StringComparison.OrdinalIgnoreCase))
                database = "postgres";

            var pg = new NpgsqlConnectionStringBuilder
            {
                Host = host,
                Port = port,
                Database = database,
                Username = IntegratedSecurity || UserID == "" ? IntegratedUser : UserID,
                Password = IntegratedSecurity || UserID == "" ? IntegratedPassword : Password,
                Timeout = Math.Max(1, Math.Min(1024, GetInt("Connect Timeout", 15))),
                CommandTimeout = GetInt("Command Timeout", 30),
                Pooling = GetBool("Pooling", true),
                MaxPoolSize = Math.Max(1, GetInt("Max Pool Size", 100)),
                MinPoolSize = GetInt("Min Pool Size", 0),
                PersistSecurityInfo = PersistSecurityInfo,
                ApplicationName = TryGetValue("Application Name", out var app) ? Convert.ToString(app, CultureInfo.InvariantCulture) : "CALVILIO",
                SearchPath = "public,sys",
                IncludeErrorDetail = true,
            };
            return pg.ConnectionString;
        }
    }
}
