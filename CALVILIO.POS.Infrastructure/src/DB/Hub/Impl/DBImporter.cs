/*
 * Loads a data set received as XML into the database through the current unit-of-work session and
 * returns per-table statistics. ImportFromXml parses the new data set, builds a cache from a
 * second serialized data set and checks the smart-menu cross-references first. It then suspends a
 * fixed set of foreign keys and one trigger and picks an importer for each table: a registered
 * custom importer or the default TableImporter. A delete pass runs over the tables in reverse
 * order, then an import pass runs in forward order, and afterwards the suspended constraints and
 * trigger are switched back on. Custom importers are registered by table name through the
 * chainable AddCustom overloads before ImportFromXml is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Infrastructure.Extensions;
using NHibernate.Linq;
using CALVILIO.Common.Extensions;
using Res = CALVILIO.POS.Common.Localization.Res;
using Localize = CALVILIO.POS.Common.Localization.Localize;

namespace CALVILIO.POS.Infrastructure.DB.Hub.Impl
{
    public class DBImporter : IDBImporter
    {
        /// <summary>
        /// Maps an exact table name to a factory that receives the import's DBWriter and exception
        /// factory; the default Dictionary comparer makes lookups case-sensitive, so the key must
        /// match DataTable.TableName exactly.
        /// </summary>
        private readonly IDictionary<string, Func<DBWriter, ISyncExceptionFactory, ITableImporter>> customTableImporters;

        public DBImporter()
        {
            customTableImporters = new Dictionary<string, Func<DBWriter, ISyncExceptionFactory, ITableImporter>>();
        }

        /// <summary>
        /// Registers a factory that builds a new T by reflection each time GetImporter asks for
        /// this table; T needs a public constructor taking (DBWriter, ISyncExceptionFactory), and a
        /// missing one surfaces only during import; registering the same table name twice throws
        /// from Dictionary.Add; returns this so registrations can be chained.
        /// </summary>
        public DBImporter AddCustom<T>(string tableName) where T : ITableImporter
        {
            customTableImporters.Add(
                tableName,
                (dbWriter, syncExceptionFactory) => (ITableImporter)Activator.CreateInstance(typeof(T), dbWriter, syncExceptionFactory)
                );
            return this;
        }

        /// <summary>
        /// Registers one ready-made importer; the factory ignores both arguments, so this importer
        /// never receives the DBWriter or exception factory created inside ImportFromXml, and the
        /// same instance is reused on every import; a duplicate table name throws.
        /// </summary>
        public DBImporter AddCustom(string tableName, ITableImporter importer)
        {
            customTableImporters.Add(
                tableName,
                (x, y) => importer
                );
            return this;
        }

        /// <summary>
        /// A custom registration wins over the default; every table with no registration gets its
        /// own new TableImporter sharing the given writer and exception factory.
        /// </summary>
        private ITableImporter GetImporter(string tableName, DBWriter dbWriter, ISyncExceptionFactory syncExceptionFactory)
        {
            if (customTableImporters.ContainsKey(tableName))
            {
                return customTableImporters[tableName].Invoke(dbWriter, syncExceptionFactory);
            }

            return new TableImporter(dbWriter, syncExceptionFactory);
        }

        public DBImporterStats ImportFromXml(string newDataSet, string cachedDataSet)
        {
            // newDataSet is the incoming XML to apply, while cachedDataSet is handed to
            // ImportedDataCache, and that cache is passed to every importer's BeforeAll and
            // Import.
            var data = newDataSet.ToDataSet();
            var cache = BuildCache(cachedDataSet);

            // The writer and every raw SQL statement below use the same current session, so the
            // constraint changes and the row writes go through one session.
            var dbWriter = new DBWriter(Stack.Persistence.UnitOfWork.CurrentSession);
            var stats = new DBImporterStats();
            var syncExceptionFactory = new SyncExceptionFactory(log4net.LogManager.GetLogger(typeof(SyncExceptionFactory)));

            // Runs before any database statement, so a dangling smart-menu reference throws a
            // SyncException while constraints and data are still untouched.
            ValidateSmartMenuSettings(data);

            // NOCHECK makes these foreign keys ignore inserts and updates until re-enabled, so the
            // two passes can write rows whose referenced Serie, SettingsFile, UnitOfMeasurement or
            // SifSettings row is not in place yet at that moment.
            DisableSerieForeignKeys();
            DisableSettingsFileForeignKeys();
            DisableProductUnitOfMeasurementForeignKeys();
            DisableSifSettingsForeignKeys();
            DisableTriggers();

            // One importer per DataTable is created up front and keyed by table reference, so each
            // table's importer instance handles BeforeAll and DeleteOrphanRows in the first pass
            // and Import and AfterAll in the second.
            var tableImporters = data.Tables.Cast<DataTable>().ToDictionary(x => x, x => GetImporter(x.TableName, dbWriter, syncExceptionFactory));

            // The delete pass walks the tables from last to first: for tables listed as A, B, C it
            // runs C, B, A, so in a data set ordered parents-first, child rows are removed before
            // the parents they point to.
            foreach (var table in data.Tables.Cast<DataTable>().Reverse())
            {
                tableImporters[table].BeforeAll(table, cache);
                stats.Add(tableImporters[table].DeleteOrphanRows(table));
            }

            // The import pass runs in data-set order (A, B, C), and AfterAll for a table fires
            // right after that table's Import rather than after all tables have been imported.
            foreach (DataTable table in data.Tables)
            {
                stats.Add(tableImporters[table].Import(table, cache));
                tableImporters[table].AfterAll(table);
            }

            // Re-enabling comes only after both passes; the Serie, UnitOfMeasurement and
            // SifSettings keys use plain CHECK, which in SQL Server does not re-validate existing
            // rows, while the SettingsFile keys use WITH CHECK and re-validate them.
            EnableSerieForeignKeys();
            EnableSettingsFileForeignKeys();
            EnableProductUnitOfMeasurementForeignKeys();
            EnableSifSettingsForeigKeys();
            EnableTriggers();

            return stats;
        }

        /// <summary>
        /// Thin wrapper kept apart from ImportFromXml so building the cache stays in one place.
        /// </summary>
        private ImportedDataCache BuildCache(string cachedDataSet)
        {
            return ImportedDataCache.FromSerializedDataSet(cachedDataSet);
        }

        /// <summary>
        /// Suspends 21 Serie foreign keys: three on Warehouse, seventeen on Workplace and one on
        /// WorkplaceAdditionalSeries; the list has to stay identical to EnableSerieForeignKeys or a
        /// constraint stays off after import.
        /// </summary>
        private void DisableSerieForeignKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Warehouse nocheck constraint [FK_Warehouse_PurchaseOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Warehouse nocheck constraint [FK_Warehouse_IncomingDeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Warehouse nocheck constraint [FK_Warehouse_PurchaseInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_BasicInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_BasicRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_DeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_SalesOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_StandardInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_StandardRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_TrainingBasicInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_TrainingDeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_TrainingSalesOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_TrainingStandardInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_TrainingStandardRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_WebBasicInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_WebBasicRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_WebDeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_WebSalesOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_WebStandardInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_WebStandardRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table WorkplaceAdditionalSeries nocheck constraint [FK_WorkplaceAdditionalSeries_SerieId_Serie]").ExecuteUpdate();
        }

        /// <summary>
        /// Mirrors DisableSerieForeignKeys constraint by constraint; plain CHECK turns the keys
        /// back on for new writes without scanning rows already in the tables.
        /// </summary>
        private void EnableSerieForeignKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Warehouse check constraint [FK_Warehouse_PurchaseOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Warehouse check constraint [FK_Warehouse_IncomingDeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Warehouse check constraint [FK_Warehouse_PurchaseInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_BasicInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_BasicRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_DeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_SalesOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_StandardInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_StandardRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_TrainingBasicInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_TrainingDeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_TrainingSalesOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_TrainingStandardInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_TrainingStandardRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_WebBasicInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_WebBasicRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_WebDeliveryNoteSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_WebSalesOrderSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_WebStandardInvoiceSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_WebStandardRefundSerieId_Serie]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table WorkplaceAdditionalSeries check constraint [FK_WorkplaceAdditionalSeries_SerieId_Serie]").ExecuteUpdate();
        }

        /// <summary>
        /// Suspends the three SettingsFile references, one on Workplace and two on Pos.
        /// </summary>
        private void DisableSettingsFileForeignKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_TablePaymentSettingsFileId_SettingsFile]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Pos nocheck constraint [FK_Pos_CashControlSettingsFileId_SettingsFile]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Pos nocheck constraint [FK_Pos_CardProcessorSettingsFileId_SettingsFile]").ExecuteUpdate();
        }

        /// <summary>
        /// WITH CHECK CHECK re-validates every existing row, so if an imported Workplace or Pos row
        /// points at a SettingsFile that is not present, this statement fails and ImportFromXml
        /// throws after both passes have already written data.
        /// </summary>
        private void EnableSettingsFileForeignKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace with check check constraint [FK_Workplace_TablePaymentSettingsFileId_SettingsFile]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Pos with check check constraint [FK_Pos_CashControlSettingsFileId_SettingsFile]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Pos with check check constraint [FK_Pos_CardProcessorSettingsFileId_SettingsFile]").ExecuteUpdate();
        }

        /// <summary>
        /// Single Workplace to SifSettings key, paired with EnableSifSettingsForeigKeys.
        /// </summary>
        private void DisableSifSettingsForeignKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace nocheck constraint [FK_Workplace_SifSettingsId_SifSettings]").ExecuteUpdate();
        }

        private void EnableSifSettingsForeigKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Workplace check constraint [FK_Workplace_SifSettingsId_SifSettings]").ExecuteUpdate();
        }

        /// <summary>
        /// Turns off this trigger on the User table for the duration of the passes, so it does not
        /// fire on User rows written there; EnableTriggers turns it back on.
        /// </summary>
        private void DisableTriggers()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("disable trigger trg_unique_cardNumbers on [User]").ExecuteUpdate();
        }

        private void EnableTriggers()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("enable trigger trg_unique_cardNumbers on [User]").ExecuteUpdate();
        }

        /// <summary>
        /// Suspends the three Product unit-of-measurement references, for production, purchase and
        /// stock units.
        /// </summary>
        private void DisableProductUnitOfMeasurementForeignKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Product nocheck constraint [FK_Product_ProductionUnitId_UnitOfMeasurement]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Product nocheck constraint [FK_Product_PurchaseUnitId_UnitOfMeasurement]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Product nocheck constraint [FK_Product_StockUnitId_UnitOfMeasurement]").ExecuteUpdate();
        }

        /// <summary>
        /// Plain CHECK re-enables these three keys without re-validating the Product rows written
        /// during import.
        /// </summary>
        private void EnableProductUnitOfMeasurementForeignKeys()
        {
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Product check constraint [FK_Product_ProductionUnitId_UnitOfMeasurement]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Product check constraint [FK_Product_PurchaseUnitId_UnitOfMeasurement]").ExecuteUpdate();
            Stack.Persistence.UnitOfWork.CurrentSession.CreateSQLQuery("alter table Product check constraint [FK_Product_StockUnitId_UnitOfMeasurement]").ExecuteUpdate();
        }

        /// <summary>
        /// Checks that smart-menu order settings and workplace template ids point at rows present
        /// in the same data set; it reads the User, SmartMenuOrderSettings, Pos, PaymentMethod,
        /// SaleCenter, Workplace and PrintTemplate tables by name, and the first failure throws a
        /// SyncException with ClientImportError and a localized message.
        /// </summary>
        public static void ValidateSmartMenuSettings(DataSet data)
        {
            // An empty User table skips every check below, including the Workplace template check,
            // and the method returns without error.
            if (data.Tables["User"].GetRows().Count() == 0)
            {
                return;
            }

            // Each settings row must match a Pos, a User and a PaymentMethod row by Id; each check
            // is a linear scan, so for example 10 settings rows against 50 Pos rows means up to
            // 500 comparisons for that check alone.
            data.Tables["SmartMenuOrderSettings"].GetRows().Each(settingsRow =>
            {
                // The message gets the settings row's Name and the missing id, e.g. Name "Bar"
                // with PosId 7 when no Pos row has Id 7.
                if (!data.Tables["Pos"].GetRows().Any(posRow => posRow.GetInt("Id") == settingsRow.GetInt("PosId")))
                {
                    throw new SyncException(SyncErrorCode.ClientImportError, Localize.Text(Res.Msg.MSG_SMART_MENU_ORDER_SETTINGS_POS_NOT_DOWNLOADED, settingsRow["Name"], settingsRow["PosId"]));
                }

                if (!data.Tables["User"].GetRows().Any(userRow => userRow.GetInt("Id") == settingsRow.GetInt("UserId")))
                {
                    throw new SyncException(SyncErrorCode.ClientImportError, Localize.Text(Res.Msg.MSG_SMART_MENU_ORDER_SETTINGS_USER_NOT_DOWNLOADED, settingsRow["Name"], settingsRow["UserId"]));
                }

                if (!data.Tables["PaymentMethod"].GetRows().Any(methodRow => methodRow.GetInt("Id") == settingsRow.GetInt("PaymentMethodId")))
                {
                    throw new SyncException(SyncErrorCode.ClientImportError, Localize.Text(Res.Msg.MSG_SMART_MENU_ORDER_SETTINGS_PAYMENT_METHOD_NOT_DOWNLOADED, settingsRow["Name"], settingsRow["PaymentMethodId"]));
                }

                // NewOrderSaleCenterId is optional: DBNull skips the check, and any other value
                // must match a SaleCenter Id.
                if (settingsRow["NewOrderSaleCenterId"] != DBNull.Value && !data.Tables["SaleCenter"].GetRows().Any(saleCenterRow => saleCenterRow.GetInt("Id") == settingsRow.GetInt("NewOrderSaleCenterId")))
                {
                    throw new SyncException(SyncErrorCode.ClientImportError, Localize.Text(Res.Msg.MSG_SMART_MENU_ORDER_SETTINGS_SALE_CENTER_NOT_DOWNLOADED, settingsRow["Name"], settingsRow["NewOrderSaleCenterId"]));
                }
            });

            // SmartMenuDownloadTemplateId is optional as well: DBNull passes, and any other value
            // must match a PrintTemplate Id, otherwise the workplace Name and the id go into the
            // message.
            data.Tables["Workplace"].GetRows().Each(workplaceRow =>
            {
                if (workplaceRow["SmartMenuDownloadTemplateId"] != DBNull.Value && !data.Tables["PrintTemplate"].GetRows().Any(templateRow => templateRow.GetInt("Id") == workplaceRow.GetInt("SmartMenuDownloadTemplateId")))
                {
                    throw new SyncException(SyncErrorCode.ClientImportError, Localize.Text(Res.Msg.MSG_SMART_MENU_PAYMENT_SETTINGS_PRINT_TEMPLATE_NOT_DOWNLOADED, workplaceRow["Name"], workplaceRow["SmartMenuDownloadTemplateId"]));
                }
            });
        }
    }
}
