/*
 * Holds a connection provider, dialect and driver class together with a SQL Server connection
 * string whose parts can be read and changed one by one. The string is parsed into a
 * SqlConnectionStringBuilder on first use, and ConnectionString and every part property read and
 * write that one shared builder, so setting Server or DBName changes ConnectionString too.
 * OriginalConnectionString keeps the constructor's text whatever is edited later. Equality
 * compares the three provider strings and the builder's current connection string.
 */
using System;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Infrastructure.Configuration
{
    public class HibernateSettings
    {
        private readonly string connectionProvider;
        private readonly string dialect;
        private readonly string driverClass;
        private readonly string originalConnectionString;

        /// <summary>
        /// Built on first access, so a malformed connection string throws from the first property
        /// read rather than from the constructor.
        /// </summary>
        private readonly Lazy<SqlConnectionStringBuilder> connectionStringBuilder;

        public HibernateSettings(string connectionProvider, string dialect, string driverClass, string connectionString)
        {
            this.connectionProvider = connectionProvider;
            this.dialect = dialect;
            this.driverClass = driverClass;

            originalConnectionString = connectionString;
            connectionStringBuilder = new Lazy<SqlConnectionStringBuilder>(() => new SqlConnectionStringBuilder(connectionString));
        }

        public string ConnectionProvider => connectionProvider;

        public string Dialect => dialect;

        public string DriverClass => driverClass;

        public string OriginalConnectionString => originalConnectionString;

        public string ConnectionString
        {
            get => connectionStringBuilder.Value.ConnectionString;
            // Assigning a whole new string reparses it into the same builder, so Server, DBName,
            // User and the other parts all change with it.
            set => connectionStringBuilder.Value.ConnectionString = value;
        }

        public string Server
        {
            get => connectionStringBuilder.Value.DataSource;
            set => connectionStringBuilder.Value.DataSource = value;
        }

        public string DBName
        {
            get => connectionStringBuilder.Value.InitialCatalog;
            set => connectionStringBuilder.Value.InitialCatalog = value;
        }

        public string User
        {
            get => connectionStringBuilder.Value.UserID;
            set => connectionStringBuilder.Value.UserID = value;
        }

        public string Password
        {
            get => connectionStringBuilder.Value.Password;
            set => connectionStringBuilder.Value.Password = value;
        }

        public bool IntegratedSecurity
        {
            get => connectionStringBuilder.Value.IntegratedSecurity;
            set => connectionStringBuilder.Value.IntegratedSecurity = value;
        }

        public string GetMasterDBConnectionString()
        {
            // Works on a copy of the current builder, so setting the catalog to master leaves this
            // instance's DBName alone; e.g. Data Source=a;Initial Catalog=pos yields Data
            // Source=a;Initial Catalog=master.
            SqlConnectionStringBuilder masterDBConnectionStringBuilder = new SqlConnectionStringBuilder(connectionStringBuilder.Value.ConnectionString);
            masterDBConnectionStringBuilder.InitialCatalog = "master";
            return masterDBConnectionStringBuilder.ConnectionString;
        }

        public bool Equals(HibernateSettings obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Compares the builder's current, keyword-normalized string rather than
            // OriginalConnectionString, so equivalent strings written differently can compare
            // equal; this forces both lazy builders to be created.
            return Equals(obj.connectionProvider, connectionProvider) && Equals(obj.connectionStringBuilder.Value.ConnectionString, connectionStringBuilder.Value.ConnectionString) && Equals(obj.dialect, dialect) && Equals(obj.driverClass, driverClass);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
            {
                return false;
            }
            if (ReferenceEquals(this, obj))
            {
                return true;
            }
            // An exact type test, so an instance of a subclass never equals a HibernateSettings
            // here.
            if (obj.GetType() != typeof(HibernateSettings))
            {
                return false;
            }
            return Equals((HibernateSettings)obj);
        }

        public override int GetHashCode()
        {
            // Each field's hash is folded in by multiplying the running value by 397 and xoring;
            // unchecked lets the multiplication wrap on overflow instead of throwing.
            unchecked
            {
                int result = ( connectionProvider != null ? connectionProvider.GetHashCode() : 0);
                result = (result*397) ^ (connectionStringBuilder != null ? connectionStringBuilder.GetHashCode() : 0);
                result = (result * 397) ^ (dialect != null ? dialect.GetHashCode() : 0);
                result = (result * 397) ^ (driverClass != null ? driverClass.GetHashCode() : 0);

                return result;
            }
        }
    }
}
