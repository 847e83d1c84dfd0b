/*
 * Enables server modules from data already in the database, using a marker table as a pending
 * flag. MarkAsPendingToUpdate creates the table. UpdateFromDB returns at once without the table;
 * otherwise it loads settings, runs five checks, saves and drops the table, so later calls do
 * nothing until the table is created again. The checks only set flags to true and never turn a
 * module off.
 */
namespace CALVILIO.POS.Infrastructure.Configuration.Impl {
	using CALVILIO.POS.Infrastructure.DB;
	using CALVILIO.POS.Infrastructure.DB.Impl;
	using CALVILIO.POS.Infrastructure.System;
	using CALVILIO.Common.Extensions;
	using NHibernate.Linq;

	public class ServerSettingsUpdater : IServerSettingsUpdater {
		private const string TABLE_FLAG = "Settings_Pending_To_Update";
		private readonly IObjectPersister<ServerSettings> settingsStore;
		private readonly DBGateway db;

		public ServerSettingsUpdater(IObjectPersister<ServerSettings> settingsStore, IObjectPersister<HibernateSettings> hibernateSettingsStore) {
			this.settingsStore = settingsStore;
			this.db = new StandardDBGateway(hibernateSettingsStore.Load().ConnectionString);
		}

		public void MarkAsPendingToUpdate() {
			// The table's column is never written; the existence of the table alone is the flag.
			// Calling this again while the table exists does nothing.
			this.db.Execute(ctx => {
				if(!ctx.ExistsTable(TABLE_FLAG))
					ctx.ExecuteNonQuery("create table {0}(Flag int)".F(TABLE_FLAG));
			});
		}

		public void UpdateFromDB() {
			this.db.Execute(ctx => {
				if(!ctx.ExistsTable(TABLE_FLAG)) return;

				var settings = this.settingsStore.Load();

				this.EnableCashControlModule(ctx, settings);
				this.EnableStockControlModule(ctx, settings);
				this.EnableTraceabilityModule(ctx, settings);
				this.EnableSizeAndColorModule(ctx, settings);
				this.EnableZappperModule(ctx, settings);

				// Settings are saved before the table is dropped. If Save throws, DeleteTable is
				// not reached and the flag is still there for the next run.
				this.settingsStore.Save(settings);
				ctx.DeleteTable(TABLE_FLAG);
			});
		}

		private void EnableZappperModule(IDBContext ctx, ServerSettings settings) {
			// Rows in either Zapper table are enough to enable the module.
			if(ctx.ExecuteScalar("select count(Id) from ZapperOperation").As<int>() > 0
				|| ctx.ExecuteScalar("select count(Id) from ZapperPayment").As<int>() > 0)
				settings.EnableZapperModule = true;
		}

		private void EnableSizeAndColorModule(IDBContext ctx, ServerSettings settings) {
			// Products with a DeletionDate are left out of this count, as in the stock and
			// traceability counts below.
			if(ctx.ExecuteScalar("select count(Id) from Product where IsSoldBySizeAndColor = 1 and DeletionDate is null").As<int>() > 0)
				settings.EnableSizeAndColorModule = true;
		}

		private void EnableTraceabilityModule(IDBContext ctx, ServerSettings settings) {
			if(ctx.ExecuteScalar("select count(Id) from Product where HasTraceability = 1 and DeletionDate is null").As<int>() > 0)
				settings.EnableTraceabilityModule = true;
		}

		private void EnableStockControlModule(IDBContext ctx, ServerSettings settings) {
			if(ctx.ExecuteScalar("select count(Id) from Product where HasStockControl = 1 and DeletionDate is null").As<int>() > 0)
				settings.EnableStockModule = true;
		}

		private void EnableCashControlModule(IDBContext ctx, ServerSettings settings) {
			if(ctx.ExecuteScalar("select count(Id) from Pos where UseCashControl = 1 and DeletionDate is null").As<int>() > 0)
				settings.EnableCashControlModule = true;
		}
	}
}
