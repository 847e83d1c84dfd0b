/*
 * Brings database data in line with the module switches in the server settings. Check loads the
 * settings once and validates the installation type against the number of workplaces. It then runs
 * one step per feature, and most steps act only when their module is disabled, clearing related
 * flags or rows with bulk statements on UnitOfWork.CurrentSession. The steps keep no state between
 * calls, so Check needs a current session to be available. Three steps are protected virtual so
 * that subclasses can replace them.
 */
using CALVILIO.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.Stack.Persistence;
using System;
using CALVILIO.Common.Extensions;

namespace CALVILIO.POS.Infrastructure.Configuration.Impl
{
    public class ServerModuleChecker : IServerModuleChecker
    {
        readonly IObjectPersister<ServerSettings> settingsStore;

        public ServerModuleChecker(IObjectPersister<ServerSettings> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        public void Check()
        {
            var settings = settingsStore.Load();

            // Runs before any data is changed, so an invalid installation type is reported first.
            CheckInstallationType(settings);
            DisableCahKeeperIfCashControlModuleIsDisabled(settings);
            DisableStockControl(settings);
            DisableSaleFormatsModule(settings);
            DisableWarnOnLowStock(settings);
            DisableCardTransactionControl(settings);
            DisableDeliveryModule(settings);
            DisableTablePayment(settings);
            DisableLotControlIfTraceabilityModuleIsDisabled(settings);
            DisableSmartMenuPaymentIfNotHubClient(settings);
            DisableTBAIModuleIfNotHubClient(settings);
            DisableSizeAndColorControlIfSizeAndColorModuleIsDisable(settings);
        }

        protected virtual void DisableSizeAndColorControlIfSizeAndColorModuleIsDisable(ServerSettings settings)
        {
            if (!settings.EnableSizeAndColorModule)
            {
                // The product trigger is disabled around the bulk update so it does not fire for
                // it, then re-enabled in the same batch.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
disable trigger trg_unique_plu on product;
update Product set IsSoldBySizeAndColor = 0;
enable trigger trg_unique_plu on product;").ExecuteUpdate();

                // Sizes and colours are deleted outright rather than stamped with a DeletionDate.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"delete from ProductSize").ExecuteUpdate();
                UnitOfWork.CurrentSession.CreateSQLQuery(@"delete from ProductColor").ExecuteUpdate();
                // Only barcodes and storage options tied to both a size and a colour are removed;
                // rows with just one of the two stay.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"delete from ProductBarcode where SizeId is not null and ColorId is not null").ExecuteUpdate();
                UnitOfWork.CurrentSession.CreateSQLQuery(@"delete from StorageOptions where SizeId is not null and ColorId is not null").ExecuteUpdate();
            }
        }

        /// <summary>
        /// Clears delivery flags on payment methods and users. The workplace delivery columns are
        /// cleared separately in DisableSmartMenuPaymentIfNotHubClient, and only for installations
        /// that are not HubClient.
        /// </summary>
        private void DisableDeliveryModule(ServerSettings settings)
        {
            if (!settings.EnableDeliveryModule)
            {
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update PaymentMethod set UseAsDeliveryPersonBalance = 0").ExecuteUpdate();
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update [User] set IsDeliveryPerson = 0").ExecuteUpdate();
            }
        }

        private void DisableSmartMenuPaymentIfNotHubClient(ServerSettings settings)
        {
            // HubClient installations keep their scan-and-pay, delivery and take-away settings
            // whatever the module switches say.
            if (settings.InstallationType == InstallationType.HubClient)
            {
                return;
            }

            if (!settings.EnableSmartMenuModule)
            {
                // CreateQuery takes HQL, unlike the SQL queries elsewhere here, so Workplace and
                // its properties are resolved through the NHibernate mapping.
                UnitOfWork.CurrentSession.CreateQuery(@"update Workplace set ScanAndPaySettingsId = null").ExecuteUpdate();
            }

            if (!settings.EnableDeliveryModule)
            {
                UnitOfWork.CurrentSession.CreateQuery(@"update Workplace set DeliverySettingsId = null, TakeAwaySettingsId = null").ExecuteUpdate();
            }
        }

        protected virtual void DisableLotControlIfTraceabilityModuleIsDisabled(ServerSettings settings)
        {
            if (!settings.EnableTraceabilityModule)
            {
                // Same trigger bracket as the size and colour step, limited to products that have
                // lot control on.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
disable trigger trg_unique_plu on product;
update Product set HasLotControl = 0 where HasLotControl = 1;
enable trigger trg_unique_plu on product;
").ExecuteUpdate();
            }
        }

        private void DisableTablePayment(ServerSettings settings)
        {
            if (!settings.EnableTablePaymentModule)
            {
                // Also drops the table payment settings file reference, and touches only
                // workplaces that have the feature on.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update Workplace set EnableTablePayment = 0, TablePaymentSettingsFileId = null where EnableTablePayment = 1").ExecuteUpdate();
            }
        }

        private void DisableCardTransactionControl(ServerSettings settings)
        {
            if (!settings.EnableCardProcessorModule)
            {
                // All payment methods are reset, while POS rows are limited to those that use the
                // card processor.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update PaymentMethod set UseCardProcessor = 0").ExecuteUpdate();
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update Pos set UseCardProcessor = 0, CardProcessorSettingsFileId = null where UseCardProcessor = 1 -- Evito tocar comanderas").ExecuteUpdate();
            }
        }

        private void CheckInstallationType(ServerSettings settings)
        {
            // No puede haber más de una especificación de proveedor del sistema asignado
            int count = UnitOfWork.CurrentSession.CreateSQLQuery("select count(Id) from Workplace").UniqueResult<int>();
            // Hub installations may have any number of workplaces. Any other type allows at most
            // one, counted without regard to DeletionDate, so a non-Hub installation with 2
            // workplace rows fails the assertion.
            if (settings.InstallationType != InstallationType.Hub)
            {
                CALVILIO.Common.DBC.Check.Assert(count <= 1, Localize.Text(Res.Msg.MSG_INVALID_INSTALLATION_TYPE, settings.InstallationType.GetDescription(), count));
            }
        }

        private void DisableCahKeeperIfCashControlModuleIsDisabled(ServerSettings settings)
        {
            if (!settings.EnableCashControlModule)
            {
                // Clears blind opening and the settings file reference together with the cash
                // control flag.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update Pos set UseCashControl = 0, UseCashControlBlindOpening = 0, CashControlSettingsFileId = null where UseCashControl = 1 -- Evito tocar comanderas").ExecuteUpdate();
            }
        }

        protected virtual void DisableStockControl(ServerSettings settings)
        {
            if (!settings.EnableStockModule)
            {
                // Only products with a positive StockControlMode are updated, inside the same
                // trigger bracket as the other product updates.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
disable trigger trg_unique_plu on product;
update Product set StockControlMode = 0 where StockControlMode > 0;
enable trigger trg_unique_plu on product;").ExecuteUpdate();
            }
        }

        private void DisableTBAIModuleIfNotHubClient(ServerSettings settings)
        {
            if (settings.InstallationType == InstallationType.HubClient)
            {
                return;
            }

            if (!settings.EnableTicketBAIModule)
            {
                // When no workplace has TicketBAI enabled, the step returns early, so ticket
                // submission statuses are left as they are.
                var count = UnitOfWork.CurrentSession.CreateSQLQuery("select count(*) from Workplace where EnableTicketBAI = 1").UniqueResult<int>();
                if (count == 0)
                {
                    return;
                }

                // Desactivo la integración con TicketBAI para todos los puestos de trabajo
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update Workplace set EnableTicketBAI = 0").ExecuteUpdate();

                // Mientras que no se tenga una instalación de hub client, iremos marcando como ignorados los tickets "pending_submission" y "error" porque son
                // estados intermedios antes de enviar al sistema de HubClient que se encargará de enviar a Hacienda (gestión de encole). Cuando ya se dispone de un sistema
                // HubClient, es este el que gestiona éstos estados.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update TicketBAIData set Status = :status, LastStatusChange = :now where Status in (:pendingStatuses)")
                    .SetParameterList("pendingStatuses", new TicketBAIDataSubmissionStatus[] { TicketBAIDataSubmissionStatus.Pending, TicketBAIDataSubmissionStatus.TransientError })
                    .SetParameter("status", TicketBAIDataSubmissionStatus.Discarded)
                    .SetParameter("now", CALVILIO.Common.System.SystemTime.NowTruncToSeconds())
                    .ExecuteUpdate();
            }
        }

        /// <summary>
        /// Soft-deletes by stamping DeletionDate in three passes: non-base sale formats, then
        /// remaining sale formats whose product is of type M, then those products. Each statement
        /// takes its own NowTruncToSeconds value, so the stamps can differ by a second.
        /// </summary>
        private void DisableSaleFormatsModule(ServerSettings settings)
        {
            if (!settings.EnableSaleFormatsModule)
            {
                // Elimino/actualizo según corresponda en formatos de venta
                UnitOfWork.CurrentSession.CreateSQLQuery(@"update SaleFormat set DeletionDate = :now where DeletionDate is null and IsBase = 0")
                    .SetParameter("now", CALVILIO.Common.System.SystemTime.NowTruncToSeconds())
                    .ExecuteUpdate();

                UnitOfWork.CurrentSession.CreateSQLQuery(@"
					update SaleFormat set DeletionDate = :now 
					where 
						DeletionDate is null 
						and exists (select 1 from Product where Id = ProductId and Type = 'M')")
                .SetParameter("now", CALVILIO.Common.System.SystemTime.NowTruncToSeconds())
                .ExecuteUpdate();


                UnitOfWork.CurrentSession.CreateSQLQuery(@"update Product set DeletionDate = :now where DeletionDate is null and Type = 'M'")
                    .SetParameter("now", CALVILIO.Common.System.SystemTime.NowTruncToSeconds())
                    .ExecuteUpdate();

                // Links from add-in roles with a positive AddinRoleIndex are deleted before the
                // roles themselves, so no link row is left pointing at a removed role.
                UnitOfWork.CurrentSession.CreateSQLQuery(@"
					delete from AddinRoleAddin 
					where AddinRoleId in (select Id from AddinRole where AddinRoleIndex > 0)")
                 .ExecuteUpdate();

                UnitOfWork.CurrentSession.CreateSQLQuery(@"delete from AddinRole where AddinRoleIndex > 0").ExecuteUpdate();
            }
        }

        private void DisableWarnOnLowStock(ServerSettings settings)
        {
            if (settings.InstallationType.IsIn(InstallationType.Hub, InstallationType.HubClient))
            {
                UnitOfWork.CurrentSession.CreateSQLQuery("update WorkplaceValue set Value = 0 where Key = 'WarnOnLowStock'");
            }
        }
    }
}
