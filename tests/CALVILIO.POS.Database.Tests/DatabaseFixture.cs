using System;
using System.IO;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.NHUtils;
using CALVILIO.Stack.Persistence;
using log4net;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Database.Tests
{
    [Xunit.CollectionDefinition(DatabaseCollection.Name)]
    public class DatabaseCollection : Xunit.ICollectionFixture<DatabaseFixture>
    {
        public const string Name = "database";
    }

    /// <summary>
    /// One database of its own on the local PostgreSQL (bash .ci/postgres), created as the server
    /// creates it: the shipped hibernate.cfg.xml read by HibernateSettingsStore, pointed at a new
    /// database name, then DBCreator.CreateFrom (drop/create, SchemaExport from the mappings of
    /// CALVILIO.POS.Persistence, version stamp). The unit of work is then configured from a copy of
    /// that file saved by the store, through UnitOfWorkConfigurator, as the server does.
    /// </summary>
    public class DatabaseFixture : IDisposable
    {
        public HibernateSettings Settings { get; }

        public string ConnectionString => Settings.ConnectionString;

        /// <summary>The hibernate.cfg.xml of this database, as the server's start reads it.</summary>
        public string HibernateFile { get; }

        public DatabaseFixture()
        {
            Settings = new HibernateSettingsStore().Load();
            Settings.DBName = "dbtests_" + Guid.NewGuid().ToString("N").Substring(0, 12);

            new DBCreator(LogManager.GetLogger(typeof(DatabaseFixture))).CreateFrom(Settings);

            HibernateFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, Settings.DBName + ".cfg.xml");
            File.Copy(HibernateSettingsStore.DefaultNHibernateConfigurationFile, HibernateFile);
            new HibernateSettingsStore(HibernateFile).Save(Settings);
            new UnitOfWorkConfigurator().Configure(HibernateFile);
        }

        public void Dispose()
        {
            UnitOfWork.DisposeUnitOfWorkFactory();
            File.Delete(HibernateFile);
            SqlConnection.ClearAllPools();
            using (var conn = new SqlConnection(Settings.GetMasterDBConnectionString()))
            {
                conn.Open();
                using (var cmd = new SqlCommand("drop database [" + Settings.DBName + "]", conn))
                    cmd.ExecuteNonQuery();
            }
        }
    }
}
