/*
 * Provides a throwaway SQLite database for the NHibernate tests. The constructor maps Item by
 * code, configures NHibernate for a new temp file and creates the schema there, and Dispose
 * deletes the file. Tests build their session factories from Configuration.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using NHibernate;
using NHibernate.Cfg;
using NHibernate.Dialect;
using NHibernate.Mapping.ByCode;
using NHibernate.Tool.hbm2ddl;

namespace CALVILIO.Stack.Tests
{
    public class Item
    {
        /// <summary>
        /// The members are virtual because NHibernate builds proxies that override them.
        /// </summary>
        public virtual int Id { get; set; }
        public virtual string Name { get; set; }
    }

    /// <summary>
    /// A SQLite database file with an Item table, and the NHibernate configuration over it.
    /// </summary>
    public sealed class SqliteDatabase : IDisposable
    {
        private readonly string file = Path.Combine(Path.GetTempPath(), "stack-tests-" + Guid.NewGuid().ToString("N") + ".db");

        public SqliteDatabase()
        {
            // Sets up the native SQLite provider before any connection opens.
            SQLitePCL.Batteries_V2.Init();

            var mapper = new ModelMapper();
            mapper.Class<Item>(map =>
            {
                // Native uses the database's own key generation, so Id is filled in on insert.
                map.Id(x => x.Id, id => id.Generator(Generators.Native));
                map.Property(x => x.Name);
            });

            Configuration = new Configuration().DataBaseIntegration(db =>
            {
                db.Dialect<SQLiteDialect>();
                db.Driver<SqliteDriver>();
                // Turns off reading reserved words from the database when the session factory is
                // built.
                db.KeywordsAutoImport = Hbm2DDLKeyWords.None;
                // With pooling off, closed connections release the file, so Dispose can delete it.
                db.ConnectionString = "Data Source=" + file + ";Pooling=False";
            });
            Configuration.AddMapping(mapper.CompileMappingForAllExplicitlyAddedEntities());
            // Runs the create script against the file without printing it.
            new SchemaExport(Configuration).Create(false, true);
        }

        public Configuration Configuration { get; }

        public ISessionFactory BuildSessionFactory() => Configuration.BuildSessionFactory();

        public void Dispose()
        {
            SqliteConnection.ClearAllPools();
            File.Delete(file);
        }
    }
}
