/*
 * Turns an invoice into parameter objects for the documents that conversion produces: a refund of
 * the original invoice, a new standard invoice, and delivery notes. Save, loyalty,
 * external-service, TicketBAI, Verifactu and cost-price callbacks start as no-ops or Null objects
 * and are replaced through the fluent setters. Each Build method copies the delegates held at the
 * moment it is called, so the setters must run first. Series are fetched from the serie provider
 * on every Build call, based on whether the user is a trainee.
 */
using System;
using CALVILIO.Common;
using CALVILIO.Common.DBC;
using System.Collections.Generic;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Services.Impl;
using System.Linq;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.Common.System;

namespace CALVILIO.POS.Domain.Documents
{
    public class ConvertToStandardParams
    {
        private readonly BuyerCustomer customer;
        private readonly ISerieProvider serieProvider;
        private readonly PosBase originPos;
        private readonly User user;
        private readonly DateTime businessDay;        
        /// <summary>
        /// These delegate fields are the only mutable state and change only through the fluent
        /// setters.
        /// </summary>
        private Action<Invoice> saveInvoice;
        private Action<DeliveryNote> saveDeliveryNote;
        private ICostPriceProvider costPriceProvider;
        private bool requestPrint;
        private Action<Invoice> submitLoyaltyInfo;
        private Action<Invoice> submitToDocumenExternalInfoService;
        private Action<DeliveryNote> submitDeliveryNotesToDocumenExternalInfoService;
        private Func<Invoice, TicketBAIData> createTicketBAIData;
        private Func<Invoice, VerifactuData> createVerifactuData;

        public ConvertToStandardParams(ISerieProvider serieProvider, PosBase originPos, User user, DateTime businessDay, BuyerCustomer customer)
        {
            Check.Require(serieProvider != null, "El proveedor de series no puede ser nulo");
            Check.Require(originPos != null, "El TPV de origen no puede ser nulo");
            Check.Require(user != null, "El usuario no puede ser nulo");
            Check.Require(customer != null, "El cliente no puede ser nulo");

            // The defaults guarantee that the Build methods never pass a null delegate on; each
            // setter also rejects null.
            saveInvoice = x => { };
            saveDeliveryNote = x => { };
            submitLoyaltyInfo = x => { };
            submitToDocumenExternalInfoService = x => { };
            submitDeliveryNotesToDocumenExternalInfoService = x => { };
            createTicketBAIData = x => TicketBAIData.Null;
            createVerifactuData = x => VerifactuData.Null;
            costPriceProvider = CostPriceProvider.Null;

            this.businessDay = businessDay;
            this.serieProvider = serieProvider;
            this.originPos = originPos;
            this.user = user;
            this.businessDay = businessDay;
            this.customer = customer;
            // Printing is requested by default until RequestPrint(false) is called.
            requestPrint = true;
        }

        public ConvertToStandardParams SaveInvoiceUsing(Action<Invoice> saveInvoice)
        {
            Check.Require(saveInvoice != null, "El delegado para guardar la factura no puede ser nulo");
            this.saveInvoice = saveInvoice;
            return this;
        }

        public ConvertToStandardParams SaveDeliveryNoteUsing(Action<DeliveryNote> saveDeliveryNote)
        {
            Check.Require(saveDeliveryNote != null, "El delegado para guardar el albarán no puede ser nulo");
            this.saveDeliveryNote = saveDeliveryNote;
            return this;
        }

        public ConvertToStandardParams SubmitLoyaltyInfoUsing(Action<Invoice> submitLoyaltyInfo)
        {
            Check.Require(submitLoyaltyInfo != null, "El delegado para enviar la información de fidelización no puede ser nulo");

            this.submitLoyaltyInfo = submitLoyaltyInfo;
            return this;
        }

        public ConvertToStandardParams SubmitToDocumentExternalInfoServiceUsing(Action<Invoice> submitToDocumenExternalInfoService)
        {
            Check.Require(submitToDocumenExternalInfoService != null, "El delegado para enviar a servicios externos no puede ser nulo");

            this.submitToDocumenExternalInfoService = submitToDocumenExternalInfoService;
            return this;
        }

        public ConvertToStandardParams SubmitDeliveryNotesToDocumentExternalInfoServiceUsing(Action<DeliveryNote> submitDeliveryNotesToDocumenExternalInfoService)
        {
            Check.Require(submitDeliveryNotesToDocumenExternalInfoService != null, "El delegado para enviar albaranes a servicios externos no puede ser nulo");

            this.submitDeliveryNotesToDocumenExternalInfoService = submitDeliveryNotesToDocumenExternalInfoService;
            return this;
        }

        public ConvertToStandardParams CreateTicketBAIDataUsing(Func<Invoice, TicketBAIData> createTicketBAIData)
        {
            Check.Require(createTicketBAIData != null, "El delegado para crear los datos de TicketBAI no puede ser nulo");

            this.createTicketBAIData = createTicketBAIData;
            return this;
        }

        public ConvertToStandardParams CreateVerifactuDataUsing(Func<Invoice, VerifactuData> createVerifactuData)
        {
            Check.Require(createVerifactuData != null, "El delegado para crear los datos de Verifactu no puede ser nulo");

            this.createVerifactuData = createVerifactuData;
            return this;
        }

        public ConvertToStandardParams RequestPrint(bool requestPrint)
        {
            this.requestPrint = requestPrint;
            return this;
        }

        public ConvertToStandardParams CalculateCostPricesWith(ICostPriceProvider costPriceProvider)
        {
            Check.Require(costPriceProvider != null, "El proveedor de precios de coste no puede ser nulo");
            this.costPriceProvider = costPriceProvider;
            return this;
        }

        public User User
        {
            get { return user; }
        }

        public BuyerCustomer Customer
        {
            get { return customer; }
        }


        /// <summary>
        /// Copies each payment with its original signs and no card transaction, so the collected
        /// amounts mirror the invoice's payments.
        /// </summary>
        private static IEnumerable<CollectAmount> GetOriginalAmounts(IEnumerable<DocumentPayment> documentPayments)
        {
            return documentPayments.Select(x => new CollectAmount(x.Pos, x.Method, x.PaidAmount, x.TipAmount, x.ExtraInformation));
        }

        public CreateRefundParams BuildRefundParams(Invoice invoice)
        {
            // The refund serie is requested with true, while BuildStandardParams requests the
            // invoice serie with false. Both choices depend on user.IsTrainee.
            var refundSerie = serieProvider.GetRefundSerie(true, user.IsTrainee);
            var deliveryNoteSerie = serieProvider.GetDeliveryNoteSerie(user.IsTrainee);

            // Paid and tip are negated, so a payment of 25.00 with a 2.00 tip becomes -25.00 and
            // -2.00. Select is deferred, so invoice.Payments is read only when the sequence is
            // enumerated.
            var collectAmounts = invoice.Payments.Select(x => new CollectAmount(x.Pos, x.Method, -x.PaidAmount, -x.TipAmount, x.ExtraInformation));

            // Payments are not registered again and the cash drawer is not opened. The refund
            // keeps the original invoice's customer, while the standard invoice uses this object's
            // customer. The creation date is taken at each Build call, so refund and invoice can
            // differ by a second or more.
            return new CreateRefundParams(refundSerie.DocumentType, refundSerie.GenerateSerialNumber, originPos, user, businessDay, collectAmounts)
                .RequestRegisterPayments(false)
                .CreateDeliveryNotesWith(deliveryNoteSerie, saveDeliveryNote)
                .SaveUsing(saveInvoice)
                .SubmitLoyaltyInfoUsing(submitLoyaltyInfo)
                .SubmitToDocumenExternalInfoServiceUsing(submitToDocumenExternalInfoService)
                .SubmitDeliveryNotesToDocumentExternalInfoServiceUsing(submitDeliveryNotesToDocumenExternalInfoService)
                .CreateTicketBAIDataUsing(createTicketBAIData)
                .CreateVerifactuDataUsing(createVerifactuData)
                .CalculateCostPricesWith(costPriceProvider)
                .ForceCreationDate(SystemTime.NowTruncToSeconds())
                .RequestPrint(requestPrint)
                .SetRefundSource(Common.Documents.RefundSource.ConvertToStandard)
                .RequestOpenCashDrawer(false)
                .SetBuyerCustomer(invoice.Customer);
        }

        /// <summary>
        /// Reuses the invoice's payments with their signs unchanged and assigns them to the target
        /// customer given to the constructor.
        /// </summary>
        public CreateInvoiceParams BuildStandardParams(Invoice invoice)
        {
            var invoiceSerie = serieProvider.GetInvoiceSerie(false, user.IsTrainee);
            var collectAmounts = GetOriginalAmounts(invoice.Payments);

            return new CreateInvoiceParams(invoiceSerie.DocumentType, invoiceSerie.GenerateSerialNumber, businessDay, originPos, user, collectAmounts)
                .RequestRegisterPayments(false)
                .SaveUsing(saveInvoice)
                .SubmitLoyaltyInfoUsing(submitLoyaltyInfo)
                .SubmitToDocumenExternalInfoServiceUsing(submitToDocumenExternalInfoService)
                .CreateTicketBAIDataUsing(createTicketBAIData)
                .CreateVerifactuDataUsing(createVerifactuData)
                .CalculateCostPricesWith(costPriceProvider)
                .ForceCreationDate(SystemTime.NowTruncToSeconds())
                .RequestPrint(requestPrint)
                .RequestOpenCashDrawer(false)
                .SetBuyerCustomer(customer);
        }

        /// <summary>
        /// Builds delivery-note parameters with no collected amounts. Printing is always off here,
        /// whatever RequestPrint was set to.
        /// </summary>
        public CreateDeliveryNoteParams BuildDeliveryNoteParams(Address deliveryAddress)
        {
            var serie = serieProvider.GetDeliveryNoteSerie(user.IsTrainee);

            return new CreateDeliveryNoteParams(serie.GenerateSerialNumber, originPos, user, businessDay, Enumerable.Empty<CollectAmount>(), 0, deliveryAddress)
                .RequestPrint(false)
                .ForceCreationDate(SystemTime.NowTruncToSeconds())
                .SaveUsing(saveDeliveryNote)
                .CalculateCostPricesWith(costPriceProvider)
                .SubmitToDocumenExternalInfoServiceUsing(submitDeliveryNotesToDocumenExternalInfoService);
        }
    }
}
