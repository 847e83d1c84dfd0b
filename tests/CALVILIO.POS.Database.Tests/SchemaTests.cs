/*
 * Checks, against the real test database, that the schema holds every table the NHibernate
 * mappings need and carries the newest migration version. It also checks that a server start finds
 * nothing to migrate, and that the column helpers of the migrations keep data in existing rows.
 * Each test opens its own StandardDBGateway or unit of work on the fixture's connection string;
 * nothing is shared between tests but the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.Stack.Persistence;
using Microsoft.Data.SqlClient;
using NHibernate.Cfg;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>
    /// The xUnit collection gives these tests the shared DatabaseFixture and runs them one after
    /// another with the other tests of the same collection.
    /// </summary>
    [Collection(DatabaseCollection.Name)]
    public class SchemaTests
    {
        private readonly DatabaseFixture db;

        public SchemaTests(DatabaseFixture db)
        {
            this.db = db;
        }

        [Fact]
        public void CreateFrom_creates_the_mapped_schema_and_stamps_the_newest_migration_version()
        {
            // The report action discards messages, since nothing is migrated here; the updater is
            // used only to read the stamped version and the newest known one.
            var updater = new DBUpdater(new StandardDBGateway(db.ConnectionString), x => { });

            Assert.Equal(updater.GetMaxMigrationVersion(), updater.GetDBVersion());
            // Every table of the mappings: entities, joined subclasses and collections.
            var cfg = new Configuration().AddAssembly("CALVILIO.POS.Persistence");
            // BuildMappings resolves class and collection mappings so their tables can be read
            // without building a session factory.
            cfg.BuildMappings();
            // Class tables and collection tables are joined with a fixed list of names. Backticks
            // of NHibernate-quoted names are trimmed so they match the real table names. Distinct
            // drops names that several mappings share.
            var tables = cfg.ClassMappings.Select(x => x.Table.Name)
                .Concat(cfg.CollectionMappings.Where(x => x.CollectionTable != null).Select(x => x.CollectionTable.Name))
                .Concat(new[] { "ProductAvailability", "DeliveryPersonBalance", "TranslatableString", "CategoryWorkplaces", "FamilyWorkplaces", "ProductWorkplaces", "LastDiscardTicketNotification", "LastRegisteredAuditEvent", "OccupancyStats", "SuspendedSmartMenuOrderType", "TableOrderSaleCenterStatus", "AddressLocation", "PushNotificationToken", "ReportView" })
                .Select(x => x.Trim('`')).Distinct().ToArray();
            // Guards against a mapping assembly that yields nothing: with no names, the emptiness
            // check below would pass. The count is the failure message.
            Assert.True(tables.Length > 100, tables.Length.ToString());
            // The assertion lists the missing tables, so a failure names each one.
            new StandardDBGateway(db.ConnectionString).Execute(ctx =>
                Assert.Empty(tables.Where(x => !ctx.ExistsTable(x))));
        }

        /// <summary>
        /// What the server's start does in EnvironmentChecker.EnsureDBIsAvailable and
        /// EnsureDBIsUpdated, with the connection string read from its hibernate.cfg.xml: on a
        /// database that CreateFrom made there is nothing to migrate.
        /// </summary>
        [Fact]
        public void The_server_start_connects_and_finds_the_created_database_up_to_date()
        {
            // Opening a connection throws if the server or database can't be reached, and that
            // fails the test before the updater runs.
            var connectionString = new HibernateSettingsStore(db.HibernateFile).Load().OriginalConnectionString;
            using (var connection = new SqlConnection(connectionString))
                connection.Open();

            var reports = new List<string>();
            // Every message the updater reports lands in the list. An empty list after Update
            // means no migration ran.
            var updater = new DBUpdater(new StandardDBGateway(connectionString), reports.Add);
            updater.Update();

            Assert.Empty(reports);
            Assert.Equal(updater.GetMaxMigrationVersion(), updater.GetDBVersion());
        }

        /// <summary>The column helpers of the migrations, as Migration_31_0_0 calls them.</summary>
        [Fact]
        public void A_not_null_column_removed_and_added_back_holds_the_default_for_the_existing_rows()
        {
            // The family is saved in its own unit of work, so its row exists before the column is
            // dropped. ShowInMenuConfiguration starts false, so reading true at the end can only
            // come from the column's default.
            var familyId = Persist.InUnitOfWork(() =>
            {
                var family = new Family("Postres") { ShowInMenuConfiguration = false };
                new NHRepository<Family>().Save(family);
                return family.Id;
            });
            var gateway = new StandardDBGateway(db.ConnectionString);

            // Each step runs in its own gateway call, so every change is applied before the next
            // check reads the schema.
            gateway.Execute(ctx => ctx.RemoveColumn(nameof(Family), nameof(Family.ShowInMenuConfiguration)));
            gateway.Execute(ctx => Assert.False(ctx.ExistsColumn(nameof(Family), nameof(Family.ShowInMenuConfiguration))));
            // The column comes back as non-null bit with default true, which fills the row saved
            // above.
            gateway.Execute(ctx => ctx.AddNotNullColumn(nameof(Family), nameof(Family.ShowInMenuConfiguration), "bit", true));
            gateway.Execute(ctx => Assert.True(ctx.ExistsColumn(nameof(Family), nameof(Family.ShowInMenuConfiguration))));

            // A fresh unit of work loads the row from the database, so the value read is the one
            // the column default wrote.
            Assert.True(Persist.InUnitOfWork(() => new NHRepository<Family>().Get(familyId).ShowInMenuConfiguration));
        }
    }
}
