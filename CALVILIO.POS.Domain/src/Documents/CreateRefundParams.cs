/*
 * Holds the inputs for a refund and turns them into the parameter objects that actually create
 * documents. BuildCreateInvoiceParams copies the settings into a CreateInvoiceParams for the
 * refund invoice, and BuildCreateDeliveryNoteParams derives a CreateDeliveryNoteParams for a
 * delivery note. The constructor requires a refund document type and a non-null serial delegate,
 * POS, user and payments, then presets defaults. Unlike CreateInvoiceParams, registering payments
 * and opening the cash drawer start enabled here. CreateDeliveryNotesWith must be called before
 * BuildCreateDeliveryNoteParams. Both build methods read the fields when called, so a setter used
 * after a build does not change objects already built.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Services.Impl;
using Action = System.Action;
using CALVILIO.Common.DBC;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Domain.Documents
{
    public class CreateRefundParams
    {
        private readonly DocumentType documentType;
        private readonly Func<SerialNumber> getNextSerialNumber;
        private readonly PosBase originPos;
        private readonly User user;
        private readonly DateTime businessDay;
        private readonly IEnumerable<CollectAmount> payments;
        /// <summary>
        /// Null until CreateDeliveryNotesWith sets it. Its GenerateSerialNumber numbers delivery
        /// notes, separately from getNextSerialNumber, which numbers the refund invoice.
        /// </summary>
        private Serie deliveryNoteSerie;
        /// <summary>
        /// Save callback handed to delivery notes by BuildCreateDeliveryNoteParams. It is replaced
        /// only together with deliveryNoteSerie in CreateDeliveryNotesWith.
        /// </summary>
        private Action<DeliveryNote> saveDeliveyNote;
        private Invoice relatedInvoice;
        private bool printHasBeenRequested;
        private bool registerPaymentsHasBeenRequested;
        private Action<Invoice> saveInvoice;
        private ICostPriceProvider costPriceProvider;
        private bool openCashDrawerRequested;
        private DateTime creationDate;
        private Action<Invoice> submitLoyaltyInfo;
        private Action<Invoice> submitToDocumenExternalInfoService;
        /// <summary>
        /// Kept apart from submitToDocumenExternalInfoService because delivery notes need an
        /// Action&lt;DeliveryNote&gt;, while the invoice callback takes an Invoice.
        /// </summary>
        private Action<DeliveryNote> submitDeliveryNotesToDocumenExternalInfoService;
        private Func<Invoice,TicketBAIData> createTicketBAIData;
        private Func<Invoice,VerifactuData> createVerifactuData;
        /// <summary>
        /// Exposed only through KeepPrepayments. Neither build method copies it, so the code that
        /// consumes these params must read it here directly.
        /// </summary>
        private bool keepPrepayments;
        private RefundSource? refundSource;
        private Maybe<BuyerCustomer> buyerCustomer;

        public CreateRefundParams(
            DocumentType documentType,
            Func<SerialNumber> getNextSerialNumber,
            PosBase originPos,
            User user,
            DateTime businessDay,
            IEnumerable<CollectAmount> payments)
        {
            // The document type must satisfy IsRefund(). It is passed unchanged into
            // CreateInvoiceParams, which is how a refund invoice reuses the ordinary invoice
            // parameters.
            Check.Require(documentType.IsRefund(), "El tipo de documento debe ser de devolución.");
            Check.Require(getNextSerialNumber != null,
                "El delegado para obtener el siguiente número de serie no puede ser nulo");
            Check.Require(originPos != null, "El TPV de origen no puede ser nulo");
            Check.Require(user != null,"El usuario no puede ser nulo");
            Check.Require(payments != null, "La lista de pagos no puede ser nula");
            
            this.documentType = documentType;
            this.getNextSerialNumber = getNextSerialNumber;
            this.originPos = originPos;
            this.user = user;
            this.businessDay = businessDay;
            this.payments = payments;
            this.businessDay = businessDay;
            // Refunds default to opening the cash drawer and registering payments;
            // RequestOpenCashDrawer and RequestRegisterPayments can turn either off.
            openCashDrawerRequested = true;
            registerPaymentsHasBeenRequested = true;
            saveInvoice = (x => { }); 
            saveDeliveyNote = (DeliveryNote x) => { };
            submitLoyaltyInfo = (Invoice x) => { };
            submitToDocumenExternalInfoService = (_ => { });
            submitDeliveryNotesToDocumenExternalInfoService = (_ => { });
            createTicketBAIData = (x) => TicketBAIData.Null;
            costPriceProvider = CostPriceProvider.Null;
            // Construction time truncated to seconds. Both build methods force this same value
            // onto the invoice and delivery-note params, so both documents share one creation
            // date.
            creationDate = SystemTime.NowTruncToSeconds(); 
            keepPrepayments = false;
            refundSource = null;
            buyerCustomer = Maybe<BuyerCustomer>.Empty;
            createVerifactuData = (x) => VerifactuData.Null;
        }

        public PosBase OriginPos => originPos;

        public User User => user;

        public bool KeepPrepayments => keepPrepayments;

        public IEnumerable<CollectAmount> Payments => payments;

        public Invoice RelatedInvoice => relatedInvoice;

        public CreateRefundParams SaveUsing(Action<Invoice> saveInvoice)
        {
            Check.Require(saveInvoice!=null, "El delegado para guardar la factura no puede ser nulo");
            this.saveInvoice = saveInvoice;
            return this;
        }

        public CreateRefundParams SubmitLoyaltyInfoUsing(Action<Invoice> submitLoyaltyInfo)
        {
            Check.Require(submitLoyaltyInfo != null, "El delegado para enviar la información de fidelización no puede ser nulo");
            this.submitLoyaltyInfo = submitLoyaltyInfo;
            return this;
        }

        public CreateRefundParams SubmitToDocumenExternalInfoServiceUsing(Action<Invoice> submitToDocumenExternalInfoService)
        {
            Check.Require(submitToDocumenExternalInfoService is not null, "El delegado para enviar a servicios externos no puede ser nulo");
            this.submitToDocumenExternalInfoService = submitToDocumenExternalInfoService;
            return this;
        }
        
        public CreateRefundParams SubmitDeliveryNotesToDocumentExternalInfoServiceUsing(Action<DeliveryNote> submitDeliveryNotesToDocumenExternalInfoService)
        {
            Check.Require(submitDeliveryNotesToDocumenExternalInfoService is not null, "El delegado para enviar albaranes a servicios externos no puede ser nulo");
            this.submitDeliveryNotesToDocumenExternalInfoService = submitDeliveryNotesToDocumenExternalInfoService;
            return this;
        }

        public CreateRefundParams CreateTicketBAIDataUsing(Func<Invoice, TicketBAIData> createTicketBAIData)
        {
            Check.Require(createTicketBAIData != null, "El delegado para crear los datos de TicketBAI no puede ser nulo");
            this.createTicketBAIData = createTicketBAIData;
            return this;
        }

        public CreateRefundParams CreateVerifactuDataUsing(Func<Invoice, VerifactuData> createVerifactuData)
        {
            Check.Require(createVerifactuData != null, "El delegado para crear los datos de Verifactu no puede ser nulo");
            this.createVerifactuData = createVerifactuData;
            return this;
        }

        public CreateRefundParams CalculateCostPricesWith(ICostPriceProvider costPriceProvider)
        {
            Check.Require(costPriceProvider != null, "El proveedor de precios de coste no puede ser nulo");
            this.costPriceProvider = costPriceProvider;
            return this;
        }

        public CreateRefundParams SetKeepPrepayments(bool keepPrepayments)
        {
            // Defaults to false. Only this setter changes it, and the value is read through
            // KeepPrepayments.
            this.keepPrepayments = keepPrepayments;
            return this;
        }
        
        public CreateRefundParams ForceCreationDate(DateTime creationDate)
        {
            this.creationDate = creationDate;
            return this;
        }

        public CreateRefundParams RelatesTo(Invoice other)
        {
            // Stored without a check and passed on to the invoice params by
            // BuildCreateInvoiceParams; null leaves the refund without a related invoice.
            relatedInvoice = other;
            return this;
        }

        public CreateRefundParams RequestPrint(bool printRequested)
        {
            printHasBeenRequested = printRequested;
            return this;
        }

        public CreateRefundParams RequestRegisterPayments(bool registerPayments)
        {
            registerPaymentsHasBeenRequested = registerPayments;
            return this;
        }

        public CreateRefundParams RequestOpenCashDrawer(bool cashDrawerRequested)
        {
            openCashDrawerRequested = cashDrawerRequested;
            return this;    
        }

        public CreateRefundParams SetRefundSource(RefundSource? refundSource)
        {
            this.refundSource = refundSource;
            return this;
        }

        public CreateRefundParams SetBuyerCustomer(Maybe<BuyerCustomer> buyerCustomer)
        {
            this.buyerCustomer = buyerCustomer;
            return this;
        }

        public CreateRefundParams CreateDeliveryNotesWith(Serie deliveryNoteSerie, 
            Action<DeliveryNote> save)
        {
            // The serie must be non-null and of DocumentType.DeliveryNote. A second call replaces
            // both the serie and the save callback.
            Check.Require(deliveryNoteSerie is not null,"La serie del albarán no puede ser nula");
            Check.Require(save is not null, "El delegado para guardar no puede ser nulo");
            Check.Require(deliveryNoteSerie.DocumentType == DocumentType.DeliveryNote, "La serie del albarán debe ser de tipo Albarán");
            this.deliveryNoteSerie = deliveryNoteSerie;
            this.saveDeliveyNote = save;
            return this;
        }

        /// <summary>
        /// Fails its precondition unless CreateDeliveryNotesWith ran first. The delivery note gets
        /// no collected amounts and a zero prepayment, while the payments stay with the invoice
        /// params. It shares POS, user, business day, cost-price provider and creation date with
        /// the refund, and is flagged not to print. A new object is built on every call.
        /// </summary>
        public CreateDeliveryNoteParams BuildCreateDeliveryNoteParams(Address deliveryAddress)
        {
            Check.Require(deliveryNoteSerie is not null,"Para crear un albarán, se necesita previamente la serie a utilizar");
            return new CreateDeliveryNoteParams(
                    deliveryNoteSerie.GenerateSerialNumber,
                    originPos,
                    user, 
                    businessDay, 
                    Enumerable.Empty<CollectAmount>(), 
                    decimal.Zero,
                    deliveryAddress)
                .SaveUsing(saveDeliveyNote)
                .CalculateCostPricesWith(costPriceProvider)
                .ForceCreationDate(creationDate)
                .SubmitToDocumenExternalInfoServiceUsing(submitDeliveryNotesToDocumenExternalInfoService)
                .RequestPrint(false);
        }

        /// <summary>
        /// Builds a new CreateInvoiceParams on each call. It carries the refund document type,
        /// serial delegate, payments, flags, callbacks, related invoice, refund source and buyer
        /// customer. Notes, gift print and original invoice keep the invoice-side defaults: empty,
        /// false and null.
        /// </summary>
        public CreateInvoiceParams BuildCreateInvoiceParams() =>
            new CreateInvoiceParams(documentType, getNextSerialNumber, businessDay, originPos, user, payments)
                .RequestPrint(printHasBeenRequested)
                .RequestRegisterPayments(registerPaymentsHasBeenRequested)
                .RequestOpenCashDrawer(openCashDrawerRequested)
                .RelatesTo(relatedInvoice)
                .CalculateCostPricesWith(costPriceProvider)
                .ForceCreationDate(creationDate)
                .SaveUsing(saveInvoice)
                .SubmitLoyaltyInfoUsing(submitLoyaltyInfo)
                .SubmitToDocumenExternalInfoServiceUsing(submitToDocumenExternalInfoService)
                .SetRefundSource(refundSource)
                .CreateTicketBAIDataUsing(createTicketBAIData)
                .CreateVerifactuDataUsing(createVerifactuData)
                .SetBuyerCustomer(buyerCustomer);
    }
}
