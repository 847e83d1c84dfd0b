/*
 * Finishes a database restore in two phases that communicate through marker tables in the database
 * itself. MarkAsRestored creates an empty Settings_Pending_To_Update table. It also creates
 * Reset_Database when the backup came from another installation. Only whether these tables exist
 * matters; their contents are never read. ApplyChanges later checks for them. It turns on server
 * modules whose features the restored data already uses, saves the server settings, then runs the
 * data reset if requested, dropping each marker once its work is done.
 */
using System;
using CALVILIO.POS.Infrastructure.Backup;
using CALVILIO.POS.Infrastructure.DB.Impl;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.DB;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common.Localization;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class PostBackupProcessor : IPostBackupProcessor
    {
        readonly IObjectPersister<ServerSettings> settingsStore;

        readonly DBGateway db;
        readonly IDBDataReset dataReset;

        /// <summary>
        /// Marker table names; the presence of the table is the flag.
        /// </summary>
        const string UPDATE_SETTINGS_TABLE_FLAG = "Settings_Pending_To_Update";
        const string RESET_DB_FLAG = "Reset_Database";

        public PostBackupProcessor(IObjectPersister<ServerSettings> settingsStore, IObjectPersister<HibernateSettings> hibernateSettingsStore, IDBDataReset dataReset)
        {
            this.settingsStore = settingsStore;
            this.dataReset = dataReset;
            // The gateway is built once from the connection string in the loaded NHibernate
            // settings and is shared by all methods here.
            this.db = new StandardDBGateway(hibernateSettingsStore.Load().ConnectionString);
        }

        public void MarkAsRestored(RestoreMode mode)
        {
            db.Execute((ctx) =>
            {
                // The settings marker is set for every restore mode; the reset marker only for a
                // backup from another installation.
                if (!ctx.ExistsTable(UPDATE_SETTINGS_TABLE_FLAG))
                {
                    ctx.ExecuteNonQuery("create table {0}(Flag int)".F(UPDATE_SETTINGS_TABLE_FLAG));
                }
                if(mode == RestoreMode.FromOtherInstallation)
                {
                    ctx.ExecuteNonQuery("create table {0}(Flag int)".F(RESET_DB_FLAG));
                }

            });
        }

        /// <summary>
        /// Settings run first, so the module detection queries see the restored data before the
        /// reset runs.
        /// </summary>
        public void ApplyChanges(Action<string> report)
        {
            UpdateServerSettings(report);
            ResetDatabase(report);
        }

        private void ResetDatabase(Action<string> report)
        {
            bool mustResetDataBase = false;

            // Only the flag check runs inside this call; the reset itself runs outside it through
            // the injected IDBDataReset.
            db.Execute((ctx) =>
            {
                mustResetDataBase = ctx.ExistsTable(RESET_DB_FLAG);
            });

            if (!mustResetDataBase)
            {
                return;
            }

            report(Localize.Text(Res.Msg.MGS_RESET_DATABASE));
            dataReset.Reset(report, true);

            // The marker is dropped only after Reset returns. If Reset throws, the table stays and
            // the next ApplyChanges call sees it again.
            db.Execute((ctx) =>
            {
                ctx.DeleteTable(RESET_DB_FLAG);
            });
        }

        private void UpdateServerSettings(Action<string> report)
        {
            db.Execute((ctx) =>
            {
                // With no marker there is no pending settings work, so settings are neither loaded
                // nor saved.
                if (!ctx.ExistsTable(UPDATE_SETTINGS_TABLE_FLAG))
                {
                    return;
                }

                report(Localize.Text(Res.Msg.MGS_UPDATING_SERVER_SETTINGS));

                // Habilitado los módulos (y habilitamos las secciones de configuración que no estuvieran habilitadas) dependiendo de si tenemos en fichero o en la configuración de los puestos
                // cualquier referencia a funcionalidades específicas. Dejamos las cosas como si estuvieran habilitado así dejan de aparecer errores de validación al guardar los datos en cada caso,
                // porque si dejamos desahibitado secciones que sean necesarias nos daría error de integridad referencial.

                ServerSettings settings = settingsStore.Load();

                // These steps only ever switch a module on when matching rows exist. None switches
                // one off, so modules that are already enabled stay enabled.
                EnableCashControlModule(ctx, settings);

                EnableStockControlModule(ctx, settings);

                EnableSaleFormatsModule(ctx, settings);

                EnableKitchenDisplaysModule(ctx, settings);

                EnableTraceabilityModule(ctx, settings);

                EnableCardTransactionModule(ctx, settings);

                EnableTablePaymentModule(ctx, settings);

                EnableSmartMenuModule(ctx, settings);

                EnableDeliveryModule(ctx, settings);

                EnableTicketBAIModule(ctx, settings);

                // The marker is dropped only after the settings are saved, so an exception before
                // this point leaves it for a later attempt.
                settingsStore.Save(settings);

                // Ahora ya no estamos cambiándolas
                ctx.DeleteTable(UPDATE_SETTINGS_TABLE_FLAG);

            });
        }

        private void EnableDeliveryModule(IDBContext ctx, ServerSettings settings)
        {
            // Scan-and-pay settings count toward the delivery module here. ServerModuleChecker
            // clears these workplace columns when the related modules are off.
            if (IsAny(ctx, "select count(id) from Workplace where ScanAndPaySettingsId is not null or DeliverySettingsId is not null or TakeAwaySettingsId is not null"))
            {
                settings.EnableDeliveryModule = true;
            }
        }

        private void EnableSmartMenuModule(IDBContext ctx, ServerSettings settings)
        {
            if (IsAny(ctx, "select count(id) from DigitalMenu"))
            {
                settings.EnableSmartMenuModule = true;
            }
        }

        private void EnableTablePaymentModule(IDBContext ctx, ServerSettings settings)
        {
            if (IsAny(ctx, "select count(id) from Workplace where EnableTablePayment = 1 and DeletionDate is null"))
            {
                settings.EnableTablePaymentModule = true;
            }
        }

        private void EnableCardTransactionModule(IDBContext ctx, ServerSettings settings)
        {
            // Either a live payment method or a live POS that uses the card processor is enough.
            // Because of ||, the POS query runs only when the first query finds none.
            if (IsAny(ctx, "select count(id) from PaymentMethod where UseCardProcessor = 1 and DeletionDate is null") || IsAny(ctx, "select count(id) from Pos where UseCardProcessor = 1 and DeletionDate is null"))
            {
                settings.EnableCardProcessorModule = true;
            }
        }

        private void EnableKitchenDisplaysModule(IDBContext ctx, ServerSettings settings)
        {
            // Counts ticket lines without any DeletionDate filter; one served or cooking-finished
            // line turns the module on.
            if (IsAny(ctx, "select count(Id) from TicketLine where ServedAt is not null or CookingFinishedAt is not null"))
            {
                settings.EnableHttpKitchenDisplayModule = true;
            }
        }

        /// <summary>
        /// Non-base sale formats or products of type M turn the module on. These are the same rows
        /// that ServerModuleChecker soft-deletes when the module is off.
        /// </summary>
        private void EnableSaleFormatsModule(IDBContext ctx, ServerSettings settings)
        {
            // Habilitado los formatos de venta?
            if (IsAny(ctx, "select count(Id) from SaleFormat where IsBase = 0 and DeletionDate is null") || IsAny(ctx, "select count(Id) from Product where Type = 'M' and DeletionDate is null"))
            {
                settings.EnableSaleFormatsModule = true;
            }
        }

        private void EnableTicketBAIModule(IDBContext ctx, ServerSettings settings)
        {
            if (IsAny(ctx, "select count(Id) from Workplace where EnableTicketBAI = 1 and DeletionDate is null"))
            {
                settings.EnableTicketBAIModule = true;
            }
        }

        private void EnableStockControlModule(IDBContext ctx, ServerSettings settings)
        {
            // Same count test as IsAny, written inline.
            if (((int)ctx.ExecuteScalar("select count(Id) from Product where StockControlMode > 0 and DeletionDate is null")) > 0)
            {
                settings.EnableStockModule = true;
            }
        }

        private void EnableCashControlModule(IDBContext ctx, ServerSettings settings)
        {
            if (IsAny(ctx, "select count(Id) from Pos where UseCashControl = 1 and DeletionDate is null"))
            {
                settings.EnableCashControlModule = true;
            }
        }

        private void EnableTraceabilityModule(IDBContext ctx, ServerSettings settings)
        {
            if (IsAny(ctx, "select count(Id) from Product where HasLotControl = 1 and DeletionDate is null"))
            {
                settings.EnableTraceabilityModule = true;
            }
        }

        /// <summary>
        /// The query must return one integer value such as a count, since the unboxing cast accepts
        /// only an int. A result of 3 gives true and 0 gives false.
        /// </summary>
        private static bool IsAny(IDBContext ctx, string sql)
        {
            return (int)ctx.ExecuteScalar(sql) > 0;
        }
    }
}
