/*
 * Models a point of sale: its printing, display and flow settings, its business day, its cash and
 * tips, and its master/slave links to other points of sale. The public OpenDay and CloseDay check
 * their rules and then call protected overloads, which change the state, repeat the same step on
 * each slave and raise a domain event. Cash changes and tip changes also raise
 * PosCurrentAmountChangedEvent. Optional device configurations are stored as null but always
 * returned as their Null objects. Slaves share the master's business day but refuse cash, tips and
 * their own day opening or closing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Extensions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Display;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Infrastructure;
using CALVILIO.POS.Domain.Kitchen.Printers;
using CALVILIO.POS.Domain.Warehouse;
using JetBrains.Annotations;

namespace CALVILIO.POS.Domain.Restaurant
{
    /// <summary>
    /// Subclasses supply Type, which the ActionDisplayProfile setter must match. Null is a shared
    /// do-nothing instance.
    /// </summary>
    [UsedImplicitly]
    public abstract class PosBase : LogicalDeletionEntity<PosBase>
    {
        /// <summary>
        /// The setters of these options replace null with a new instance, so after the main
        /// constructor they are never null.
        /// </summary>
        private DocumentOptions ticketOptions;
        private DocumentOptions basicInvoiceOptions;
        private DocumentOptions standardInvoiceOptions;
        private DocumentOptions deliveryNoteOptions;
        private BalanceReportOptions reportOptions;
        private ActionDisplayProfile actionDisplayProfile;

        /// <summary>
        /// Built with empty name and all Null configurations. NullPos overrides report the day as
        /// never opened.
        /// </summary>
        public static readonly PosBase Null = new NullPos();

        /// <summary>
        /// Each of these holds null in place of the matching Null object. The public getters turn
        /// null back into the Null object.
        /// </summary>
        private readonly CashControlConfiguration cashControl;
        private readonly CardProcessorConfiguration cardProcessor;
        private readonly ScaleConfiguration scale;
        private readonly AutoCloseSessionConfiguration autoCloseSession;

        private Warehouse.Warehouse warehouse;

        /// <summary>
        /// Null means the day is closed. IsDayOpened and GetBusinessDay depend only on this field.
        /// </summary>
        private DateTime? businessDay;
        private readonly ISet<KitchenPrinter> kitchenPrinters;

        /// <summary>
        /// Only the master's side is kept here. The Master setter fills it through AddSlave and
        /// RemoveSlave.
        /// </summary>
        private readonly ISet<PosBase> slaves;
        private readonly CustomerDisplayConfiguration customerDisplay;
        /// <summary>
        /// Null means this point of sale is its own master.
        /// </summary>
        private PosBase master;

        public abstract PosType Type { get; }

        protected PosBase()
        {
        }

        /// <summary>
        /// Sets the working defaults. The only argument check is on name; the configurations are
        /// expected to be non-null, using their Null objects when absent.
        /// </summary>
        protected PosBase(string name,
            [NotNull] CashControlConfiguration cashControlConfiguration,
            [NotNull] CardProcessorConfiguration cardProcessorConfiguration,
            [NotNull] CustomerDisplayConfiguration customerDisplay,
            [NotNull] AutoCloseSessionConfiguration autoCloseSession,
            [NotNull] ScaleConfiguration scaleConfiguration)
        {
            Check.Require(name != null, "name debe ser != null");
            Name = name;
            BasicInvoiceOptions = new DocumentOptions();
            TicketOptions = new DocumentOptions();
            StandardInvoiceOptions = new DocumentOptions();
            ReportOptions = new BalanceReportOptions();
            DeliveryNoteOptions = new DocumentOptions();
            
            AfterCloseTicketAction = FlowAction.DoNothing; 
            AfterPrepareTicketAction = FlowAction.DoNothing; 
            AfterPrintTicketAction = FlowAction.DoNothing;
            AfterOpenCashdrawerAction = FlowAction.DoNothing; 
            OnSelectLocationAction = OnSelectLocationAction.LoadOpenedOrCreateNewTicket;
            UseAutomaticPreparation = false;
            ShowTicketPreviewBeforePrint = false;
            MakeBalanceOnCloseDay = true;
            PrintTotalBalanceOnCloseDay = false;
            AllowCashTransactions = true;
            CashdrawerPrinter = "";
            CouponPrinter = string.Empty;
            ShowLastSaleInLoginView = false;
            ShowLastSaleInSelectLocationView = false;
            warehouse = null;
            DefaultLocation = null;
            Group = null;
            slaves = new HashSet<PosBase>();
            kitchenPrinters = new HashSet<KitchenPrinter>();
            actionDisplayProfile = null;

            WarnOnTicketCreatedByOtherUser = false;
            WarnOnTicketInUseByOtherUser = false;

            //Configs
            this.cashControl = Equals(cashControlConfiguration, CashControlConfiguration.Null) ? null : cashControlConfiguration;
            // Comparing with the Null objects lets callers pass Null instead of null for an absent
            // device.
            this.cardProcessor = Equals(cardProcessorConfiguration, CardProcessorConfiguration.Null) ? null : cardProcessorConfiguration;
            this.scale = Equals(scaleConfiguration, ScaleConfiguration.Null) ? null : scaleConfiguration;
            this.customerDisplay = Equals(customerDisplay, CustomerDisplayConfiguration.Null) ? null : customerDisplay;
            this.autoCloseSession = Equals(autoCloseSession, AutoCloseSessionConfiguration.Null) ? null : autoCloseSession;
            
            UseFingerprintReader = false;
            AllowPrintTicketGift = false;
            master = null;
            // A DefaultInitialAmount of 0 means an unforced CloseDay sets NextInitialAmount to 0,
            // not to the counted cash.
            DefaultInitialAmount = 0;
        }


        public virtual string Name { get; set; }

        /// <summary>
        /// Throws while the day is closed, so callers must check IsDayOpened first if they need to
        /// avoid that.
        /// </summary>
        public virtual DateTime GetBusinessDay()
        {
            if (!businessDay.HasValue) 
                throw new InvalidOperationException("No se puede realizar la operación porque el TPV {0}/{1} no hay iniciado su jornada de trabajo".F(Id, Name));
            return businessDay.Value;
        }

        public virtual CustomerDisplayConfiguration CustomerDisplay { get { return customerDisplay ?? CustomerDisplayConfiguration.Null; } }

        public virtual CashControlConfiguration CashControl { get { return cashControl ?? CashControlConfiguration.Null; } }
        public virtual ScaleConfiguration Scale { get { return scale ?? ScaleConfiguration.Null; } }
        public virtual CardProcessorConfiguration CardProcessor { get { return cardProcessor ?? CardProcessorConfiguration.Null; } }
        public virtual AutoCloseSessionConfiguration AutoCloseSession { get { return autoCloseSession ?? AutoCloseSessionConfiguration.Null; } }
        public virtual DefaultLocation DefaultLocation { get; set; }
        public virtual PosGroup Group { get; set; }

        /// <summary>
        /// Group starts null and must be set before this property, GetSerieProvider,
        /// KitchenPrintTemplate or CloseDay is used.
        /// </summary>
        public virtual Workplace Workplace { get { return Group.Workplace; } }

        /// <summary>
        /// PointOfSale uses the workplace's own provider. WebAdmin, and any other value, uses the
        /// web admin provider.
        /// </summary>
        public virtual ISerieProvider GetSerieProvider(SerieOrigin origin)
        {
            switch (origin)
            {
                case SerieOrigin.PointOfSale:
                    return Workplace.GetSerieProvider();

                case SerieOrigin.WebAdmin:
                default:
                    return Workplace.GetWebAdminSerieProvider();
            }
        }

        public virtual KitchenPrintTemplate KitchenPrintTemplate { get { return Group.Workplace.KitchenPrintTemplate; } }

        public virtual BalanceReportOptions ReportOptions
        {
            get { return reportOptions; }
            set { reportOptions = value ?? new BalanceReportOptions(); }
        }

        public virtual bool IsDayOpened { get { return businessDay.HasValue; } }

        public virtual DateTime? OpenDate { get; protected set; }

        public virtual decimal InitialAmount { get; protected set; }

        public virtual decimal CurrentAmount { get; protected set; }

        /// <summary>
        /// When set and the close is not forced, this value becomes NextInitialAmount at CloseDay.
        /// </summary>
        public virtual decimal? DefaultInitialAmount { get; set; }

        /// <summary>
        /// Written by CloseDay and suggested as the cash to start the next day with.
        /// </summary>
        public virtual decimal NextInitialAmount { get; set; }

        public virtual User OpenerUser { get; protected set; }

        public virtual decimal TipsPendingToExtract { get; protected set; }

        /// <summary>
        /// On opening, these start as the open date and the initial amount. LastPartialBalanceWasAt
        /// moves them forward.
        /// </summary>
        public virtual DateTime? LastPartialBalanceDate { get; protected set; }

        public virtual decimal LastPartialAmount { get; protected set; }

        public virtual FlowAction AfterPrepareTicketAction { get; set; }
        public virtual FlowAction AfterPrintTicketAction { get; set; }
        public virtual FlowAction AfterCloseTicketAction { get; set; }

        public virtual FlowAction AfterOpenCashdrawerAction { get; set; }

        public virtual OnSelectLocationAction OnSelectLocationAction { get; set; }

        public virtual bool UseAutomaticPreparation { get; set; }
        public virtual bool ShowTicketPreviewBeforePrint { get; set; }
        public virtual bool PrintTotalBalanceOnCloseDay { get; set; }
        public virtual SoldProductTranslationPolicy SoldProductTranslationPolicy { get; set; }
        public virtual bool MakeBalanceOnCloseDay { get; set; }
        public virtual string CashdrawerPrinter { get; set; }
        public virtual bool AllowCashTransactions { get; set; }
        public virtual string CouponPrinter { get; set; } //Para mandar a imprimir los cupones firmados digitalmente
        public virtual bool ShowLastSaleInLoginView { get; set; }
        public virtual bool ShowLastSaleInSelectLocationView { get; set; }



        public virtual bool UseFingerprintReader { get; set; }
        public virtual bool AllowPrintTicketGift { get; set; }
        public virtual SearchMode SearchMode { get; set; }

        /// <summary>
        /// Same Null-object mapping as the configurations: Warehouse.Null is stored as null and
        /// read back as Warehouse.Null.
        /// </summary>
        public virtual Warehouse.Warehouse Warehouse { get { return warehouse ?? Domain.Warehouse.Warehouse.Null; } set { warehouse = value == Domain.Warehouse.Warehouse.Null ? null : value; } }

        public virtual DocumentOptions TicketOptions { get { return ticketOptions; } set { ticketOptions = value ?? new DocumentOptions(); } }

        public virtual DocumentOptions BasicInvoiceOptions { get { return basicInvoiceOptions; } set { basicInvoiceOptions = value ?? new DocumentOptions(); } }

        /// <summary>
        /// Starts null, so the getter can return null, but the setter refuses null and a profile
        /// whose Type differs from this point of sale's Type.
        /// </summary>
        public virtual ActionDisplayProfile ActionDisplayProfile
        {
            get { return actionDisplayProfile; }
            set
            {
                Check.Require(value != null, "No se puede establecer a null el ActionDisplayProfile de un Pos");
                Check.Require(Type == value.Type, "El ActionDisplayProfile debería ser del mismo tipo del punto de venta");

                actionDisplayProfile = value;
            }
        }

        /// <summary>
        /// Returns null when this instance is not a T.
        /// </summary>
        public virtual T As<T>() where T : PosBase
        {
            return this as T;
        }

        public virtual DocumentOptions StandardInvoiceOptions { get { return standardInvoiceOptions; } set { standardInvoiceOptions = value ?? new DocumentOptions(); } }

        /// <summary>
        /// Checks run in this order: user, not a slave, day not already open, date has no time part
        /// (for example 10:30 on any day fails), amount not negative. The open time is the current
        /// time cut to whole seconds.
        /// </summary>
        public virtual void OpenDay(User user, DateTime businessDay, decimal initialAmount)
        {
            Check.Require(user != null, "El usuario de apertura no puede ser null");
            if (IsSlave) throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_SLAVE_CANNOT_OPEN_DAY));
            if (IsDayOpened) throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_DAY_WAS_ALREADY_OPEN));
            if (businessDay.Date != businessDay) throw new ArgumentException(Localize.Text(Res.Msg.MSG_DATE_IS_NOT_TRUNCATED));
            if (initialAmount < decimal.Zero) throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_INITIAL_AMOUNT_CANNOT_BE_NEGATIVE));

            OpenDay(user, businessDay, SystemTime.NowTruncToSeconds(), initialAmount);
        }

        /// <summary>
        /// Has no checks, which lets slaves be opened through it even though the public overload
        /// refuses slaves. Every amount field starts at initialAmount, while slaves start at 0 with
        /// the same user, day and open time. The event is raised after all slaves are opened.
        /// </summary>
        protected internal virtual void OpenDay(User user, DateTime businessDay, DateTime openDate, decimal initialAmount)
        {
           
            OpenerUser = user;
            OpenDate = LastPartialBalanceDate = openDate;

            this.businessDay = businessDay;

            CurrentAmount = LastPartialAmount = InitialAmount = initialAmount;
            TipsPendingToExtract = 0.0M;

            Slaves.Each(slave => slave.OpenDay(user, businessDay, openDate, 0.0M));
            
            DomainEvents.Raise(new DayOpenedEvent(this));
        }

        /// <summary>
        /// The balance must hold at least one cash entry, and if any entry has an incident, the
        /// incident text is required. The close-out is built first because it needs OpenerUser,
        /// OpenDate and the business day, which the overload clears.
        /// </summary>
        public virtual void CloseDay(CloseDayParams args)
        {
            Check.Require(args.Balance != null && args.Balance.Any(x => x.IsCash), "Es necesario indicar el arqueo de efectivo al cerrar el punto de venta");

            if (IsSlave) throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_SLAVE_CANNOT_CLOSE_DAY));
            if (!IsDayOpened) throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_DAY_WAS_NOT_OPENED));
            if (args.Balance.Any(x=>x.HasIncident) && string.IsNullOrEmpty(args.Incident)) throw new DomainException(Localize.Text(Res.Msg.MSG_ERROR_INCIDENT_REQUIRED));

            var closeOut = new PosCloseOut(this, GetBusinessDay(), OpenerUser, OpenDate.Value, 
                args.User, SystemTime.NowTruncToSeconds(), args.Incident, args.BalanceReportPreview, args.VerificationCode, args.Balance);
            CloseDay(closeOut.ToMaybe(), args.IsForced);
        }

        /// <summary>
        /// Clears the day state and cash fields (CurrentAmount is kept), resets print modes, closes
        /// slaves with no close-out, then raises DayClosedEvent.
        /// </summary>
        protected internal virtual void CloseDay(Maybe<PosCloseOut> closeOut, bool isForced)
        {
            OpenerUser = null;
            OpenDate = LastPartialBalanceDate = businessDay = null;
            LastPartialAmount = TipsPendingToExtract = InitialAmount = 0.0M;
            // Example: DefaultInitialAmount 100 and not forced gives 100. Forced, with a counted
            // end amount of 250, gives 250. With no close-out, as for slaves, the old
            // NextInitialAmount stays.
            if (DefaultInitialAmount == null || isForced)
            {
                NextInitialAmount = closeOut.Convert(x => x.CashActualEndAmount).GetValueOr(NextInitialAmount);
            }
            else
            {
                NextInitialAmount = DefaultInitialAmount.Value;
            }

            //Reiniciamos el modo preferido de impresión para documentos simplificados y facturas
            basicInvoiceOptions.ResetPrintMode();
            standardInvoiceOptions.ResetPrintMode();
            deliveryNoteOptions.ResetPrintMode();

            Slaves.Each(slave => slave.CloseDay(Maybe<PosCloseOut>.Empty, isForced));

            DomainEvents.Raise(new DayClosedEvent(Group.Workplace, this, closeOut, isForced));
        }

        /// <summary>
        /// Records a partial balance by copying the current cash, so later movements are measured
        /// from this point.
        /// </summary>
        public virtual void LastPartialBalanceWasAt(DateTime date)
        {
            LastPartialBalanceDate = date;
            LastPartialAmount = CurrentAmount;
        }

        /// <summary>
        /// Increment may be negative. The call does nothing while the day is closed; that check
        /// comes first, so a closed point of sale that refuses cash does not throw.
        /// </summary>
        public virtual void ApplyCashTransaction(decimal increment)
        {
            if (!IsDayOpened)
                return;

            if (!AllowCashTransactions)
                throw new DomainException(Localize.Text(Res.Msg.MSG_DEVICE_DOES_NOT_ALLOW_CASH_TRANSACTIONS, Id, Name));

            if (IsSlave)
                throw new DomainException(Localize.Text(Res.Msg.MSG_SLAVE_DEVICE_DOES_NOT_ALLOW_CASH_TRANSACTIONS, Id, Name));
  

            CurrentAmount += increment;

            DomainEvents.Raise(new PosCurrentAmountChangedEvent(this));
        }

        public virtual bool WarnOnTicketCreatedByOtherUser { get; set; }
        public virtual bool WarnOnTicketInUseByOtherUser { get; set; }

        /// <summary>
        /// Replaces the whole set. Calling it with no arguments gives an empty array and clears the
        /// printers, and repeated printers are stored once.
        /// </summary>
        public virtual void SetKitchenPrinters(params KitchenPrinter[] printers)
        {
            Check.Require(printers != null, "Las impresoras no pueden ser nulas");

            kitchenPrinters.Clear();
            kitchenPrinters.AddAll(printers);
        }

        /// <summary>
        /// Changes only this side of the link. The Master setter calls this and AddSlave so both
        /// sides stay matched.
        /// </summary>
        public virtual void RemoveSlave(PosBase pos)
        {
            slaves.Remove(pos);
        }

        public virtual void AddSlave(PosBase pos)
        {
            slaves.Add(pos);
        }

        public virtual IEnumerable<KitchenPrinter> KitchenPrinters { get { return kitchenPrinters; } }

        public virtual DocumentOptions DeliveryNoteOptions
        {
            get { return deliveryNoteOptions; }
            set { deliveryNoteOptions = value ?? new DocumentOptions(); }
        }

        /// <summary>
        /// Sends the configured printer name, empty by default, to the service.
        /// </summary>
        public virtual void OpenCashdrawer(ICashdrawerService cashdrawerService)
        {
            cashdrawerService.Open(CashdrawerPrinter);
        }

        /// <summary>
        /// Returns a fresh copy, so callers can change it without changing this point of sale's
        /// settings. Only the five listed properties are copied. An unknown type throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public virtual DocumentOptions GetDocumentOptionsFor(DocumentPrinterType type)
        {
            // When the card processor is enabled, the printer from its settings file wins, unless
            // that lookup gives null.
            DocumentOptions RewritePrinterIfNeeded(DocumentOptions options)
            {
                //Reescribimos el nombre de la impresora del docuemnto con la que está configurada en el dispositivo de cobro
                var printerName = !CardProcessor.Enabled ? options.PrinterName : (CardProcessor.SettingsFile.GetAdyenPrinterParams() ?? options.PrinterName);
                
                //Creamos nuevas DocumentOptions para no modificar la configuración por defecto del Pos
                return new DocumentOptions
                {
                    PrinterName = printerName,
                    DefaultWhenPrint = options.DefaultWhenPrint,
                    NumberOfCopies = options.NumberOfCopies,
                    PrintTemplate = options.PrintTemplate,
                    WhenPrint = options.WhenPrint
                };
            }

            switch (type)
            {
                case DocumentPrinterType.Ticket:
                    return RewritePrinterIfNeeded(TicketOptions);
                
                case DocumentPrinterType.BasicInvoice:
                    return RewritePrinterIfNeeded(BasicInvoiceOptions);
                    
                case DocumentPrinterType.StandardInvoice:
                    return RewritePrinterIfNeeded(StandardInvoiceOptions);

                case DocumentPrinterType.DeliveryNote:
                    return RewritePrinterIfNeeded(DeliveryNoteOptions);
                
                default:
                    throw new ArgumentOutOfRangeException("type");
            }
        }

        /// <summary>
        /// Negative amounts lower the pending tips; ExtractPendingTip relies on this.
        /// </summary>
        public virtual void AddPendingTipToExtract(decimal tipAmount)
        {
            if (IsSlave)
                throw new DomainException(Localize.Text(Res.Msg.MSG_SLAVE_DEVICE_DOES_NOT_ALLOW_ACCUMULATE_TIPS, Id, Name));

            TipsPendingToExtract += tipAmount;
            DomainEvents.Raise(new PosCurrentAmountChangedEvent(this));
        }

        /// <summary>
        /// Example: pending 10, extract 4 gives CurrentAmount 4 lower and pending 6. Asking for
        /// more than is pending fails the check before the slave check runs.
        /// </summary>
        public virtual void ExtractPendingTip(decimal tipAmountToExtract)
        {
            Check.Require(TipsPendingToExtract >= tipAmountToExtract, "La propina a extraer no puede ser mayor que la propina pendiente de extraer.");

            if (IsSlave)
                throw new DomainException(Localize.Text(Res.Msg.MSG_SLAVE_DEVICE_DOES_NOT_ALLOW_EXTRACTING_TIPS, Id, Name));
       

            CurrentAmount -= tipAmountToExtract;
            AddPendingTipToExtract(-tipAmountToExtract);
        }

        /// <summary>
        /// Compares against the size of the pending amount, which may be negative. Example: pending
        /// -10, add 4 gives pending -6 and CurrentAmount 4 higher.
        /// </summary>
        public virtual void AddPendingTip(decimal tipAmount)
        {
            Check.Require(Math.Abs(TipsPendingToExtract) >= tipAmount, "La propina a añadir no puede ser mayor que la propina que falta por introducir.");

            if (IsSlave)
                throw new DomainException(Localize.Text(Res.Msg.MSG_SLAVE_DEVICE_DOES_NOT_ALLOW_EXTRACTING_TIPS, Id, Name));
      
            CurrentAmount += tipAmount;
            AddPendingTipToExtract(tipAmount);
        }

        //Multipos

        public virtual PosBase Master
        {
            // With no master set, the point of sale is its own master.
            get { return master ?? this; }
            // Setting the same value does nothing. Otherwise the day must be closed, the new
            // master must be null or already have an Id above 0, and it must not be this instance.
            // The old master drops this slave before the new one adds it, and setting null makes
            // it independent again.
            set
            {
                if (master == value) return;

                Check.Ensure(!IsDayOpened, "No se puede cambiar el maestro si la jornada está iniciada");
                Check.Ensure(value == null || value.Id > 0, "master.Id > 0");
                Check.Ensure(value != this, "master != this");

                if (IsSlave) Master.RemoveSlave(this);
                master = value;
                if (IsSlave) Master.AddSlave(this);
            }
        }

        /// <summary>
        /// True only when a master other than this instance is set.
        /// </summary>
        public virtual bool IsSlave { get { return Master != this; } }

        /// <summary>
        /// Returns a snapshot array, so changing slaves during a loop over it does not affect that
        /// loop.
        /// </summary>
        public virtual PosBase[] Slaves { get { return slaves.ToArray(); } }

        /// <summary>
        /// Opening, closing, partial balance and the cash drawer do nothing, and IsDayOpened is
        /// always false, so ApplyCashTransaction returns at once.
        /// </summary>
        private class NullPos : PosBase
        {
            public NullPos() : base(string.Empty, CashControlConfiguration.Null, CardProcessorConfiguration.Null,
                CustomerDisplayConfiguration.Null, AutoCloseSessionConfiguration.Null, ScaleConfiguration.Null) { }

            public override bool IsDayOpened { get { return false; } }

            public override PosType Type { get { return PosType.POS; } }

            public override void OpenCashdrawer(ICashdrawerService cashdrawerService) { }

            public override void CloseDay(CloseDayParams args) { }

            public override void OpenDay(User user, DateTime businessDay, decimal initialAmount) { }

            public override void LastPartialBalanceWasAt(DateTime date) { }

            public override string ToString() { return "NullPos"; }
        }
    }
}
