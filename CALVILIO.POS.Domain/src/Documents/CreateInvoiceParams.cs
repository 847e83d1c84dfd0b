/*
 * Gathers the inputs for creating an invoice, including refund invoices that
 * CreateRefundParams.BuildCreateInvoiceParams builds with a refund document type. The constructor
 * stores the six required values as given and presets the optional ones. Chained setters, each
 * returning the same instance, then supply callbacks: saving, loyalty submission, external
 * submission, and TicketBAI and Verifactu data factories. They also set four request flags, links
 * to a related or original invoice, a refund source and a buyer customer. The class only stores
 * these values; consumers read them through properties and invoke the delegates themselves.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Services.Impl;
using Action = System.Action;
using CALVILIO.Common.System;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Domain.Documents
{
    public class CreateInvoiceParams
    {
        private readonly PosBase originPos;
        private readonly User user;
        private readonly IEnumerable<CollectAmount> payments;
        private Action<Invoice> saveInvoice;
        private string notes;
        private bool printHasBeenRequested;
        /// <summary>
        /// The print, gift-print, register-payments and open-cash-drawer flags are never set in the
        /// constructor, so they start false by C# default until their Request methods run.
        /// CreateRefundParams overrides them with its own values, where register payments and open
        /// cash drawer start true.
        /// </summary>
        private bool giftHasBeenRequested;
        private bool registerPaymentsRequested;
        private bool openCashDrawerRequested;
        /// <summary>
        /// Set only by RelatesTo and null until then. It is independent of originalInvoice, so
        /// either link, both or neither may be present.
        /// </summary>
        private Invoice relatedInvoice;
        /// <summary>
        /// Set only by FromBasicInvoice and exposed as OriginalInvoice. CreateRefundParams never
        /// sets it, so refund invoices built there leave it null.
        /// </summary>
        private Invoice originalInvoice;
        private DateTime creationDate;
        private readonly Func<SerialNumber> getNextSerialNumber;
        private ICostPriceProvider costPriceProvider;
        private readonly DocumentType documentType;
        private readonly DateTime businessDay;
        private Action<Invoice> submitLoyaltyInfo;
        private Action<Invoice> submitToDocumenExternalInfoService;
        private Func<Invoice,TicketBAIData> createTicketBAIData;
        /// <summary>
        /// Nullable: null means no refund source has been supplied. SetRefundSource accepts null,
        /// so it can also clear a value set earlier.
        /// </summary>
        private RefundSource? refundSource;
        /// <summary>
        /// A Maybe instead of a nullable reference: Empty until SetBuyerCustomer supplies a
        /// customer.
        /// </summary>
        private Maybe<BuyerCustomer> customer;
        private Func<Invoice, VerifactuData> createVerifactuData;

        /// <summary>
        /// The document type may be a refund type (see CreateRefundParams.BuildCreateInvoiceParams).
        /// </summary>
        public CreateInvoiceParams(
            DocumentType documentType,
            Func<SerialNumber> getNextSerialNumber,
            DateTime businessDay,
            PosBase originPos,
            User user,
            IEnumerable<CollectAmount> payments)
        {
            this.documentType = documentType;
            this.getNextSerialNumber = getNextSerialNumber;
            this.businessDay = businessDay;
            this.originPos = originPos;
            this.user = user;
            this.payments = payments;
            // As in CreateRefundParams: no-op callbacks and Null data, never a null delegate.
            notes = string.Empty;
            saveInvoice = (x => { });
            submitLoyaltyInfo = (x => { });
            submitToDocumenExternalInfoService = (x => { });
            // With no override, each factory returns the shared Null instance for any invoice
            // passed in.
            createTicketBAIData = (x) => TicketBAIData.Null;
            createVerifactuData = (x) => VerifactuData.Null;
            costPriceProvider = Services.Impl.CostPriceProvider.Null;
            // Construction time truncated to seconds. CreateRefundParams always overwrites it
            // through ForceCreationDate with its own creation date.
            creationDate = SystemTime.NowTruncToSeconds();
            customer = Maybe<BuyerCustomer>.Empty;
        }

        public IEnumerable<CollectAmount> Payments => payments;

        public CreateInvoiceParams SetNotes(string notes)
        {
            // Null is rejected, so Notes is either the empty-string default or a caller's string.
            Check.Require(notes is not null, "Las notas no pueden ser nulas");
            this.notes = notes;
            return this;
        }

        public CreateInvoiceParams SetRefundSource(RefundSource? refundSource)
        {
            // Stored as given; a null argument resets the property to "no refund source".
            this.refundSource = refundSource;
            return this;
        }

        public CreateInvoiceParams ForceCreationDate(DateTime creationDate)
        {
            this.creationDate = creationDate;
            return this;
        }

        public CreateInvoiceParams SetBuyerCustomer(Maybe<BuyerCustomer> customer)
        {
            // Stored without a check; passing Maybe<BuyerCustomer>.Empty clears a customer set
            // earlier.
            this.customer = customer;
            return this;
        }

        public CreateInvoiceParams SaveUsing(Action<Invoice> saveInvoice)
        {
            Check.Require(saveInvoice != null, "El delegado para guardar la factura no puede ser nulo");
            this.saveInvoice = saveInvoice;
            return this;
        }
        
        public CreateInvoiceParams SubmitLoyaltyInfoUsing(Action<Invoice> submitLoyaltyInfo)
        {
            Check.Require(submitLoyaltyInfo != null, "El delegado para enviar la información de fidelización no puede ser nulo");
            this.submitLoyaltyInfo = submitLoyaltyInfo;
            return this;
        }

        public CreateInvoiceParams SubmitToDocumenExternalInfoServiceUsing(Action<Invoice> submitToDocumenExternalInfoService)
        {
            Check.Require(submitToDocumenExternalInfoService != null, "El delegado para enviar a servicios externos no puede ser nulo");
            this.submitToDocumenExternalInfoService = submitToDocumenExternalInfoService;
            return this;
        }
        
        public CreateInvoiceParams CreateTicketBAIDataUsing(Func<Invoice, TicketBAIData> createTicketBAIData)
        {
            // Replacing the factory is the only way to get data other than TicketBAIData.Null; a
            // null delegate is rejected, so the property never returns null.
            Check.Require(createTicketBAIData != null, "El delegado para crear los datos de TicketBAI no puede ser nulo");
            this.createTicketBAIData = createTicketBAIData;
            return this;
        }

        public CreateInvoiceParams CreateVerifactuDataUsing(Func<Invoice, VerifactuData> createVerifactuData)
        {
            Check.Require(createVerifactuData != null, "El delegado para crear los datos de Verifactu no puede ser nulo");
            this.createVerifactuData = createVerifactuData;
            return this;
        }

        public CreateInvoiceParams CalculateCostPricesWith(ICostPriceProvider costPriceProvider)
        {
            Check.Require(costPriceProvider != null, "El proveedor de precios de coste no puede ser nulo");
            this.costPriceProvider = costPriceProvider;
            return this;
        }

        public CreateInvoiceParams RequestPrint(bool requestPrint)
        {
            printHasBeenRequested = requestPrint;
            return this;
        }
        public CreateInvoiceParams RequestPrintGift(bool printGiftTicket)
        {
            giftHasBeenRequested = printGiftTicket;
            return this;
        }
        public CreateInvoiceParams RequestRegisterPayments(bool registerPayments)
        {
            registerPaymentsRequested = registerPayments;
            return this;
        }

        public CreateInvoiceParams RequestOpenCashDrawer(bool requestOpenCashDrawer)
        {
            openCashDrawerRequested = requestOpenCashDrawer;
            return this;
        }

        /// <summary>
        /// Invokes the delegate on each call instead of caching a value. For refund invoices this
        /// is the delegate handed to CreateRefundParams.
        /// </summary>
        public SerialNumber GetNextSerialNumber() =>
            getNextSerialNumber();

        public PosBase OriginPos => originPos;

        public User User => user;

        public DateTime CreationDate => creationDate;

        /// <summary>
        /// The read-side names (ShouldBePrinted, ShouldGiftBePrinted, ShouldRegisterPayments,
        /// ShouldOpenCashDrawer) each return the flag set by the matching Request method.
        /// </summary>
        public bool ShouldBePrinted => printHasBeenRequested;

        public bool ShouldGiftBePrinted => giftHasBeenRequested;

        public bool ShouldRegisterPayments => registerPaymentsRequested;

        public string Notes => notes;

        public ICostPriceProvider CostPriceProvider => costPriceProvider;

        public DocumentType DocumentType => documentType;

        public Action<Invoice> SaveInvoice => saveInvoice;

        public CreateInvoiceParams RelatesTo(Invoice other)
        {
            // Stored without a check, so null clears the link. CreateRefundParams passes its own
            // relatedInvoice here, which is null when RelatesTo was never called on it.
            relatedInvoice = other;
            return this;
        }
        
        public CreateInvoiceParams FromBasicInvoice(Invoice basicInvoice)
        {
            // Stored without a check. It sets OriginalInvoice only and leaves RelatedInvoice
            // untouched.
            originalInvoice = basicInvoice;
            return this;
        }

        public Invoice RelatedInvoice => relatedInvoice;

        public bool ShouldOpenCashDrawer => openCashDrawerRequested;

        public DateTime BusinessDay => businessDay;

        public Invoice OriginalInvoice => originalInvoice;

        public Action<Invoice> SubmitLoyaltyInfo => submitLoyaltyInfo;

        public Action<Invoice> SubmitToDocumenExternalInfoService => submitToDocumenExternalInfoService;
        
        public Func<Invoice,TicketBAIData> CreateTicketBAIData => createTicketBAIData;

        public RefundSource? RefundSource => refundSource;

        public Maybe<BuyerCustomer> Customer => customer;

        public Func<Invoice, VerifactuData> CreateVerifactuData => createVerifactuData;
    }
}
