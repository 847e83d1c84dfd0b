/*
 * Builds the printable view of an invoice. The constructor first checks that an RDL template can
 * show the Verifactu and TicketBAI QR codes. It then stores its inputs and builds the lines,
 * delivery-note summaries and payments once. Most overridden properties read directly from the
 * invoice or from the template parameters. Whether the invoice holds a single ticket or delivery
 * notes decides the line layout, location, serial format and tip data. Two small data holders used
 * elsewhere in printing follow.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.DBC;
using CALVILIO.POS.Common;
using static CALVILIO.POS.Common.BarcodeEncoder;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Restaurant;

using Localize = CALVILIO.POS.Common.Localization.Localize;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class InvoicePrintData : DocumentPrintData
    {
        private readonly Invoice invoice;
        private readonly MajorGroupInTicketPrintData[] majorGroups;
        private readonly DocumentLinePrintData[] lines;
        private readonly PaymentPrintData[] payments;
        private readonly bool isPaymentChanged;
        private readonly string cardTransactionData;

        private readonly TicketBAIPrintData ticketBAIData;
        private readonly VerifactuPrintData verifactuPrintData;
        private readonly DeliveryNoteSummaryLinePrintData[] deliveryNotes;
        private readonly Maybe<SalesOrder> salesOrder;
        private readonly QRPrintData createInvoicePrintData;

        public InvoicePrintData(Invoice invoice, PrintTemplate printTemplate, bool isForTraining,
            MajorGroupInTicketPrintData[] majorGroups, bool isPaymentChanged, Func<TicketLine, int> getLineOrder,
            Func<BuyerCustomer, string> getCustomerPhone, string cardTransactionData, TicketBAIPrintData ticketBAIData,
            IEnumerable<SaleFormatPrintDetail> printDetails,  Maybe<SalesOrder> salesOrder, QRPrintData createInvoicePrintData,
            VerifactuPrintData verifactuPrintData, QRPrintData documentGlobalIdData, bool isForSample = false) :
            base(printTemplate, isForTraining, getLineOrder, getCustomerPhone, printDetails, documentGlobalIdData)
        {
            // Skipped for sample prints, non-RDL templates and when Verifactu data is the Null
            // instance; otherwise the QrVerifactu placeholder must appear in either the header or
            // the footer.
            if (printTemplate.Type == CALVILIO.POS.Common.Printing.PrintTemplateType.Rdl && !VerifactuPrintData.Null.Equals(verifactuPrintData) && !isForSample)
            {
                if (!printTemplate.As<RdlTemplate>().Header.Content.Contains("QrVerifactu") &&
                    !printTemplate.As<RdlTemplate>().Footer.Content.Contains("QrVerifactu"))
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_MUST_CONFIG_VERIFACTU_PRINT_TEMPLATE, printTemplate.Name));
                }
            }
            if (printTemplate.Type == CALVILIO.POS.Common.Printing.PrintTemplateType.Rdl && !TicketBAIPrintData.Null.Equals(ticketBAIData) && !isForSample)
            {
                // Because && binds tighter than ||, this needs both QrTicketBAI and IdTicketBAI in
                // the header, or both in the footer; one in each section fails.
                if (!(printTemplate.As<RdlTemplate>().Header.Content.Contains("QrTicketBAI") &&
                    printTemplate.As<RdlTemplate>().Header.Content.Contains("IdTicketBAI") ||
                    printTemplate.As<RdlTemplate>().Footer.Content.Contains("QrTicketBAI") &&
                    printTemplate.As<RdlTemplate>().Footer.Content.Contains("IdTicketBAI")))
                {
                    throw new DomainException(Localize.Text(Res.Msg.MSG_MUST_CONFIG_TICKETBAI_PRINT_TEMPLATE, printTemplate.Name));
                }
            }

            // Fields must be assigned before the Build/Create calls below, since those read
            // invoice, salesOrder and the template through the instance.
            this.invoice = invoice;
            this.majorGroups = majorGroups;
            this.isPaymentChanged = isPaymentChanged;
            this.cardTransactionData = cardTransactionData;
            this.ticketBAIData = ticketBAIData;
            this.salesOrder = salesOrder;
            this.createInvoicePrintData = createInvoicePrintData;
            this.verifactuPrintData = verifactuPrintData;

            this.lines = BuildLines();
            this.deliveryNotes = BuildDeliveryNoteLines();
            this.payments = CreatePayments();
        }

        /// <summary>
        /// With ShowAllPrepayments every payment is listed individually and no previous-payment
        /// lines are added. Otherwise only closing payments are listed, followed by their tips,
        /// then one summary line per prepayment date in ascending order.
        /// </summary>
        protected PaymentPrintData[] CreatePayments()
        {
            var payments = new List<PaymentPrintData>();

            var paymentsToPrint = printTemplate.Parameters.ShowAllPrepayments ? invoice.Payments : invoice.ClosingPayments;
            var paymentsToPrintAsPaymentPrintData = paymentsToPrint.Select(PaymentPrintData.From).ToArray();
            payments.AddRange(paymentsToPrintAsPaymentPrintData);
            payments.AddRange(GetTips(paymentsToPrintAsPaymentPrintData));

            var previousPayments = printTemplate.Parameters.ShowAllPrepayments ? Array.Empty<DocumentPayment>() : invoice.Prepayments.ToArray();
            foreach (var documentPayment in previousPayments.GroupBy(x => x.Date).OrderBy(x => x.Key))
            {
                var date = documentPayment.Key;
                // Net of change, so on one date prepayments of 20 (change 5) and 10 (change 0)
                // give a single line of 25.
                var amount = documentPayment.Sum(x => x.PaidAmount - x.ChangeAmount);
                payments.Add(new PaymentPrintData(Localize.Text(Res.Msg.MSG_PREVIOUS_PAYMENT, date), amount));
            }

            return payments.ToArray();
        }

        /// <summary>
        /// Order is: sales order header lines, then either the ticket's lines or an empty separator
        /// followed by each delivery note's lines, then an optional reference to the related
        /// invoice.
        /// </summary>
        private DocumentLinePrintData[] BuildLines()
        {
            var lines = new List<DocumentLinePrintData>();

            lines.AddRange(CreateSalesOrderHeaderLine(salesOrder));

            if (SingleTicket is not null)
                lines.AddRange(CreateTicketLines(SingleTicket, true).ToList());
            else
            {
                // Cast throws InvalidCastException if any item is not a DeliveryNote, so a
                // non-ticket invoice must contain only delivery notes.
                lines.AddRange(CreateEmptyLine().AsList().Concat(invoice.Items.Cast<DeliveryNote>().SelectMany(note => CreateDeliveryNoteLines(note, true))));
            }

            if (invoice.RelatedInvoice is not null)
            {
                lines.Add(CreateEmptyLine());
                lines.AddRange(CreateReferencedDocument(invoice.RelatedInvoice.SerialNumber, invoice.RelatedInvoice.BusinessDay, invoice.RelatedInvoice.CreationDate));
            }

            return lines.ToArray();
        }

        /// <summary>
        /// Empty for single-ticket invoices; otherwise one summary row per delivery note, plus the
        /// related-invoice reference rendered as comment rows.
        /// </summary>
        private DeliveryNoteSummaryLinePrintData[] BuildDeliveryNoteLines()
        {
            var lines = new List<DeliveryNoteSummaryLinePrintData>();

            if (SingleTicket is not null)
                return lines.ToArray();

            lines.AddRange(invoice.Items.Cast<DeliveryNote>().Select(CreateDeliveryNoteSummaryLine).ToArray());

            if (invoice.RelatedInvoice is not null)
            {
                lines.Add(CreateDeliveryNoteSummaryCommentLine(CreateEmptyLine()));
                lines.AddRange(CreateReferencedDocument(invoice.RelatedInvoice.SerialNumber, invoice.RelatedInvoice.BusinessDay, invoice.RelatedInvoice.CreationDate).Select(CreateDeliveryNoteSummaryCommentLine));
            }

            return lines.ToArray();
        }

        /// <summary>
        /// Carries only the comment text; dates are set to DateTime.MinValue and the amount to
        /// zero.
        /// </summary>
        private DeliveryNoteSummaryLinePrintData CreateDeliveryNoteSummaryCommentLine(CommentLinePrintData ducumentLine)
        {
            return new DeliveryNoteSummaryLinePrintData(DateTime.MinValue.Date, ducumentLine.ProductDescription, DateTime.MinValue, decimal.Zero, true);
        }

        /// <summary>
        /// Null when the first item is not a Ticket; First() throws if the invoice has no items.
        /// </summary>
        private Ticket? SingleTicket => invoice.Items.First() as Ticket;

        public override TicketBAIPrintData TicketBAIData => ticketBAIData;

        public override VerifactuPrintData VerifactuData => verifactuPrintData;
        public override int Id => invoice.Id;

        public override string DocumentType
        {
            get
            {
                // Any document type other than these four throws ArgumentOutOfRangeException.
                switch (invoice.Type)
                {
                    case CALVILIO.POS.Common.Documents.DocumentType.BasicInvoice:
                        return Localize.Text(LanguageCode, Res.Msg.MSG_BASIC_INVOICE_PRINT_DESCRIPTION);
                    case CALVILIO.POS.Common.Documents.DocumentType.StandardInvoice:
                        return Localize.Text(LanguageCode, Res.Msg.MSG_STANDARD_INVOICE_PRINT_DESCRIPTION);
                    case CALVILIO.POS.Common.Documents.DocumentType.BasicRefund:
                        return Localize.Text(LanguageCode, Res.Msg.MSG_BASIC_REFUND_PRINT_DESCRIPTION);
                    case CALVILIO.POS.Common.Documents.DocumentType.StandardRefund:
                        return Localize.Text(LanguageCode, Res.Msg.MSG_STANDARD_REFUND_PRINT_DESCRIPTION);
                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }
        }

        public override EntityType BarcodeIdType => EntityType.Invoice;

        public override bool ShowPreparationOrderId => SingleTicket is not null && Parameters.ShowPreparationOrderId;
        public override bool ShowFreeLines => this.Parameters.ShowFreeLines;
        public override string ShowFreeLinesText => this.Parameters.ShowFreeLinesText;
        public override bool ShowMajorGroups => this.Parameters.ShowMajorGroups;

        public override decimal TotalPrePaidAmount => decimal.Zero;

        public override bool ShowPendingAmount => false;

        public override DateTime? DeliveryDate => null;

        public override string CardTransactionData => cardTransactionData;
        public override QRPrintData CreateInvoiceData => createInvoicePrintData;
        /// <summary>
        /// Uses the loyalty text of the first item that has loyalty info.
        /// </summary>
        public override string LoyaltyInfoData => invoice.HasLoyaltyInfo ? invoice.Items.First(x => x.HasLoyaltyInfo).LoyaltyInfoPrinterText : string.Empty;
        public override DocumentExternalInfo DocumentExternalInfo => invoice.ExternalInfo;
        public override bool ShowTableCompanions => this.Parameters.ShowTableCompanions;
        public override bool ShowTicketId => this.Parameters.ShowTicketId;
        public override bool ShowDocumentLocation => this.Parameters.ShowDocumentLocation;

        public override bool ShowTicketLineNotes => this.Parameters.ShowTicketLineNotes;

        public override bool ShowTicketNotPaid => this.Parameters.ShowTicketNotPaid;

        /// <summary>
        /// Sales order notes come first, separated by a space; Trim drops the spare space when
        /// either part is empty, e.g. order notes "Fragile" and empty invoice notes give "Fragile".
        /// </summary>
        public override string Notes => string.Format("{0} {1}", salesOrder.Convert(x => x.Notes).GetValueOr(string.Empty), invoice.Notes).Trim();

        public override bool ShowMenuLines => this.Parameters.ShowMenuLines;

        public override bool ShowPriceInformation => true;

        public override decimal PendingAmount => decimal.Zero;

        public override DeliveryNoteSummaryLinePrintData[] DeliveryNotes => deliveryNotes;

        public override bool ShowSuggestedTip => false;
        /// <summary>
        /// Only single-ticket invoices with fixed tip mode and visible prices show a fixed tip;
        /// suggested tips are never shown here.
        /// </summary>
        public override bool ShowFixedTip => this.Parameters.ShowSuggestedTip && invoice.ContentType == InvoiceContentType.SingleTicket && !Parameters.HidePrices && invoice.Pos.Workplace.TipSettingsMode == CALVILIO.POS.Common.Restaurant.TipSettingsMode.Fixed;

        public override FixedTipPrintData? FixedTip => invoice.ContentType == InvoiceContentType.SingleTicket && invoice.Pos.Workplace.TipSettingsMode == CALVILIO.POS.Common.Restaurant.TipSettingsMode.Fixed
            ? FixedTipPrintData.Registered(invoice, SingleTicket.TipSettings)
            : null;
        public override SuggestedTipPrintData[] SuggestedTips => Array.Empty<SuggestedTipPrintData>();

        public override string PreparationNumber => SingleTicket is not null ? FormatPreparationNumber(SingleTicket) : string.Empty;

        protected override string GetUserName()
        {
            return invoice.User.Name;
        }

        public override SerialNumber SerialNumber => invoice.SerialNumber;

        public override string PosName => invoice.Pos.Name;

        public override BuyerCustomer? Customer => invoice.Customer;

        public override bool HasBeenPaid => true;

        protected override DocumentLinePrintData[] GetLines()
        {
            return lines;
        }

        public override AmountPrintData Amount => new(invoice.Amount, Parameters.ShowVatCode);

        public override PaymentPrintData[] Payments => payments;

        public override int? TableCompanions => SingleTicket?.TableCompanions;

        /// <summary>
        /// Feeds PaidAmount and ChangeAmount so both totals come from the same payment set as the
        /// template setting chooses.
        /// </summary>
        private IEnumerable<DocumentPayment> GetPaymentsToCalculatePaidAndChangeAmount()
        {
            return printTemplate.Parameters.ShowAllPrepayments
                ? GetLastPayments(invoice.Payments, DateTime.MinValue, printTemplate.Parameters.ShowAllPrepayments)
                : invoice.ClosingPayments;
        }

        public override decimal PaidAmount => GetPaymentsToCalculatePaidAndChangeAmount().Sum(x => x.PaidAmount);
        public override DateTime BusinessDay => invoice.BusinessDay;
        public override bool ApplySurcharge => invoice.ApplySurcharge;

        public override MajorGroupInTicketPrintData[] MajorGroups => majorGroups;

        public override bool ShowPriceList => SingleTicket is not null && SingleTicket.UsePriceList != CALVILIO.POS.Common.Ordering.UsePriceList.FromSaleCenter;
        public override PriceList? PriceList => SingleTicket?.PriceList;
        /// <summary>
        /// With ShowTicketId and a single ticket, ticket 57 in series A number 12 prints as
        /// "57/A-12"; otherwise "A-12".
        /// </summary>
        public override string FullSerialNumber
        {
            get
            {
                if (!Parameters.ShowTicketId || SingleTicket is null)
                    return $"{invoice.SerialNumber.SerieName}-{invoice.SerialNumber.Number}";

                return $"{SingleTicket.Id}/{invoice.SerialNumber.SerieName}-{invoice.SerialNumber.Number}";
            }
        }

        public override string LocationDescription
        {
            get
            {
                // Empty when location display is off; a ticket gives "sale center/sale location",
                // and a delivery-note invoice falls back to the POS name.
                if (!ShowDocumentLocation)
                    return "";

                if (SingleTicket is not null)
                    return $"{SingleTicket.Location.SaleCenterName}/{SingleTicket.Location.SaleLocationName}";

                return invoice.Pos.Name;
            }
        }

        public override decimal ChangeAmount => GetPaymentsToCalculatePaidAndChangeAmount().Sum(x => x.ChangeAmount);
        /// <summary>
        /// Basic invoices and refunds show creation date and time; other types show the business
        /// day in the current culture's short date pattern.
        /// </summary>
        public override string Date => invoice.Type.IsBasic() ? FormatDateTime(invoice.CreationDate) : invoice.BusinessDay.ToString("d");
        /// <summary>
        /// Standard invoices always show VAT detail regardless of the template setting.
        /// </summary>
        public override bool ShowVatDetail => Parameters.ShowVatDetail || invoice.Type == CALVILIO.POS.Common.Documents.DocumentType.StandardInvoice;

        public override void Printed()
        {
            invoice.Printed();
        }

        protected override bool IsCopy()
        {
            // Any earlier print marks this output as a copy.
            return invoice.PrintCount > 0;
        }

        protected override string GetExtraInformation()
        {
            if (isPaymentChanged)
            {
                // The notice resource differs between ESC/POS and RDL templates.
                var resource = (PrintTemplateType == CALVILIO.POS.Common.Printing.PrintTemplateType.EscPos)
                    ? Res.Doc.ESCPOS_TEMPLATE_TICKET_PAYMENT_CHANGED_R29
                    : Res.Doc.TICKET_RDL_TEMPLATE_TICKET_PAYMENT_CHANGED;
                return Localize.Text(LanguageCode, resource);
            }

            return base.GetExtraInformation();
        }
    }

    /// <summary>
    /// Summarises one major group's product count, quantity and total amount; the int product count
    /// is stored as decimal.
    /// </summary>
    public class MajorGroupInTicketPrintData
    {
        public MajorGroupInTicketPrintData(string name, int products, decimal quantity, decimal totalAmount)
        {
            Name = name;
            this.Products = products;
            Quantity = quantity;
            TotalAmount = totalAmount;
        }

        public string Name { get; private set; }
        public decimal Products { get; private set; }
        public decimal Quantity { get; private set; }
        public decimal TotalAmount { get; private set; }
    }

    public class NamedDiscountAutorizationData
    {
        public int OperationNumber { get; }
        public string AuthorizationCode { get; }
        public string UserName { get; }
        public string AuthorizerUser { get; }
        public string DiscountType { get; }
        public decimal CashDiscount { get; }
        public string Description { get; }
        public string Location { get; }
        public DateTime Date { get; }

        public NamedDiscountAutorizationData(int operationNumber, string userName, string authorizationCode, string authorizerUser, string discountType, decimal cashDiscount, string location, string description)
        {
            OperationNumber = operationNumber;
            UserName = userName;
            AuthorizationCode = authorizationCode;
            AuthorizerUser = authorizerUser;
            DiscountType = discountType;
            CashDiscount = cashDiscount;
            Description = description;
            Location = location;
            // Stamped with the time of construction, truncated to whole seconds, not the time of
            // the discount.
            Date = CALVILIO.Common.System.SystemTime.NowTruncToSeconds();
        }
    }
}
