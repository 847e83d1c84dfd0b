/*
 * Starts and stops the server's 24 background subsystems as a single unit. The constructor
 * receives every subsystem manager. It also attaches two backup event handlers that write to the
 * backup state. Start runs each subsystem's Start in a fixed sequence and passes a localized
 * progress message to the caller's callback before most of them. Stop runs each subsystem's Stop
 * in its own sequence. The started flag ties the two together: Stop does nothing unless the most
 * recent Start finished.
 */
using log4net;
using CALVILIO.Common.System;
using CALVILIO.POS.ApplicationCore.Services;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.TBAI;
using CALVILIO.POS.Server.Verifactu;
using CALVILIO.POS.Server.ScaleSystem;

namespace CALVILIO.POS.Server.Services.Impl
{
    /// <summary>
    /// Owns the start and stop of every background subsystem of the server; each is started once in
    /// Start and stopped in Stop, which only acts after a full Start.
    /// </summary>
    public class BackgroundServiceManager : IBackgroundServiceManager
    {
        /// <summary>
        /// The 24 manager fields are assigned once in the constructor and read by both Start and
        /// Stop, so adding a subsystem means touching the constructor, Start and Stop together.
        /// </summary>
        private readonly ISyncStatsManager syncStatsManager;
        private readonly IBackupManager backupManager;
        private readonly IMyAgoraManager myAgoraManager;
        private readonly IEmailingManager emailingManager;
        private readonly IPriceListManager priceListManager;
        private readonly ISystemDayManager systemDayManager;
        private readonly IDownloadDataManager downloadDataManager;
        private readonly IUploadDataManager uploadDataManager;
        private readonly IIndependentMessagesRegistryManager independentMessagesRegisterManager;
        private readonly ISubscriptionLicenseManager subscriptionLicenseManager;
        private readonly IOccupancyStatsRegistryManager occupancyStatsRegistryManager;
        private readonly IOnlineReservationManager onlineReservationManager;
        private readonly ITablePaymentManager tablePaymentManager;
        private readonly IGStockUploadManager gstockUploadManager;
        private readonly IClockingSystemManager clockingSystemManager;
        /// <summary>
        /// The two smart menu managers are qualified with the SmartMenu namespace prefix rather
        /// than imported with a using directive.
        /// </summary>
        private readonly SmartMenu.ISmartMenuUploadManager smartMenuManager;
        private readonly SmartMenu.ISmartMenuOrdersManager smartMenuOrdersManager;
        private readonly ITicketBAISystemManager ticketBAISystemManager;
        private readonly IVerifactuSystemManager verifactuSystemManager;
        private readonly ISalesOrderAutoPrepareManager salesOrderAutoPrepareManager;
        private readonly IScaleSystemManager scaleSystemManager;
        private readonly IIGTUpdateManager calvilioUpdateManager;
        private readonly IAcceptServedPreparationManager acceptServedPreparationManager;
        private readonly IIntegrationServicesAutoImportManager autoImportManager;

        /// <summary>
        /// Starts false. Start never reads it, so calling Start twice runs every subsystem's Start
        /// a second time. Stop is the only reader.
        /// </summary>
        private bool started;

        /// <summary>
        /// backupState is not kept as a field; it is only captured by the two backup event handlers
        /// wired below, so it lives as long as backupManager holds them.
        /// </summary>
        public BackgroundServiceManager(ISyncStatsManager syncStatsManager,
                                IBackupState backupState,
                                IBackupManager backupManager,
                                IMyAgoraManager myAgoraManager,
                                IEmailingManager emailingManager,
                                IPriceListManager priceListManager,
                                ISystemDayManager systemDayManager,
                                IIntegrationServicesAutoImportManager autoImportManager,
                                IDownloadDataManager downloadDataManager,
                                IUploadDataManager uploadDataManager,
                                IIndependentMessagesRegistryManager independentMessagesRegisterManager,
                                ISubscriptionLicenseManager subscriptionLicenseManager,
                                IOccupancyStatsRegistryManager occupancyStatsRegistryManager,
                                IOnlineReservationManager onlineReservationManager,
                                ITablePaymentManager tablePaymentManager,
                                IGStockUploadManager gstockUploadManager,
                                IClockingSystemManager clockingSystemManager,
                                SmartMenu.ISmartMenuUploadManager smartMenuManager,
                                SmartMenu.ISmartMenuOrdersManager smartMenuOrdersManager,
                                ISalesOrderAutoPrepareManager salesOrderAutoPrepareManager,
                                ITicketBAISystemManager ticketBAISystemManager,
                                IScaleSystemManager scaleSystemManager,
                                IVerifactuSystemManager verifactuSystemManager,
                                IIGTUpdateManager calvilioUpdateManager,
                                IAcceptServedPreparationManager acceptServedPreparationManager)
        {
            // Assignments follow a different order than the parameter list, which is harmless
            // because each is a plain copy. No argument is null-checked. A null manager only fails
            // when Start or Stop reaches it, except backupManager, which fails at the event
            // subscription below.
            this.syncStatsManager = syncStatsManager;
            this.systemDayManager = systemDayManager;
            this.autoImportManager = autoImportManager;
            this.downloadDataManager = downloadDataManager;
            this.uploadDataManager = uploadDataManager;
            this.independentMessagesRegisterManager = independentMessagesRegisterManager;
            this.subscriptionLicenseManager = subscriptionLicenseManager;
            this.occupancyStatsRegistryManager = occupancyStatsRegistryManager;
            this.onlineReservationManager = onlineReservationManager;
            this.tablePaymentManager = tablePaymentManager;
            this.gstockUploadManager = gstockUploadManager;
            this.clockingSystemManager = clockingSystemManager;
            this.smartMenuManager = smartMenuManager;
            this.smartMenuOrdersManager = smartMenuOrdersManager;
            this.salesOrderAutoPrepareManager = salesOrderAutoPrepareManager;
            this.priceListManager = priceListManager;
            this.backupManager = backupManager;
            this.myAgoraManager = myAgoraManager;
            this.emailingManager = emailingManager;
            this.ticketBAISystemManager = ticketBAISystemManager;
            this.scaleSystemManager = scaleSystemManager;
            this.verifactuSystemManager = verifactuSystemManager;
            this.calvilioUpdateManager = calvilioUpdateManager;
            this.acceptServedPreparationManager = acceptServedPreparationManager;

            // Handlers are attached here rather than in Start, so a backup that runs before Start
            // reports nothing is lost; a success overwrites any earlier failure report in the same
            // state file.
            backupManager.BackupSuccess += () =>
            {
                // SystemTime.Now() and Localize.Text are evaluated each time the event fires, so
                // the report carries the moment the backup finished and the language current at
                // that moment, not those at construction.
                backupState.Report(Localize.Text(Res.Msg.MSG_BACKUP_CREATED_SUCCESFULLY), SystemTime.Now());
            };

            // The exception message is passed as a format argument, so the localized failure text
            // must contain a placeholder for it; braces in the message itself are not interpreted.
            backupManager.BackupFailure += ex =>
            {
                // The handler reads ex.Message, so the report keeps only the message text of the
                // exception, not its type or stack trace.
                backupState.Report(Localize.Text(Res.Msg.MSG_BACKUP_CREATED_WITH_ERROR), SystemTime.Now(), ex.Message);
            };
        }

        /// <summary>
        /// Runs each subsystem's Start in sequence, calling report before each one so the caller
        /// can show progress; syncStatsManager is the only one started without a progress message.
        /// </summary>
        public void Start(Action<string> report)
        {
            // The license subsystem is started first, ahead of every other subsystem.
            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_REVALIDATE_LICENSE_SYSTEM));
            // If report itself throws on its first call, no subsystem has been started yet and
            // started stays false.
            this.subscriptionLicenseManager.Start();

            // Each message is reported just before its Start runs. If a Start throws, the last
            // message the caller saw names the failing subsystem.
            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_BACKUP_SYSTEM));
            this.backupManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_UPDATE_SYSTEM));
            this.calvilioUpdateManager.Start();

            // Since no message precedes this call, an exception here leaves the update system
            // message as the last one shown, although that subsystem had already started.
            this.syncStatsManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_EMAILING_SYSTEM));
            this.emailingManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZANTING_MY_AGORA_SYSTEM));
            this.myAgoraManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_PRICE_LIST_SYSTEM));
            this.priceListManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_CLOSE_DAY_SYSTEM));
            this.systemDayManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_CLOCKING_SYSTEM));
            this.clockingSystemManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_AUTO_IMPORT_SYSTEM));
            this.autoImportManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_DOWNLOAD_DATA_SYSTEM));
            this.downloadDataManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_UPLOAD_DATA_SYSTEM));
            this.uploadDataManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_AUDIT_EVENT_REGISTER_SYSTEM));
            this.independentMessagesRegisterManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_OCCUPANCY_REGISTER_SYSTEM));
            this.occupancyStatsRegistryManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_ONLINE_RESERVATION_SYSTEM));
            this.onlineReservationManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_TABLE_PAYMENT_SYSTEM));
            this.tablePaymentManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_GSTOCK_SYSTEM));
            this.gstockUploadManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_SMART_MENU_SYSTEM));
            this.smartMenuManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_SALES_ORDER_SCHEDULE_SYSTEM));
            this.salesOrderAutoPrepareManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_SMART_MENU_ORDER_SYSTEM));
            // Smart menu orders start only after sales order auto-prepare, two steps away from the
            // smart menu upload manager. In Stop the two smart menu managers are stopped back to
            // back.
            this.smartMenuOrdersManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_VERIFACTU_SYSTEM));
            // Verifactu starts before TicketBAI, while Stop halts TicketBAI first.
            this.verifactuSystemManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_TICKET_BAI_SYSTEM));
            this.ticketBAISystemManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZATING_SCALE_SYSTEM));
            this.scaleSystemManager.Start();

            report(Localize.Text(Res.Msg.MSG_INITIALIZING_ACCEPTED_SERVED_PREPARATION));
            // This is the last of the 24 Start calls and the only subsystem that is both last to
            // start and last to stop.
            this.acceptServedPreparationManager.Start();

            // Set only after every Start has returned; if any Start throws, started stays false
            // and Stop does nothing, leaving the subsystems already running still running.
            this.started = true;
        }

        /// <summary>
        /// The stop order differs from the start order; any Stop that throws skips the rest and
        /// leaves started true, so a later Stop call retries all of them.
        /// </summary>
        public void Stop()
        {
            // Calling Stop before Start, after a failed Start, or a second time after a successful
            // Stop returns here without touching any subsystem.
            if (!this.started) { return; }

            // The two smart menu managers are stopped first, although both were started near the
            // end of Start.
            this.smartMenuManager.Stop();
            this.smartMenuOrdersManager.Stop();
            this.clockingSystemManager.Stop();
            this.occupancyStatsRegistryManager.Stop();
            // The license subsystem, which was started first, is only the fifth to stop, after
            // smart menu, clocking and occupancy.
            this.subscriptionLicenseManager.Stop();
            this.syncStatsManager.Stop();
            this.calvilioUpdateManager.Stop();
            this.backupManager.Stop();
            this.myAgoraManager.Stop();
            this.emailingManager.Stop();
            this.priceListManager.Stop();
            this.systemDayManager.Stop();
            this.autoImportManager.Stop();
            this.downloadDataManager.Stop();
            // The audit registry stops before upload data, the reverse of their start order.
            this.independentMessagesRegisterManager.Stop();
            this.uploadDataManager.Stop();
            this.onlineReservationManager.Stop();
            this.tablePaymentManager.Stop();
            this.gstockUploadManager.Stop();
            this.ticketBAISystemManager.Stop();
            this.verifactuSystemManager.Stop();
            this.salesOrderAutoPrepareManager.Stop();
            this.scaleSystemManager.Stop();
            this.acceptServedPreparationManager.Stop();

            // Resetting the flag lets a later Start followed by Stop run the full cycle again,
            // while a repeated Stop becomes a no-op.
            this.started = false;
        }
    }
}
