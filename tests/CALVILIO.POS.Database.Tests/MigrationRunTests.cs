/*
 * Runs single migrations against rows written directly with SQL and checks the values each one
 * leaves. Each test builds a user and a POS through the NHibernate repositories inside a unit of
 * work. It then writes the rows under test through a StandardDBGateway on the fixture's connection
 * string, runs the migration's Up, and reads one value back through the same gateway.
 */
using System;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.DB.Impl.Migrations;
using CALVILIO.POS.Persistence.Repositories;
using Xunit;

namespace CALVILIO.POS.Database.Tests
{
    /// <summary>A database of its own, so that its VAT and version do not meet those of the other tests.</summary>
    [Xunit.CollectionDefinition(Name)]
    public class MigrationRunCollection : Xunit.ICollectionFixture<DatabaseFixture>
    {
        public const string Name = "migration runs";
    }

    /// <summary>
    /// Migrations whose HasBeenApplied is always false, run on rows that a later version stored.
    /// Each run stamps its own version, so the newest one is stamped back afterwards.
    /// </summary>
    [Collection(MigrationRunCollection.Name)]
    public class MigrationRunTests
    {
        private readonly StandardDBGateway gateway;

        public MigrationRunTests(DatabaseFixture db)
        {
            gateway = new StandardDBGateway(db.ConnectionString);
        }

        [Fact]
        public void Migration_67_keeps_the_sales_order_id_of_a_sales_order_cancellation()
        {
            var ids = Persist.InUnitOfWork(() => UserAndPos());
            // ItemId 70 stands for the sales order of this "S" cancellation, and TicketId 71 is
            // what the later select finds the row by; after the migration ItemId must still be 70.
            Execute("insert into Cancellation (Reason, BusinessDay, CreationDate, UserId, PosId, ItemType, ItemId, TicketId) values (@reason, @day, @day, @userId, @posId, @itemType, @orderId, @ticketId)",
                ("@reason", "Cliente"), ("@day", DateTime.Today), ("@userId", ids[0]), ("@posId", ids[1]), ("@itemType", "S"), ("@orderId", 70), ("@ticketId", 71));

            Run(new Migration_67_0_0());

            Assert.Equal(70, Convert.ToInt32(Execute("select ItemId from Cancellation where TicketId = @ticketId", ("@ticketId", 71))));
        }

        [Fact]
        public void Migration_640_fills_the_card_processor_flag_and_keeps_the_blind_opening_of_the_cash_control()
        {
            var ids = Persist.InUnitOfWork(() => UserAndPos());
            // UseCardProcessor starts as null so the migration has a flag to fill, while cash
            // control and its blind opening both start on.
            Execute("update Pos set [Type] = @type, UseCardProcessor = null, UseCashControl = @on, UseCashControlBlindOpening = @on where Id = @posId",
                ("@type", "2"), ("@on", true), ("@posId", ids[1]));

            Run(new Migration_640_0_0());

            // The null flag must come out false, and the blind opening flag set before the run
            // must stay true.
            Assert.False(Convert.ToBoolean(Execute("select UseCardProcessor from Pos where Id = @posId", ("@posId", ids[1]))));
            Assert.True(Convert.ToBoolean(Execute("select UseCashControlBlindOpening from Pos where Id = @posId", ("@posId", ids[1]))));
        }

        /// <summary>A user and a POS of a new workplace, whose service charge takes a VAT.</summary>
        private static int[] UserAndPos()
        {
            // The collection's tests share one database, so VAT 1 may already exist from an
            // earlier test and is created only when missing.
            var vat = new NHVatRepository().FindById(1);
            if (vat == null)
            {
                vat = new Vat(1, "IVA 10", 0.10m, 0m);
                new NHVatRepository().SaveNew(vat);
            }
            var workplace = new Workplace { ServiceChargeSettings = new ServiceChargeSettings(0m, vat, TicketType.VatIncluded, false) };
            new NHWorkplaceRepository().Save(workplace);
            var group = new PosGroup("Barra", workplace);
            new NHPosGroupRepository().Save(group);
            var user = new User("Ana");
            new NHUserRepository().Save(user);
            var pos = new Pos("TPV") { Group = group };
            new NHPosRepository().Save(pos);
            return new[] { user.Id, pos.Id };
        }

        /// <summary>Runs the SQL with these parameters and gives its first value.</summary>
        private object Execute(string sql, params (string Name, object Value)[] parameters)
        {
            object result = null;
            gateway.Execute(ctx => ctx.WithCommand(sql, cmd =>
            {
                foreach (var p in parameters)
                    ctx.AddParameterWithValue(cmd, p.Name, p.Value);
                // The value is caught inside the callback into result; ExecuteScalar gives the
                // first column of the first row, or null when no row comes back.
                result = cmd.ExecuteScalar();
            }));
            return result;
        }

        private void Run(Migration migration)
        {
            try
            {
                migration.Up(gateway);
            }
            finally
            {
                // In a finally block, so the version is stamped back even when Up throws; the
                // empty callback ignores whatever the updater passes it.
                new DBUpdater(gateway, x => { }).SetVersionToEmptyDB();
            }
        }
    }
}
