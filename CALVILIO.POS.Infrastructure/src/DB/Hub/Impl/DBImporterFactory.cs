/*
 * Builds the importer that applies table data received from a hub to the local database,
 * registering handlers for specific tables that replace or extend the default TableImporter
 * behaviour. Create maps each table name to a handler type. Most handlers receive a database
 * writer and an exception factory through the TableImporter constructor. The RequiredModule
 * handler is instead given the server settings loaded when Create runs. The handlers override base
 * hooks (per-row before and after steps, Import, DeleteOrphanRows, AfterAll) to keep local state
 * consistent or to reject data that conflicts with it.
 */
using System;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Infrastructure.System;
using log4net;
using Microsoft.Data.SqlClient;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
	/// <summary>
	/// Produces a configured IDBImporter; the settings store is read only inside Create, not at
	/// construction.
	/// </summary>
	public class DBImporterFactory : IDBImporterFactory
	{
		readonly IObjectPersister<ServerSettings> settingsStore;

		public DBImporterFactory(IObjectPersister<ServerSettings> settingsStore)
		{
			this.settingsStore = settingsStore;
		}

		#region IDBImporterFactory Members

		/// <summary>
		/// Settings are loaded once per call, so an importer already created keeps the module list
		/// it saw at that moment. Tables not registered here are left to whatever DBImporter does
		/// by default.
		/// </summary>
		public IDBImporter Create()
		{
			DBImporter importer = new DBImporter();
			importer.AddCustom<PosImporter>("Pos");
			importer.AddCustom<SerieImporter>("Serie");
			importer.AddCustom<WorkplaceImporter>("Workplace");
			importer.AddCustom<UserProfileImporter>("UserProfile");
			importer.AddCustom<ProfilePermissionImporter>("ProfilePermission");
			importer.AddCustom<SystemCloseOutImporter>("SystemCloseOut");
			// BulkTableImporter is registered for three tables: StorageOptions, ProductBarcode and
			// ProductCategory.
			importer.AddCustom<BulkTableImporter>("StorageOptions");
			importer.AddCustom<CustomPermissionImporter>("CustomPermission");
			importer.AddCustom<BulkTableImporter>("ProductBarcode");
			importer.AddCustom<BulkTableImporter>("ProductCategory");
			importer.AddCustom<DeliveryPersonBalanceImporter>("DeliveryPersonBalance");
			importer.AddCustom("RequiredModule", new RequiredModuleImporter(settingsStore.Load()));
			return importer;
		}

		#endregion

		/// <summary>
		/// Deletes local custom permissions, and their profile links, whose Ids are absent from the
		/// imported table, then runs the base orphan cleanup.
		/// </summary>
		class CustomPermissionImporter : TableImporter
		{
			public CustomPermissionImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
				: base(dbWriter, exceptionFactory)
			{
			}

			public override DBImporterStats DeleteOrphanRows(DataTable table)
			{
				// Joins the incoming Ids into a comma list, e.g. rows with Id 3 and 7 give "3,7".
				// An empty table gives "-1", so the "not in" list stays valid SQL and every row
				// without Id -1 is removed.
				var importedNames = string.Join(",", table.GetRows()
					.Select(x => x.GetInt("Id"))
					.ToArray());
				if (string.IsNullOrEmpty(importedNames))
					importedNames = "-1";

				// Profile links are removed before the permissions they point to.
				dbWriter.ExecuteNonQuery("delete from ProfileCustomPermission where PermissionId not in (" + importedNames + ")");
				dbWriter.ExecuteNonQuery("delete from CustomPermission where Id not in (" + importedNames + ")");

				return base.DeleteOrphanRows(table);
			}

			protected override bool DisableCache { get { return true; } }
		}

		/// <summary>
		/// Insert-only handler: a (WorkplaceId, UserId) pair that already exists locally is counted
		/// as skipped and its local Balance is left unchanged.
		/// </summary>
		class DeliveryPersonBalanceImporter : TableImporter
		{
			public DeliveryPersonBalanceImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory) : base(dbWriter, exceptionFactory) { }

			public override DBImporterStats Import(DataTable table, ImportedDataCache cache) {
				var stats = new DBImporterStats();
				
				for (var i = 0; i < table.Rows.Count; i++) {
					var res = Convert.ToInt32(dbWriter.ExecuteScalar("select count(*) from DeliveryPersonBalance where WorkplaceId = {0} and UserId = {1}".F(table.Rows[i]["WorkplaceId"], table.Rows[i]["UserId"])));
					if (res == 0) {
						dbWriter.ExecuteNonQuery("INSERT INTO DeliveryPersonBalance(WorkplaceId, UserId, Balance) VALUES ({0}, {1}, {2})".F(table.Rows[i]["WorkplaceId"],
                                                                                                                              table.Rows[i]["UserId"],
                                                                                                                              table.Rows[i]["Balance"]));
						stats.Inserted++;
					} else
						stats.Skipped++;
				}
				return stats;
			}
		
		}

		/// <summary>
		/// Guards master POS changes and rebuilds the cash balance of POS rows that arrive with an
		/// open business day.
		/// </summary>
		class PosImporter : TableImporter
		{
			public PosImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
				: base(dbWriter, exceptionFactory)
			{
			}

			protected override SqlOperations CreateSqlOperations(DataTable table)
			{
				return new PosSqlOperations(table);
			}

			/// <summary>
			/// Equal nullable ints include both being null, so an unchanged master returns early. A
			/// POS not yet stored locally yields null for both queries: its master may be set, and
			/// no exception is raised.
			/// </summary>
			protected override void BeforeProcessRow(DataRow row)
			{
				int? currentMasterPos = GetNullableInt("select MasterId from Pos where Id = {0}".F(row.GetInt("Id")));
				int? changingMasterPos = row.GetNullableInt("MasterId");
				if (currentMasterPos == changingMasterPos)
					return;

				var currentBusinessDay = GetNullableDate("select BusinessDay from Pos where Id = {0}".F(row.GetInt("Id")));
				if (currentBusinessDay.HasValue)
					throw new SyncException(SyncErrorCode.ClientImportError, Localize.Text(Res.Msg.MSG_CANNOT_SET_MASTER_POS_IF_BUSSINESS_DAY_IS_OPENED,
                                                                                    row.GetInt("Id"),
                                                                                    row.GetString("Name")));
			}

			/// <summary>
			/// ExecuteScalar gives null when no row matches and DBNull when the column is null;
			/// both become a null result.
			/// </summary>
			int? GetNullableInt(string sql)
			{
				var val = dbWriter.ExecuteScalar(sql);
				if (val == null || val == DBNull.Value)
					return null;
				return Convert.ToInt32(val);
			}

			DateTime? GetNullableDate(string sql)
			{
				var val = dbWriter.ExecuteScalar(sql);
				if (val == null || val == DBNull.Value)
					return null;
				return Convert.ToDateTime(val);
			}

			/// <summary>
			/// Skipped when the row caused no insert or update. Example: InitialAmount 100 and
			/// CurrentAmount 250 with a BusinessDay set insert a CashTransaction of 150, dated on
			/// that business day and attributed to the opener user.
			/// </summary>
			protected override void AfterRowProcessed(DataRow row, ProcessType type)
			{
				if (type == ProcessType.NoAction)
					return;

				decimal currentAmount = row.GetDecimal("CurrentAmount");
				DateTime? businessDay = row.GetNullableDate("BusinessDay");

				if (currentAmount != 0 && businessDay != null)
				{
					var now = SystemTime.NowTruncToSeconds();
					var text = Localize.Text(Res.Msg.MSG_BALANCE_RECOVERED_FROM_HUB);
					var provider = String.Empty;
					int posId = row.GetInt("Id");
					int openerUserId = row.GetInt("OpenerUserId");

					var recoveredAmount = currentAmount - row.GetDecimal("InitialAmount");

					// insert used cash to recover opened pos balance
					dbWriter.ExecuteNonQuery(@"
						insert into CashTransaction(BusinessDay, Date, Description, Provider, Amount, PosId, UserId)
						values('{0:yyyyMMdd}', '{1:yyyyMMdd HH:mm:ss}', '{2}', '{3}', {4}, {5}, {6})".F(businessDay,
																							now,
                                                                                            (text ?? string.Empty).Replace("'", "''"),
                                                                                            provider,
                                                                                            recoveredAmount.ToString(CultureInfo.InvariantCulture),
                                                                                            posId,
                                                                                            openerUserId));
				}
			}

			/// <summary>
			/// Update command that leaves the open-session columns (business day, amounts, opener,
			/// tips, next initial amount) untouched, so existing local values are kept. Inserts
			/// come from the base SqlOperations.
			/// </summary>
			class PosSqlOperations : SqlOperations
			{
				public PosSqlOperations(DataTable table)
					: base(table, true)
				{
				}

				protected override SqlCommand CreateUpdateCommand()
				{
					SqlCommand cmd = new SqlCommand();
					StringBuilder sql = new StringBuilder();
					sql.Append("update ").Append(table.TableName.ToSqlName()).Append(" set ");
					sql.Append(JoinNonPrimaryKeyPairs(", ", new[] { "BusinessDay", "OpenDate", "LastPartialBalanceDate", "LastPartialAmount", "InitialAmount", "CurrentAmount", "OpenerUserId", "TipsPendingToExtract", "NextInitialAmount" }));
					sql.Append(" where ");
					sql.Append(JoinPrimaryKeyPairs(" AND "));
					cmd.CommandText = sql.ToString();

					// A parameter is added for every column, including the ignored ones that the
					// SQL text never references.
					foreach (DataColumn column in table.Columns)
						cmd.AddParameterFor(column);
					return cmd;
				}

				string JoinPrimaryKeyPairs(string separator)
				{
					return table.PrimaryKey
						.Select(FormatAsColumnAndParam)
						.Join(separator);
				}

				/// <summary>
				/// The ignored-column match is case-insensitive because both sides are lowercased
				/// before comparing.
				/// </summary>
				string JoinNonPrimaryKeyPairs(string separator, string[] ignoredColumns)
				{
					return (from DataColumn x in table.Columns
							where !table.PrimaryKey.Contains(x)
								&& !ignoredColumns.Select(ic => ic.ToLower()).ToArray().Contains(x.ColumnName.ToLower())
							select x
						)
						.Select(FormatAsColumnAndParam)
						.Join(separator);
				}
			}
		}

		/// <summary>
		/// After all rows are processed, runs the DBUpdater query that removes unused permissions.
		/// </summary>
		class ProfilePermissionImporter : TableImporter
		{
			public ProfilePermissionImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
				: base(dbWriter, exceptionFactory) {}

			public override void AfterAll(DataTable table)
			{
				dbWriter.ExecuteNonQuery(DBUpdater.CreateRemoveUnusedPermissionsQuery());
			}
		}

		/// <summary>
		/// Imports nothing. Import and DeleteOrphanRows both throw a ClientImportError if any
		/// listed module is not enabled in the settings; otherwise they return empty stats.
		/// </summary>
		class RequiredModuleImporter : ITableImporter
		{
			readonly ServerSettings settings;

			public RequiredModuleImporter(ServerSettings settings)
			{
				this.settings = settings;
			}

			public DBImporterStats Import(DataTable table, ImportedDataCache cache)
			{
				AssertModulesAreEnable(table);
				return new DBImporterStats();
			}

			public void AfterAll(DataTable table)
			{
			}

			public void BeforeAll(DataTable table, ImportedDataCache cache)
			{
			}

			public DBImporterStats DeleteOrphanRows(DataTable table)
			{
				AssertModulesAreEnable(table);
				return new DBImporterStats();
			}

			/// <summary>
			/// Each failing module is reported by its ModuleNames description, joined with commas
			/// into the localized message.
			/// </summary>
			void AssertModulesAreEnable(DataTable table)
			{
				var disabledModules = table.GetRows()
					.Select(x => x.GetString("Module"))
					.Where(module => !settings.GetEnabledModules().Contains(module))
					.Select(ModuleNames.GetDescription)
					.ToArray();

				if (disabledModules.Any())
					throw new SyncException(SyncErrorCode.ClientImportError, Localize.Text(Res.Msg.MSG_INVALID_HUBCLIENT_MODULES, string.Join(", ", disabledModules)));
			}
		}

		/// <summary>
		/// Serie updates never lower the local LastNumber.
		/// </summary>
		class SerieImporter : TableImporter
		{
			public SerieImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
				: base(dbWriter, exceptionFactory)
			{
			}

			protected override SqlOperations CreateSqlOperations(DataTable table)
			{
				return new SerieSqlOperations(table);
			}

			class SerieSqlOperations : SqlOperations
			{
				public SerieSqlOperations(DataTable table)
					: base(table, true)
				{
				}

				protected override SqlCommand CreateUpdateCommand()
				{
					SqlCommand cmd = new SqlCommand();
					StringBuilder sql = new StringBuilder();
					sql.Append("update ").Append(table.TableName.ToSqlName()).Append(" set ");
					sql.Append(JoinNonPrimaryKeyPairs(", ", new[] { "LastNumber" }));
					// Keeps the larger of the stored and incoming numbers. Example: local 120 and
					// incoming 100 keep 120, while incoming 130 sets it to 130.
					sql.Append(", LastNumber = case when LastNumber > @LastNumber then LastNumber else @LastNumber end");
					sql.Append(" where ");
					sql.Append(JoinPrimaryKeyPairs(" AND "));
					cmd.CommandText = sql.ToString();
					foreach (DataColumn column in table.Columns)
						cmd.AddParameterFor(column);
					return cmd;
				}

				string JoinPrimaryKeyPairs(string separator)
				{
					return table.PrimaryKey
						.Select(FormatAsColumnAndParam)
						.Join(separator);
				}

				string JoinNonPrimaryKeyPairs(string separator, string[] ignoredColumns)
				{
					return (from DataColumn x in table.Columns where !table.PrimaryKey.Contains(x) && !x.ColumnName.IsIn(ignoredColumns) select x)
						.Select(FormatAsColumnAndParam)
						.Join(separator);
				}
			}
		}

		/// <summary>
		/// Seeds SystemCloseOut only when the local table is empty, and never deletes local rows.
		/// </summary>
		class SystemCloseOutImporter : TableImporter
		{
			public SystemCloseOutImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
				: base(dbWriter, exceptionFactory)
			{
			}

			public override DBImporterStats Import(DataTable table, ImportedDataCache cache)
			{
				// Any existing local row makes the import a no-op that returns empty stats.
				int count = Convert.ToInt32(dbWriter.ExecuteScalar("select count(Id) from SystemCloseOut"));
				if (count > 0)
					return new DBImporterStats();

				if (table.Rows.Count == 0)
					return new DBImporterStats();

				// ReadOnly is lifted just long enough to force the first row's Id to 1; other rows
				// keep their Ids.
				table.Columns["Id"].ReadOnly = false;
				table.Rows[0]["Id"] = 1;
				table.Columns["Id"].ReadOnly = true;

				var stats = base.Import(table, cache);

				// Reseeds the identity to the first row's Id (1), so later locally generated Ids
				// continue after it.
				dbWriter.ExecuteNonQuery("DBCC CHECKIDENT (SystemCloseOut, RESEED, {0})".F(table.Rows[0]["Id"]));
				return stats;
			}

			public override DBImporterStats DeleteOrphanRows(DataTable table)
			{
				return new DBImporterStats();
			}
		}

		class UserProfileImporter : TableImporter
		{
			public UserProfileImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
				: base(dbWriter, exceptionFactory)
			{
			}

			public override DBImporterStats DeleteOrphanRows(DataTable table)
			{
				var stats = base.DeleteOrphanRows(table);

				// deleted profiles shouldn't have permissions attached
				dbWriter.ExecuteNonQuery(@"update UserProfile set UserEditionPermissionId = null, UserDeletionPermissionId = null where DeletionDate is not null");

				return stats;
			}
		}

		/// <summary>
		/// Keeps Workplace counters consistent with values already used locally.
		/// </summary>
		class WorkplaceImporter : TableImporter
		{
			static readonly ILog LOG = LogManager.GetLogger(typeof(WorkplaceImporter));

			public WorkplaceImporter(IDBWriter dbWriter, ISyncExceptionFactory exceptionFactory)
				: base(dbWriter, exceptionFactory)
			{ }

			protected override void BeforeProcessRow(DataRow row)
			{
				// A null column becomes 0 through coalesce. A missing row makes ExecuteScalar
				// return null, which Convert.ToInt32 also turns into 0.
				int dbLastSystemCloseOutNumber = Convert.ToInt32(dbWriter.ExecuteScalar("select coalesce(LastSystemCloseOutNumber, 0) from Workplace where Id = {0}".F(row.GetInt("Id"))));
				int arrivalLastSystemCloseOutNumber = row.GetInt("LastSystemCloseOutNumber");

				// Never lets the close-out number move backwards. Example: stored 15 and incoming
				// 12 rewrite the row to 15 before it is written.
				if (arrivalLastSystemCloseOutNumber < dbLastSystemCloseOutNumber)
				{
					row["LastSystemCloseOutNumber"] = dbLastSystemCloseOutNumber;
				}
			}

			/// <summary>
			/// Runs for every row, including NoAction. Example: LastUploadedMessageId 500 with
			/// current identity 480 reseeds UploadMessage to 600, and identity 501 is left
			/// unchanged.
			/// </summary>
			protected override void AfterRowProcessed(DataRow row, ProcessType type)
			{
				long lastMsgId = row.GetLong("LastUploadedMessageId");
				long currMsgId = Convert.ToInt64(dbWriter.ExecuteScalar("select ident_current('UploadMessage')"));
				if (currMsgId <= lastMsgId)
				{
					// Incrementamos el contador para no arruinar el envio de msgs de un workplace del hub.
					long resetVal = lastMsgId + 100;
					LOG.Warn("Reseteando contador de UploadMessage a {0} porque CurrentId = {1} y LastUploadedMessageId = {2}".F(resetVal, currMsgId, lastMsgId));
					dbWriter.ExecuteNonQuery("DBCC CHECKIDENT (UploadMessage, RESEED, {0})".F(resetVal));
				}
			}
		}
	}
}
