/*
 * Adapts an open restaurant ticket to the document printing model by overriding the
 * DocumentPrintData members that print templates read. Lines and payments are built once in the
 * constructor from the ticket and the template parameters. Most other members read the ticket or
 * Parameters each time they are accessed. Several display flags combine a template switch with
 * HidePrices, so hiding prices also hides companions, tips and VAT detail. Members with no ticket
 * counterpart, such as serial number, POS name, notes, delivery date and delivery notes, return
 * null or empty values.
 */
namespace CALVILIO.POS.Domain.Printing.Data
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CALVILIO.Common.System;
    using CALVILIO.POS.Common;
    using static CALVILIO.POS.Common.BarcodeEncoder;
    using CALVILIO.POS.Common.Restaurant;
    using Common.Localization;
    using Catalogue;
    using Domain;
    using Restaurant;
    using Ordering;

    public class TicketPrintData : DocumentPrintData
    {
        private readonly Ticket ticket;
        private readonly MajorGroupInTicketPrintData[] majorGroups;
        private readonly DocumentLinePrintData[] lines;
        private readonly PaymentPrintData[] payments;
        private readonly string cardTransactionData;
        private readonly bool showTablePaymentReference;
        private readonly QRPrintData scanAndPayPrintData;
        private readonly QRPrintData createInvoicePrintData;
        public TicketPrintData(
            Ticket ticket,
            PrintTemplate printTemplate,
            bool isForTraining,
            MajorGroupInTicketPrintData[] majorGroups,
            Func<TicketLine, int> getLineOrder,
            Func<BuyerCustomer, string> getCustomerPhone,
            IEnumerable<SaleFormatPrintDetail> printDetails,
            QRPrintData scanAndPayPrintData,
            bool showTablePaymentReference,
            string cardTransactionData,
            QRPrintData createInvoicePrintData,
            QRPrintData documentGlobalIdData
            ) : base(printTemplate, isForTraining, getLineOrder, getCustomerPhone, printDetails, documentGlobalIdData)
        {
            this.ticket = ticket;
            this.majorGroups = majorGroups;
            this.cardTransactionData = cardTransactionData;
            this.scanAndPayPrintData = scanAndPayPrintData;
            this.showTablePaymentReference = showTablePaymentReference;
            this.createInvoicePrintData = createInvoicePrintData;
            // Lines are computed once and stored, with prices included only when the template does
            // not hide them.
            lines = CreateTicketLines(ticket, !Parameters.HidePrices, "");
            // Payments are also fixed at construction; ChangeAmount and PaidAmount repeat the same
            // selection with the same arguments on each access.
            payments = CreatePayments(ticket.Payments.ToArray(), DateTime.MinValue, printTemplate.Parameters.ShowAllPrepayments);
        }

        public override int Id
        {
            get { return ticket.Id; }
        }

        public override string PreparationNumber
        {
            get { return FormatPreparationNumber(ticket); }
        }

        public override string DocumentType
        {
            get { return Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_PRINT_DESCRIPTION); }
        }

        public override EntityType BarcodeIdType
        {
            get { return EntityType.Ticket; }
        }

        protected override string GetUserName()
        {
            // The user printed is the one who opened the ticket.
            return ticket.OpenerUser.Name;
        }

        public override CALVILIO.POS.Domain.Restaurant.SerialNumber SerialNumber
        {
            // Returns null; the printed identifier comes from FullSerialNumber instead.
            get { return null; }
        }

        public override string PosName
        {
            get { return ""; }
        }

        public override BuyerCustomer Customer
        {
            get { return ticket.Customer; }
        }

        public override string LocationDescription
        {
            get
            {
                // Returns an empty string when the template hides the location. Otherwise it joins
                // sale center and location with a slash, e.g. "Terrace/Table 4".
                if (!ShowDocumentLocation)
                    return string.Empty;

                return string.Format("{0}/{1}",
                    ticket.Location.SaleCenterName,
                    ticket.Location.SaleLocationName);
            }
        }

        public override bool ShowPreparationOrderId
        {
            // True only when the template asks for it and the ticket actually has a preparation
            // number.
            get { return Parameters.ShowPreparationOrderId ? ticket.PreparationNumber.HasValue : false; }
        }

        public override bool ShowFreeLines
        {
            get { return Parameters.ShowFreeLines; }
        }

        public override string ShowFreeLinesText
        {
            get { return Parameters.ShowFreeLinesText; }
        }

        public override bool ShowMajorGroups
        {
            get { return Parameters.ShowMajorGroups; }
        }

        /// <summary>
        /// Companions are shown only when the template allows them and prices are not hidden.
        /// </summary>
        public override bool ShowTableCompanions
        {
            get { return Parameters.ShowTableCompanions && !Parameters.HidePrices; }
        }

        public override bool ShowTicketId
        {
            get { return Parameters.ShowTicketId; }
        }

        public override bool ShowDocumentLocation
        {
            get { return Parameters.ShowDocumentLocation; }
        }

        public override bool ShowTicketLineNotes
        {
            get { return Parameters.ShowTicketLineNotes; }
        }

        public override bool ShowTicketNotPaid
        {
            get { return Parameters.ShowTicketNotPaid; }
        }

        public override string Notes
        {
            get { return string.Empty; }
        }

        public override bool ShowMenuLines
        {
            get { return Parameters.ShowMenuLines; }
        }

        public override bool ShowPriceInformation
        {
            get { return !Parameters.HidePrices; }
        }

        public override decimal TotalPrePaidAmount
        {
            // Read directly from ticket.Payments.Amount, not from the payments selected for
            // printing.
            get { return ticket.Payments.Amount; }
        }

        public override DateTime? DeliveryDate
        {
            get { return null; }
        }

        public override DeliveryNoteSummaryLinePrintData[] DeliveryNotes
        {
            get { return new DeliveryNoteSummaryLinePrintData[0]; }
        }

        public override bool ShowSuggestedTip
        {
            // Suggested and fixed tips share the ShowSuggestedTip switch and the HidePrices check.
            // The ticket's tip mode decides which of the two, if any, is shown.
            get { return Parameters.ShowSuggestedTip && !Parameters.HidePrices && ticket.TipSettingsMode == TipSettingsMode.Suggested; }
        }

        public override bool ShowFixedTip
        {
            get { return Parameters.ShowSuggestedTip && !Parameters.HidePrices && ticket.TipSettingsMode == TipSettingsMode.Fixed; }
        }

        public override FixedTipPrintData FixedTip
        {
            // Built on every access from the ticket's tip settings through
            // FixedTipPrintData.Suggested, whatever tip mode the ticket is in.
            get
            {
                return FixedTipPrintData.Suggested(ticket, ticket.TipSettings);
            }
        }

        public override SuggestedTipPrintData[] SuggestedTips
        {
            get { return SuggestedTipPrintData.Create(ticket, ticket.SuggestedTipsSettings); }
        }

        /// <summary>
        /// Tests the payments built in the constructor rather than ticket.Payments;
        /// ShowPendingAmount uses the same test.
        /// </summary>
        public override bool HasBeenPaid
        {
            get { return payments.Any(); }
        }

        protected override DocumentLinePrintData[] GetLines()
        {
            return lines;
        }

        public override QRPrintData ScanAndPayData
        {
            get { return scanAndPayPrintData; }
        }

        public override AmountPrintData Amount
        {
            get { return new AmountPrintData(ticket.Amount, Parameters.ShowVatCode); }
        }

        public override PaymentPrintData[] Payments
        {
            get { return payments; }
        }

        public override DateTime BusinessDay
        {
            get { return ticket.BusinessDay; }
        }

        public override int? TableCompanions
        {
            get { return ticket.TableCompanions; }
        }

        public override bool ApplySurcharge
        {
            get { return ticket.ApplySurcharge; }
        }

        public override decimal PendingAmount
        {
            get { return ticket.PendingAmount; }
        }

        public override bool ShowPendingAmount
        {
            get { return payments.Any(); }
        }

        public override bool ShowPriceList
        {
            // The price list is printed only when the ticket does not take it from the sale
            // center.
            get { return ticket.UsePriceList != CALVILIO.POS.Common.Ordering.UsePriceList.FromSaleCenter; }
        }

        public override string CardTransactionData
        {
            get { return cardTransactionData; }
        }

        public override string LoyaltyInfoData
        {
            get { return string.Empty; }
        }

        public override Domain.Documents.DocumentExternalInfo DocumentExternalInfo
        {
            get { return null; }
        }

        public override MajorGroupInTicketPrintData[] MajorGroups
        {
            get { return majorGroups; }
        }

        public override PriceList PriceList
        {
            get { return ticket.PriceList; }
        }

        public override QRPrintData CreateInvoiceData
        {
            get { return createInvoicePrintData; }
        }

        public override string FullSerialNumber
        {
            get
            {
                // With a table payment reference, the ID is padded to at least four digits and
                // only the last four are kept: 37 gives "0037" and 123456 gives "3456".
                if (showTablePaymentReference)
                {
                    string ticketId = ticket.Id.ToString("D4");
                    return ticketId.Substring(ticketId.Length - 4);
                }
                // Otherwise the full ID is shown when the template allows it, or else a localized
                // placeholder text.
                return Parameters.ShowTicketId ? ticket.Id.ToString() : Localize.Text(LanguageCode, Res.Msg.MSG_OPEN_TICKET_ID_INDICATOR);
            }
        }
        public override decimal ChangeAmount
        {
            // Recomputed from the ticket's payments on every access instead of using the payments
            // array built at construction.
            get { return GetLastPayments(ticket.Payments, DateTime.MinValue, printTemplate.Parameters.ShowAllPrepayments).Sum(x => x.ChangeAmount); }
        }

        public override decimal PaidAmount
        {
            get { return GetLastPayments(ticket.Payments, DateTime.MinValue, printTemplate.Parameters.ShowAllPrepayments).Sum(x => x.PaidAmount); }
        }

        public override string Date
        {
            // Uses the current time at printing, not a date stored on the ticket.
            get { return FormatDateTime(SystemTime.Now()); }
        }

        public override bool ShowVatDetail
        {
            get { return Parameters.ShowVatDetail && !Parameters.HidePrices; }
        }

        public override void Printed()
        {
            // Forwards the notification to the ticket; this class keeps no print state of its own.
            ticket.Printed();
        }

        protected override bool IsCopy()
        {
            return false;
        }
    }
}
