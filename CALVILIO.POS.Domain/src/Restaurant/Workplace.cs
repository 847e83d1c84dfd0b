/*
 * Holds one point of sale's configuration: contact data, document numbering series, tip and
 * service charge settings, times of day, forward-only counters and a string dictionary of flags.
 * Series come in regular, training and web groups, and each setter checks the document type and
 * training flag of what it receives. The two nested providers pick among those groups by document
 * kind and training mode, and GetAllSeries gathers every series through reflection. Close-out and
 * sale flags are read and written through Get and Set, which convert values to and from strings in
 * one dictionary. The tip setters keep fixed and suggested tips from being active together.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Delivery;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using DBC = CALVILIO.Common.DBC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using EnumerableExtensions = CALVILIO.POS.Common.Extensions.EnumerableExtensions;
using CALVILIO.POS.Domain.Accounting;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Id, used by ToString, comes from the LogicalDeletionEntity base class.
    /// </summary>
    public class Workplace: LogicalDeletionEntity<Workplace>
    {
        /// <summary>
        /// The constructor gives this value to DBLanguageCode; being a const, it is compiled into
        /// any caller that reads it.
        /// </summary>
        public const string DEFAULT_DB_LANGUAGE_CODE = "";

        /// <summary>
        /// Sets every field to a known starting value. The eighteen named series fields and
        /// schedulePreparationTime are not assigned here, so they keep the C# default of null until
        /// a setter runs.
        /// </summary>
        public Workplace()
        {
            this.properties = new Dictionary<string, string>();
            // Tips start with the fixed settings' Null object and an empty suggested settings
            // instance, so TipSettingsMode depends on the rates those two objects report.
            this.fixedTipSettings = Accounting.FixedTipSettings.Null;
            this.serviceChargeSettings = Accounting.ServiceChargeSettings.Null;
            this.suggestedTipsSettings = new Accounting.SuggestedTipsSettings();
            this.ticketBAISettings = new TicketBAISettings();

            this.Address = new CALVILIO.POS.Common.Restaurant.Address();
            this.Name = "";
			this.Email = "";
			this.Telephone = "";
			this.Web = "";
			this.Manager = "";
            // The template starts null even though its setter refuses null, so once a template is
            // set this property cannot be returned to null through the setter.
            this.kitchenPrintTemplate = null;
            this.ConnectionToken = string.Empty;
            this.AllowDownloadFromOtherVersion = false;
            // Both counters start at zero, and their setters demand a strictly larger value, so
            // the first accepted value is 1 or more.
            this.lastUploadedMessageId = 0;
            this.lastSystemCloseOutNumber = 0;
            this.CanCreateDocumentsInWebAdmin = false;
            this.EnableCommunications = true;
            this.EnableTablePayment = false;
            this.additionalSeries = new HashSet<Serie>();
            this.additionalPrintTemplates = new HashSet<Printing.PrintTemplate>();
            this.EnableTicketBAI = false;
            this.EnableTicketBAICommunications = false;
            this.autoClockOutMaxHours = null;
            this.autoCloseTime = null;
            this.EnableGStock = false;
            this.GStockReference = string.Empty;
            this.tablePaymentSettingsFile = null;
            this.emailAccount = null;
            this.smartMenuPaymentSettings = null;
            this.SchedulePreparationTime = null;
            this.EnableSchedulePreparation = false;
            // The global id is created once per new instance and has no public setter.
            this.globalId = CALVILIO.POS.Common.GlobalId.Create();
            this.newPosCustomerValidPosGroups = new HashSet<PosGroup>();
            // With the flag true and the group set empty, the workplace starts with no explicit
            // group restriction listed.
            this.NewPosCustomerValidForAllPosGroups = true;
            this.MaxAllowedBasicInvoicePaymentAmount = null;
            this.DBLanguageCode = DEFAULT_DB_LANGUAGE_CODE;
            this.EnableVerifactu = false;
            this.sifSettings = null;
            this.MyAgoraConfiguration = new MyAgoraConfiguration();
        }

        public string Name { get; set; }

		public Address Address { get; set; }

		public string Telephone { get; set; }

		public string Email { get; set; }

		public string Web { get; set; }

		public string Manager { get; set; }

        public string ConnectionToken { get; set; }

        public bool AllowDownloadFromOtherVersion { get; set; }

        public bool EnableCommunications { get; set; }

        public bool CanCreateDocumentsInWebAdmin { get; set; }

        public bool EnableGStock { get; set; }

        public string GStockReference { get; set; }

        public bool EnableTablePayment { get; set; }

        public bool EnableTicketBAI { get; set; }

        public bool EnableTicketBAICommunications { get; set; }

        public decimal? MaxAllowedBasicInvoicePaymentAmount { get; set; }

        public string DBLanguageCode { get; set; }

        /// <summary>
        /// Read-only from outside; only the constructor, or code in the same assembly through the
        /// internal field, changes it.
        /// </summary>
        public string GlobalId
        {
            get { return globalId; }
        }

        public bool EnableSchedulePreparation { get; set; }

        public bool EnableVerifactu { get; set; }

        /// <summary>
        /// No check is made here, so null and any instance are both accepted and kept as given.
        /// </summary>
        public SifSettings SifSettings
        {
            get { return sifSettings; }
            set { sifSettings = value; }
        }

        public SmartMenuPaymentSettings SmartMenuPaymentSettings 
        {
            // When nothing is stored, each read returns a fresh default instance, so changes made
            // to that returned object are not kept on this workplace.
            get { return smartMenuPaymentSettings ?? new SmartMenuPaymentSettings(); }
            set { smartMenuPaymentSettings = value; }
        }

        public virtual IEnumerable<PosGroup> NewPosCustomerValidPosGroups
        {
            // AsEnumerable hands out a live view of the internal set, not a copy, so later calls
            // to SetNewPosCustomerValidPosGroups change what an earlier enumeration sees.
            get { return newPosCustomerValidPosGroups.AsEnumerable(); }
        }

        public virtual void SetNewPosCustomerValidPosGroups(IEnumerable<PosGroup> posGroups)
        {
            // The input is copied to a list before Clear. Passing NewPosCustomerValidPosGroups
            // back in would otherwise empty the very set being read and leave the workplace with
            // no groups.
            var groups = posGroups.ToList();
            this.newPosCustomerValidPosGroups.Clear();
            EnumerableExtensions.AddAll(this.newPosCustomerValidPosGroups, groups);
        }

        public bool NewPosCustomerValidForAllPosGroups { get; set; }

        public virtual Mailing.EmailAccount EmailAccount
        {
            get
            {
                // A null backing field is exposed as the EmailAccount Null object, so callers
                // never receive null from this getter.
                return emailAccount ?? Mailing.EmailAccount.Null;
            }
            set
            {
                // Assigning the Null object stores null, so it and null round-trip to the same
                // stored state and read back as Null.
                emailAccount = Equals(value, Mailing.EmailAccount.Null) ? null : value;
            }
        }

        #region Series properties

        /// <summary>
        /// These six are the ordinary, non-training series. Each setter requires a non-null series
        /// whose DocumentType matches the property and whose IsForTraining is false.
        /// </summary>
        private Serie basicInvoiceSerie;
        private Serie standardInvoiceSerie;
        private Serie deliveryNoteSerie;
        private Serie salesOrderSerie;
        private Serie basicRefundSerie;
        private Serie standardRefundSerie;

        public Serie BasicInvoiceSerie
        {
            get { return this.basicInvoiceSerie; }
            set
            {
                // The Require condition refuses null, a series of another document type, or a
                // training series. For example, passing a StandardInvoice series to
                // BasicInvoiceSerie does not meet it.
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.BasicInvoice && !value.IsForTraining,
                    "La serie de factura básica debe ser de tipo BasicInvoice y no de formación.");

                this.basicInvoiceSerie = value;
            }
        }

        public Serie StandardInvoiceSerie
        {
            get { return this.standardInvoiceSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.StandardInvoice && !value.IsForTraining,
                    "La serie de factura estándar debe ser de tipo StandardInvoice y no de formación.");

                this.standardInvoiceSerie = value;
            }
        }

        public Serie DeliveryNoteSerie
        {
            get { return this.deliveryNoteSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.DeliveryNote && !value.IsForTraining,
                    "La serie de albarán debe ser de tipo DeliveryNote y no de formación.");

                this.deliveryNoteSerie = value;
            }
        }

        public Serie SalesOrderSerie
        {
            get { return this.salesOrderSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.SalesOrder && !value.IsForTraining,
                    "La serie de pedido de venta debe ser de tipo SalesOrder y no de formación.");

                this.salesOrderSerie = value;
            }
        }

        public Serie BasicRefundSerie
        {
            get { return this.basicRefundSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.BasicRefund && !value.IsForTraining,
                    "La serie de reembolso básico debe ser de tipo BasicRefund y no de formación.");

                this.basicRefundSerie = value;
            }
        }

        public Serie StandardRefundSerie
        {
            get { return this.standardRefundSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.StandardRefund && !value.IsForTraining,
                    "La serie de reembolso estándar debe ser de tipo StandardRefund y no de formación.");

                this.standardRefundSerie = value;
            }
        }

        #endregion

        #region Training Series properties

        /// <summary>
        /// The training group mirrors the regular one with the opposite rule: the series must be
        /// non-null, of the matching DocumentType, and have IsForTraining set.
        /// </summary>
        private Serie trainingBasicInvoiceSerie;
        private Serie trainingStandardInvoiceSerie;
        private Serie trainingDeliveryNoteSerie;
        private Serie trainingSalesOrderSerie;
        private Serie trainingBasicRefundSerie;
        private Serie trainingStandardRefundSerie;

        public Serie TrainingBasicInvoiceSerie
        {
            get { return this.trainingBasicInvoiceSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.BasicInvoice && value.IsForTraining,
                    "La serie de factura básica de formación debe ser de tipo BasicInvoice y de formación.");

                this.trainingBasicInvoiceSerie = value;
            }
        }

        public Serie TrainingStandardInvoiceSerie
        {
            get { return this.trainingStandardInvoiceSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.StandardInvoice && value.IsForTraining,
                    "La serie de factura estándar de formación debe ser de tipo StandardInvoice y de formación.");

                this.trainingStandardInvoiceSerie = value;
            }
        }

        public Serie TrainingDeliveryNoteSerie
        {
            get { return this.trainingDeliveryNoteSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.DeliveryNote && value.IsForTraining,
                    "La serie de albarán de formación debe ser de tipo DeliveryNote y de formación.");

                this.trainingDeliveryNoteSerie = value;
            }
        }

        public Serie TrainingSalesOrderSerie
        {
            get { return this.trainingSalesOrderSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.SalesOrder && value.IsForTraining,
                    "La serie de pedido de venta de formación debe ser de tipo SalesOrder y de formación.");

                this.trainingSalesOrderSerie = value;
            }
        }

        public Serie TrainingBasicRefundSerie
        {
            get { return this.trainingBasicRefundSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.BasicRefund && value.IsForTraining,
                    "La serie de reembolso básico de formación debe ser de tipo BasicRefund y de formación.");

                this.trainingBasicRefundSerie = value;
            }
        }

        public Serie TrainingStandardRefundSerie
        {
            get { return this.trainingStandardRefundSerie; }
            set
            {
                DBC.Check.Require(value != null && value.DocumentType == DocumentType.StandardRefund && value.IsForTraining,
                    "La serie de reembolso estándar de formación debe ser de tipo StandardRefund y de formación.");

                this.trainingStandardRefundSerie = value;
            }
        }

        #endregion

        #region Web Series properties

        /// <summary>
        /// The web group accepts null, unlike the other two groups, so a web series can be unset. A
        /// non-null value must still match the DocumentType and must not be a training series.
        /// </summary>
        private Serie webBasicInvoiceSerie;
        private Serie webStandardInvoiceSerie;
        private Serie webDeliveryNoteSerie;
        private Serie webSalesOrderSerie;
        private Serie webBasicRefundSerie;
        private Serie webStandardRefundSerie;

        public virtual Serie WebBasicInvoiceSerie
        {
            get { return this.webBasicInvoiceSerie; }
            set
            {
                DBC.Check.Require(value == null || (value.DocumentType == DocumentType.BasicInvoice && !value.IsForTraining),
                    "La serie de factura básica web debe ser nula o de tipo BasicInvoice y no de formación.");

                this.webBasicInvoiceSerie = value;
            }
        }

        public virtual Serie WebStandardInvoiceSerie
        {
            get { return this.webStandardInvoiceSerie; }
            set
            {
                DBC.Check.Require(value == null || (value.DocumentType == DocumentType.StandardInvoice && !value.IsForTraining),
                    "La serie de factura estándar web debe ser nula o de tipo StandardInvoice y no de formación.");

                this.webStandardInvoiceSerie = value;
            }
        }

        public virtual Serie WebDeliveryNoteSerie
        {
            get { return this.webDeliveryNoteSerie; }
            set
            {
                DBC.Check.Require(value == null || (value.DocumentType == DocumentType.DeliveryNote && !value.IsForTraining),
                    "La serie de albarán web debe ser nula o de tipo DeliveryNote y no de formación.");

                this.webDeliveryNoteSerie = value;
            }
        }

        public virtual Serie WebSalesOrderSerie
        {
            get { return this.webSalesOrderSerie; }
            set
            {
                DBC.Check.Require(value == null || (value.DocumentType == DocumentType.SalesOrder && !value.IsForTraining),
                    "La serie de pedidos de venta web debe ser nula o de tipo SalesOrder y no de formación.");

                this.webSalesOrderSerie = value;
            }
        }

        public virtual Serie WebBasicRefundSerie
        {
            get { return this.webBasicRefundSerie; }
            set
            {
                DBC.Check.Require(value == null || (value.DocumentType == DocumentType.BasicRefund && !value.IsForTraining),
                    "La serie de reembolso básico web debe ser nula o de tipo BasicRefund y no de formación.");

                this.webBasicRefundSerie = value;
            }
        }

        public virtual Serie WebStandardRefundSerie
        {
            get { return this.webStandardRefundSerie; }
            set
            {
                DBC.Check.Require(value == null || (value.DocumentType == DocumentType.StandardRefund && !value.IsForTraining),
                    "La serie de reembolso estándar web debe ser nula o de tipo StandardRefund y no de formación.");

                this.webStandardRefundSerie = value;
            }
        }
        #endregion

        /// <summary>
        /// Extra series beyond the eighteen named properties. The set type means a series added
        /// twice is kept once, judged by Serie's equality.
        /// </summary>
        private readonly ISet<Serie> additionalSeries;

        private readonly ISet<Printing.PrintTemplate> additionalPrintTemplates;

        private FixedTipSettings fixedTipSettings;

        private SuggestedTipsSettings suggestedTipsSettings;

        private ServiceChargeSettings serviceChargeSettings;

        private TicketBAISettings ticketBAISettings;

        private DateTime? autoCloseTime;

        private DateTime? autoClockOutMaxHours;

        private Kitchen.Printers.KitchenPrintTemplate kitchenPrintTemplate;

        /// <summary>
        /// Backing store for every flag read through Get and written through Set, keyed by strings
        /// such as those in SystemCloseOutSettingsKey. It starts empty, so each flag first reads as
        /// its stated default.
        /// </summary>
        private readonly IDictionary<string, string> properties;

        private long lastUploadedMessageId;

        private int lastSystemCloseOutNumber;

        private SettingsFile tablePaymentSettingsFile;

        private Mailing.EmailAccount emailAccount;

        private SmartMenuPaymentSettings smartMenuPaymentSettings;

        /// <summary>
        /// Internal rather than private, so code in the same assembly can assign it directly. The
        /// public GlobalId property only reads it.
        /// </summary>
        internal string globalId;

        private DateTime? schedulePreparationTime;

        private readonly ISet<PosGroup> newPosCustomerValidPosGroups;

        private SifSettings sifSettings;

        public MyAgoraConfiguration MyAgoraConfiguration { get; set; }

        /// <summary>
        /// Combines the named series with the additional ones without removing duplicates. A series
        /// that is both a named property value and in the additional set appears twice.
        /// </summary>
        public IEnumerable<Serie> GetAllSeries()
        {
            // Reflection picks every public instance property whose type is Serie or derives from
            // it. That covers the regular, training and web groups, read from the runtime type.
            // AdditionalSeries is typed Serie[], which Serie is not assignable from, so it is
            // skipped here and added once by the Concat.
            return GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public)
                .Where(x => typeof(Serie).IsAssignableFrom(x.PropertyType))
                .Select(x => x.GetValue(this, null))
                .Where(x => x != null)
                .Cast<Serie>()
                .Concat(AdditionalSeries);
        }

        /// <summary>
        /// Each call builds a new provider over this workplace. It reads the web series at the time
        /// of each lookup, not at creation.
        /// </summary>
        public ISerieProvider GetWebAdminSerieProvider()
        {
            return new WebSerieProvider(this);
        }

        /// <summary>
        /// The provider keeps a reference to this workplace, so later changes to the regular or
        /// training series show in its answers.
        /// </summary>
        public ISerieProvider GetSerieProvider()
        {
            return new WorkplaceSerieProvider(this);
        }

        public virtual Serie[] AdditionalSeries
        {
            get
            {
                // ToArray returns a snapshot, so changing the returned array does not change the
                // stored set.
                return additionalSeries.ToArray();
            }
        }

        public virtual void SetAdditionalSeries(IEnumerable<Serie> series)
        {
            // Clearing before reading the input is harmless when the input is AdditionalSeries,
            // because that property already returns a copied array.
            additionalSeries.Clear();
            EnumerableExtensions.AddAll(additionalSeries, series.ToList());
        }

        public virtual Printing.PrintTemplate[] AdditionalPrintTemplates
        {
            get
            {
                return additionalPrintTemplates.ToArray();
            }
        }

        public virtual void SetAdditionalPrintTemplates(IEnumerable<Printing.PrintTemplate> templates)
        {
            // Same replace-all rule as the additional series: the old templates are dropped and
            // the new ones added, with duplicates collapsing in the set.
            additionalPrintTemplates.Clear();
            EnumerableExtensions.AddAll(additionalPrintTemplates, templates.ToList());
        }

        #region System close-out settings

        /// <summary>
        /// Keys of settings related to SystemCloseOut.
        /// </summary>
        private static class SystemCloseOutSettingsKey
        {
            /// <summary>
            /// Stored values are found only by exact key text. Renaming one of these strings leaves
            /// earlier values under the old key, where the matching property no longer reads them.
            /// </summary>
            public const string PrintSystemCloseOut = "SystemCloseOut.Print";
            public const string IncludeProductSalesInSystemCloseOut = "SystemCloseOut.IncludeProductSales";
            public const string IncludeProductReturnsInSystemCloseOut = "SystemCloseOut.IncludeProductReturns";
            public const string IncludeUserPayments = "SystemCloseOut.IncludeUserPayments";
            public const string IncludeUserSales = "SystemCloseOut.IncludeUserSales";
            public const string IncludeSalesBySaleCenter = "SystemCloseOut.IncludeSalesBySaleCenter";
            public const string IncludeCancellationsByUserInSystemCloseOut = "SystemCloseOut.IncludeCancellationsByUser";
            public const string IncludePendingOperationsInSystemCloseOut = "SystemCloseOut.IncludePendingOperations";
            public const string IncludeFamilySales = "SystemCloseOut.IncludeFamilySales";
            public const string IncludeTipsByPaymentMethod = "SystemCloseOut.IncludeTipsByPaymentMethod";
            public const string UseDeliveryNoteData = "SystemCloseOut.UseDeliveryNoteData";
            public const string IncludeTableCompanionsSummaryInSystemCloseOut = "SystemCloseOut.IncludeTableCompanionsSummaryInSystemCloseOut";
            public const string IncludeInvitationsByUserInSystemCloseOut = "SystemCloseOut.IncludeInvitationsByUserInSystemCloseOut";
            public const string CompletePendingPreparationsInSystemCloseOut = "SystemCloseOut.CompletePendingPreparationsInSystemCloseOut";
            public const string IncludeDeliveryPersonsStatusInSystemCloseOut = "SystemCloseOut.IncludeDeliveryPersonsStatus";
            public const string IncludeDiscrepancyAmountInSystemCloseOut = "SystemCloseOut.IncludeDiscrepancyAmount";
        }

        /// <summary>
        /// Every flag below follows one pattern. Set writes the bool as text under its key, and Get
        /// converts it back, returning false when the key has never been written.
        /// </summary>
        public virtual bool IncludeProductSalesInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeProductSalesInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeProductSalesInSystemCloseOut, value); }
        }

        public virtual bool IncludeProductReturnsInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeProductReturnsInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeProductReturnsInSystemCloseOut, value); }
        }

        public virtual bool IncludeTableCompanionsSummaryInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeTableCompanionsSummaryInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeTableCompanionsSummaryInSystemCloseOut, value); }
        }

        public virtual bool IncludeInvitationsByUserInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeInvitationsByUserInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeInvitationsByUserInSystemCloseOut, value); }
        }

        public virtual bool IncludeUserSalesInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeUserSales, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeUserSales, value); }
        }

        public bool IncludeSalesBySaleCenterInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeSalesBySaleCenter, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeSalesBySaleCenter, value); }
        }

        public bool IncludeCancellationsByUserInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeCancellationsByUserInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeCancellationsByUserInSystemCloseOut, value); }
        }

        public bool IncludeTipsByPaymentMethodInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeTipsByPaymentMethod, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeTipsByPaymentMethod, value); }
        }

        public bool PrintSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.PrintSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.PrintSystemCloseOut, value); }
        }

        public bool IncludeUserPaymentsInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeUserPayments, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeUserPayments, value); }
        }

        public bool IncludePendingOperationsInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludePendingOperationsInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludePendingOperationsInSystemCloseOut, value); }
        }

        /// <summary>
        /// This flag and WarnOnLowStock, CompactLinesOnSale and UseScalePrice use literal keys
        /// outside SystemCloseOutSettingsKey, so their key text lives only in these accessors.
        /// </summary>
        public bool AskForLineCancellationReason
        {
            get { return Get<bool>("AskForLineCancellationReason", default(bool)); }
            set { Set("AskForLineCancellationReason", value); }
        }

        public virtual bool IncludeFamilySalesInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeFamilySales, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeFamilySales, value); }
        }

        public virtual bool UseDeliveryNoteData
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.UseDeliveryNoteData, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.UseDeliveryNoteData, value); }
        }

        public virtual bool WarnOnLowStock
        {
            get { return Get<bool>("WarnOnLowStock", default(bool)); }
            set { Set("WarnOnLowStock", value); }
        }

        public virtual bool CompactLinesOnSale
        {
            // The only flag here whose default is true: a workplace that never stored this key
            // compacts lines.
            get { return Get<bool>("CompactLinesOnSale", true); }
            set { Set("CompactLinesOnSale", value); }
        }

        public virtual bool CompletePendingPreparationsInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.CompletePendingPreparationsInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.CompletePendingPreparationsInSystemCloseOut, value); }
        }

        public virtual bool IncludeDeliveryPersonsStatusInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeDeliveryPersonsStatusInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeDeliveryPersonsStatusInSystemCloseOut, value); }
        }

        public virtual bool IncludeDiscrepancyAmountInSystemCloseOut
        {
            get { return Get<bool>(SystemCloseOutSettingsKey.IncludeDiscrepancyAmountInSystemCloseOut, default(bool)); }
            set { Set(SystemCloseOutSettingsKey.IncludeDiscrepancyAmountInSystemCloseOut, value); }
        }

        public virtual bool UseScalePrice
        {
            // The type argument is inferred as bool from default(bool), the same as the explicit
            // Get<bool> calls above.
            get { return Get("UseScalePrice", default(bool)); }
            set { Set("UseScalePrice", value); }
        }

        #endregion

        /// <summary>
        /// Only the time of day is meaningful. It is kept in a DateTime on a fixed date, and the
        /// getter returns just its TimeOfDay.
        /// </summary>
        public TimeSpan? AutoCloseTime
        {
            get
            {
                if (this.autoCloseTime.HasValue)
                {
                    return this.autoCloseTime.Value.TimeOfDay;
                }

                return null;
            }

            // Only the Hours and Minutes components are kept. For example, 23:45:30 is stored as
            // 1900-01-01 23:45:00 and reads back as 23:45:00, so the seconds are lost.
            set { this.autoCloseTime = value.HasValue ? new DateTime(1900, 01, 01, value.Value.Hours, value.Value.Minutes, 0) : new DateTime?(); }
        }

        public Kitchen.Printers.KitchenPrintTemplate KitchenPrintTemplate 
        {
            // Reads null on a new workplace until a template is assigned.
            get { return this.kitchenPrintTemplate; }
            set 
            { 
                DBC.Check.Require(value != null, "El valor no puede ser nulo"); 
                this.kitchenPrintTemplate = value; 
            }
        }

        /// <summary>
        /// Obtiene el modo de las propinas (fija, sugerida o a elección del cliente)
        /// </summary>
        public CALVILIO.POS.Common.Restaurant.TipSettingsMode TipSettingsMode
        {
            // The order of tests matters. None needs a zero fixed rate and empty suggested
            // settings. Any non-zero fixed rate gives Fixed, whatever the suggested settings hold.
            // Suggested is reported only when the fixed rate is zero and the suggested settings
            // are not empty.
            get
            {
                if (fixedTipSettings.TipRate == decimal.Zero && suggestedTipsSettings.IsEmpty) // All tip rates are zero
                {
                    return CALVILIO.POS.Common.Restaurant.TipSettingsMode.None;
                }

                if (fixedTipSettings.TipRate != decimal.Zero)
                {
                    return CALVILIO.POS.Common.Restaurant.TipSettingsMode.Fixed;
                }

                return CALVILIO.POS.Common.Restaurant.TipSettingsMode.Suggested;
            }
        }

        /// <summary>
        /// Establece la propina fija de este punto de servicio
        /// </summary>
        /// <param name="settings">Los datos de la nueva propina fija</param>
        public void SetFixedTipSettings(FixedTipSettings settings)
        {
            // The Require condition refuses null and a zero rate, so clearing tips goes through
            // ClearTipSettings instead.
            DBC.Check.Require(settings != null && settings.TipRate != decimal.Zero, "La propina fija debe tener un porcentaje distinto de cero");

            this.fixedTipSettings = settings;
            // Resetting the suggested settings makes fixed tips the only active mode, so
            // TipSettingsMode then reports Fixed.
            this.suggestedTipsSettings = SuggestedTipsSettings.Null;
        }

        /// <summary>
        /// Establece la propina sugerida de este punto de servicio
        /// </summary>
        /// <param name="settings">Los datos de la nueva propina sugerida</param>
        public void SetSuggestedTipsSettings(SuggestedTipsSettings settings)
        {
            // At least one of the five rates must be non-zero. For example, rates 0, 5, 0, 0, 0
            // meet the condition, and five zeros do not.
            DBC.Check.Require(settings != null && new[] {settings.TipRate1, settings.TipRate2, settings.TipRate3, settings.TipRate4, settings.TipRate5}.Any(x => x != decimal.Zero), "La propina sugerida debe tener al menos un porcentaje distinto de cero");

            this.suggestedTipsSettings = settings;
            // Resetting the fixed settings to Null lets TipSettingsMode move past its Fixed branch
            // to Suggested.
            this.fixedTipSettings = Accounting.FixedTipSettings.Null;
        }

        /// <summary>
        /// Limpia las propinas establecidas (de forma que aceptaremos cualquier valor de propina)
        /// </summary>
        public void ClearTipSettings()
        {
            this.suggestedTipsSettings = SuggestedTipsSettings.Null; // Las borro igualmente aunque sólo una de las dos haya cambiado, para no jugar con el valor
            this.fixedTipSettings = Accounting.FixedTipSettings.Null; // Las borro igualmente aunque sólo una de las dos haya cambiado, para no jugar con el valor
        }

        public Accounting.FixedTipSettings FixedTipSettings
        {
            get { return fixedTipSettings; }
        }

        public Accounting.SuggestedTipsSettings SuggestedTipsSettings
        {
            get { return suggestedTipsSettings; }
        }

        public ServiceChargeSettings ServiceChargeSettings
        {
            get { return serviceChargeSettings; }
            // Null is replaced by the ServiceChargeSettings Null object, so the getter does not
            // return null after assignment.
            set { serviceChargeSettings = value ?? ServiceChargeSettings.Null; }
        }

        public TicketBAISettings TicketBAISettings
        {
            get { return ticketBAISettings; }
            set
            {
                // The constructor starts with a new instance, and this check keeps the field from
                // ever holding null.
                DBC.Check.Require(value != null, "No se puede establecer TicketBAISettings a null. Debería ser un objeto vacío en todo caso.");
                ticketBAISettings = value;
            }
        }

        public long LastUploadedMessageId
        {
            get { return this.lastUploadedMessageId; }
            set 
            {
                // The counter only moves forward. At 10, assigning 10 or 9 does not meet the
                // condition, and 11 does.
                DBC.Check.Require(value > this.lastUploadedMessageId, "No se puede retroceder en el contador de mensajes");
                this.lastUploadedMessageId = value; 
            }
        }

        public int LastSystemCloseOutNumber
        {
            get { return this.lastSystemCloseOutNumber; }
            set
            {
                // Same strictly-increasing rule as the message counter. Rewriting the same
                // close-out number does not meet it.
                DBC.Check.Require(value > this.lastSystemCloseOutNumber, "No se puede retroceder en el contador de cierres");
                this.lastSystemCloseOutNumber = value;
            }
        }

        /// <summary>
        /// Número máximo de horas que debe estar activa una sesión para hacer logout automático
        /// </summary>
        public TimeSpan? AutoClockOutMaxHours
        {
            get
            {
                if (this.autoClockOutMaxHours.HasValue)
                {
                    return this.autoClockOutMaxHours.Value.TimeOfDay;
                }

                return null;
            }

            // Stored the same way as AutoCloseTime. A value of 8 hours 20 minutes 59 seconds reads
            // back as 08:20:00, and only the Hours and Minutes components of the TimeSpan are
            // kept.
            set { this.autoClockOutMaxHours = value.HasValue ? new DateTime(1900, 01, 01, value.Value.Hours, value.Value.Minutes, 0) : new DateTime?(); }
        }

        public TimeSpan? SchedulePreparationTime
        {
            get
            {
                if (this.schedulePreparationTime.HasValue)
                {
                    return this.schedulePreparationTime.Value.TimeOfDay;
                }

                return null;
            }

            // Same time-of-day storage, so seconds are dropped here too.
            set { this.schedulePreparationTime = value.HasValue ? new DateTime(1900, 01, 01, value.Value.Hours, value.Value.Minutes, 0) : new DateTime?(); }
        }

        /// <summary>
        /// Gets the take out settings for a given salesorder type.
        /// </summary>
        /// <param name="type">Type of salesorder for which the take out settings are to be returned.</param>
        /// <returns>Maybe of take out settings.</returns>
        public Maybe<TakeOutSettings> GetTakeOutSettings(SalesOrderType type)
        {
            // Only Delivery and TakeAway have take-out settings, so Table and any other type fall
            // through to an empty Maybe. The settings object is never null here, because the
            // SmartMenuPaymentSettings getter substitutes a default instance.
            switch(type)
            {
                case SalesOrderType.Delivery:
                    return this.SmartMenuPaymentSettings.DeliverySettings.ToMaybe<TakeOutSettings>();
                case SalesOrderType.TakeAway:
                    return this.SmartMenuPaymentSettings.TakeAwaySettings.ToMaybe<TakeOutSettings>();
            }

            return Maybe<TakeOutSettings>.Empty;
        }

        /// <summary>
        /// Gets the smart menu order settings for a given salesorder type.
        /// </summary>
        /// <param name="type">Type of salesorder for which the take out settings are to be returned.</param>
        /// <returns>Maybe of take out settings.</returns>
        public Maybe<SmartMenuOrderSettings> GetSmartMenuOrderSettings(SalesOrderType type)
        {
            // Unlike GetTakeOutSettings, Table is mapped here to the table order settings. Any
            // other value gives an empty Maybe.
            switch (type)
            {
                case SalesOrderType.TakeAway:
                    return this.SmartMenuPaymentSettings.TakeAwaySettings.ToMaybe<SmartMenuOrderSettings>();
                case SalesOrderType.Delivery:
                    return this.SmartMenuPaymentSettings.DeliverySettings.ToMaybe<SmartMenuOrderSettings>();
                case SalesOrderType.Table:
                    return this.SmartMenuPaymentSettings.TableOrderSettings.ToMaybe<SmartMenuOrderSettings>();
            }

            return Maybe<SmartMenuOrderSettings>.Empty;
        }

        public Maybe<SmartMenuOrderSettings> GetSmartMenuOrderSettings(SmartMenuOrderType type)
        {
            // Same mapping as the SalesOrderType overload, keyed by the smart menu's own order
            // type enum.
            switch (type)
            {
                case SmartMenuOrderType.TakeAway:
                    return this.SmartMenuPaymentSettings.TakeAwaySettings.ToMaybe<SmartMenuOrderSettings>();
                case SmartMenuOrderType.Delivery:
                    return this.SmartMenuPaymentSettings.DeliverySettings.ToMaybe<SmartMenuOrderSettings>();
                case SmartMenuOrderType.Table:
                    return this.SmartMenuPaymentSettings.TableOrderSettings.ToMaybe<SmartMenuOrderSettings>();
            }

            return Maybe<SmartMenuOrderSettings>.Empty;
        }

        public Maybe<IPaymentPlatformSettings> GetSmartMenuPlatformSettings(PaymentPlatformType type)
        {
            // The stored platform settings are wrapped first. If there are none, the empty Maybe
            // is returned unchanged.
            var platformSettings = this.SmartMenuPaymentSettings.PlatformSettings.ToMaybe<IPaymentPlatformSettings>();
            if (platformSettings.HasValue)
            {
                // The lambda gives back the settings only when their PlatformType equals the
                // requested type, and an empty Maybe otherwise. For example, stored settings for
                // one platform asked for by another platform's type come back empty.
                return platformSettings.Convert(x => x.PlatformType == type ? x.ToMaybe<IPaymentPlatformSettings>() : Maybe<IPaymentPlatformSettings>.Empty);
            }

            return platformSettings;
        }


        #region Properties

        /// <summary>
        /// Obtiene el valor de la clave especificada como un valor del tipo indicado,
        /// o el valor por defecto si no existe valor para la clave.
        /// </summary>
        /// <typeparam name="T">Tipo esperado.</typeparam>
        /// <param name="key">Clave.</param>
        /// <param name="default">Valor por defecto si no existe valor para la clave.</param>
        /// <returns>El valor, o el valor por defecto si no existe valor para la clave.</returns>
        private T Get<T>(string key, T @default)
        {
            string value;
            // A missing key returns the default without conversion. A present key is converted
            // from its text with Convert.ChangeType, so "True" becomes true for bool, while text
            // that does not parse as T throws a FormatException.
            return properties.TryGetValue(key, out value) ? (T) Convert.ChangeType(value, typeof(T)) : @default;
        }

        /// <summary>
        /// Establece la propiedad especificada por la clave al valor esoecificado.
        /// </summary>
        /// <typeparam name="T">Tipo del valor.</typeparam>
        /// <param name="key">Clave.</param>
        /// <param name="value">Valor.</param>
        private void Set<T>(string key, T value)
        {
            // Overwrites any earlier value for the key. Convert.ToString writes a bool as "True"
            // or "False", which Get parses back.
            this.properties[key] = Convert.ToString(value);
        }

        #endregion


        /// <summary>
        /// Answers lookups from the regular and training series, choosing the training one when
        /// isForTraining is set. A choice that has not been assigned comes back as null.
        /// </summary>
        private class WorkplaceSerieProvider : ISerieProvider
        {
            private readonly Workplace workplace;

            public WorkplaceSerieProvider(Workplace workplace)
            {
                this.workplace = workplace;
            }

            public Serie GetDeliveryNoteSerie(bool isForTraining)
            {
                return isForTraining ? this.workplace.TrainingDeliveryNoteSerie : this.workplace.DeliveryNoteSerie;
            }

            public Serie GetSalesOrderSerie(bool isForTraining)
            {
                return isForTraining ? this.workplace.TrainingSalesOrderSerie : this.workplace.SalesOrderSerie;
            }

            public Serie GetInvoiceSerie(bool isBasic, bool isForTraining)
            {
                // Both candidates are read and then one is chosen. For example, isBasic false and
                // isForTraining true give TrainingStandardInvoiceSerie.
                var serie = isBasic ? this.workplace.BasicInvoiceSerie : this.workplace.StandardInvoiceSerie;
                var trainingSerie = isBasic ? this.workplace.TrainingBasicInvoiceSerie : this.workplace.TrainingStandardInvoiceSerie;
                return isForTraining ? trainingSerie : serie;
            }

            public Serie GetRefundSerie(bool isBasic, bool isForTraining)
            {
                var serie = isBasic ? this.workplace.BasicRefundSerie : this.workplace.StandardRefundSerie;
                var trainingSerie = isBasic ? this.workplace.TrainingBasicRefundSerie : this.workplace.TrainingStandardRefundSerie;
                return isForTraining ? trainingSerie : serie;
            }

            public IEnumerable<Serie> GetAll()
            {
                // Lists the twelve regular and training series and drops the unset ones. Web
                // series are left out of this list.
                return new[]
                {
                    this.workplace.BasicInvoiceSerie,
                    this.workplace.BasicRefundSerie,
                    this.workplace.DeliveryNoteSerie,
                    this.workplace.SalesOrderSerie,
                    this.workplace.StandardInvoiceSerie,
                    this.workplace.StandardRefundSerie,
                    this.workplace.TrainingBasicInvoiceSerie,
                    this.workplace.TrainingBasicRefundSerie,
                    this.workplace.TrainingDeliveryNoteSerie,
                    this.workplace.TrainingSalesOrderSerie,
                    this.workplace.TrainingStandardInvoiceSerie,
                    this.workplace.TrainingStandardRefundSerie
                }.Where(x => x != null);
            }
        }

        /// <summary>
        /// Serves the web series only. Every lookup asked for training mode throws a
        /// DomainException with a localized message, because this group holds no training series.
        /// </summary>
        private class WebSerieProvider : ISerieProvider
        {
            private readonly Workplace workplace;

            public WebSerieProvider(Workplace workplace)
            {
                this.workplace = workplace;
            }

            public virtual Serie GetSalesOrderSerie(bool isForTraining)
            {
                // The training check runs before any series is read, so a training request fails
                // even when a web sales order series is set.
                if (isForTraining)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_WEBADMIN_CANNOT_CREATE_TRAINING_DOCUMENTS));
                }

                return this.workplace.WebSalesOrderSerie;
            }

            public virtual Serie GetInvoiceSerie(bool isBasic, bool isTrainingMode)
            {
                if (isTrainingMode)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_WEBADMIN_CANNOT_CREATE_TRAINING_DOCUMENTS));
                }

                return isBasic ? this.workplace.WebBasicInvoiceSerie : this.workplace.WebStandardInvoiceSerie;
            }

            public virtual Serie GetRefundSerie(bool isBasic, bool isTrainingMode)
            {
                if (isTrainingMode)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_WEBADMIN_CANNOT_CREATE_TRAINING_DOCUMENTS));
                }

                return isBasic ? this.workplace.WebBasicRefundSerie : this.workplace.WebStandardRefundSerie;
            }

            public IEnumerable<Serie> GetAll()
            {
                // Lists the six web series and drops the null ones, so a workplace with no web
                // series yields an empty sequence.
                return new[]
                {
                    this.workplace.WebBasicInvoiceSerie,
                    this.workplace.WebStandardInvoiceSerie,
                    this.workplace.WebBasicRefundSerie,
                    this.workplace.WebStandardRefundSerie,
                    this.workplace.WebDeliveryNoteSerie,
                    this.workplace.WebSalesOrderSerie,
                }.Where(x => x != null);
            }

            public virtual Serie GetDeliveryNoteSerie(bool isTrainingMode)
            {
                if (isTrainingMode)
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_WEBADMIN_CANNOT_CREATE_TRAINING_DOCUMENTS));
                }

                return this.workplace.WebDeliveryNoteSerie;
            }
        }

        public override string ToString()
        {
            // For example, Id 7 and Name "Centro" give "Local/7: Centro".
            return string.Format("Local/{0}: {1}", this.Id, Name);
        }

        /// <summary>
        /// Archivo de configuración de pasarela de pago asociado a este punto de servicio.
        /// </summary>
        public virtual SettingsFile TablePaymentSettingsFile 
        {
            get { return tablePaymentSettingsFile; }
            set 
            {
                // Null is allowed and clears the file. Any non-null file must be of type
                // CardProcessorTablePayment.
                DBC.Check.Require(value == null || value.Type == SettingsFileType.CardProcessorTablePayment, "No se puede establecer una configuración que no sea de Pasarela de Pago (Cobro en Mesa).");
                tablePaymentSettingsFile = value;
            }
        }
    }
}
