/*
 * Builds the printable view of a sales document that print templates read from. This abstract base
 * exposes document data as properties, and derived classes supply the document-specific values.
 * The base class itself turns ticket lines, discounts, service charge, delivery notes, sales
 * orders and payments into printable line objects. CreateTicketLines calls CreateLines, which
 * filters ticket lines, merges compatible ones into TicketLineGroup instances when consolidation
 * is on, orders the groups with the injected getLineOrder delegate and converts each group to a
 * TicketLinePrintData. Payments are split into the latest-dated ones, printed one by one with tip
 * lines, and earlier ones, summed per date. ReplaceContent and HideExtraInformation change
 * instance state, and that changes what Lines and ExtraInformation return afterwards.
 */
using CALVILIO.POS.Common;

using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Printing;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Offers;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;
using System;
using System.Collections.Generic;
using System.Linq;
using DBC = CALVILIO.Common.DBC;
using Math = CALVILIO.POS.Common.Ordering.Math;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public abstract class DocumentPrintData
    {
        /// <summary>
        /// Collects ticket lines that print as a single row. The first line added is the
        /// representative that every later candidate is compared against and that supplies the
        /// printed data.
        /// </summary>
        private class TicketLineGroup
        {
            private readonly List<TicketLine> lines;
            private readonly TemplateParameters @params;
            private readonly string languageCode;
            private readonly IEnumerable<SaleFormatPrintDetail> printDetails;
            private readonly bool showLinePrice;

            public TicketLineGroup(TicketLine line, TemplateParameters @params, string languageCode, bool showLinePrice, IEnumerable<SaleFormatPrintDetail> printDetails)
            {
                this.@params = @params;
                this.languageCode = languageCode;
                this.printDetails = printDetails;
                this.showLinePrice = showLinePrice;
                lines = new List<TicketLine>() { line };
            }

            /// <summary>
            /// Returns false for every line when ConsolidateLines is off, so each line ends up in
            /// its own group. Otherwise the candidate is compared only with lines[0], not with
            /// every member, and whether notes are shown is passed into that comparison.
            /// </summary>
            public bool Accept(TicketLine line)
            {
                if (!@params.ConsolidateLines)
                    return false;

                if (!line.CanBeAddedWhenPrintedTo(lines[0], @params.ShowTicketLineNotes))
                    return false;

                lines.Add(line);
                return true;
            }

            public TicketLine[] Lines => lines.ToArray();

            /// <summary>
            /// Works on the value returned by Clone, with a clone of the owner when one exists,
            /// rather than on lines[0] itself. It then sets the summed quantity of all grouped
            /// lines on that value.
            /// </summary>
            public TicketLinePrintData GetTicketLinePrintData()
            {
                var line = lines[0].Clone(
                    lines[0].Owner != null ? lines[0].Owner.Clone(null, true) : null,
                    true);
                var quantity = lines.Sum(x => x.Quantity);

                // Lines whose quantities cancel out produce no row. For example, quantities 2 and
                // -2 sum to 0, so this returns null and CreateLines filters the null out.
                if (quantity == decimal.Zero)
                    return null;

                line.Quantity = quantity;

                // The VAT code is passed as shown only when the template asks for it and line
                // prices are being printed.
                return new TicketLinePrintData(line, @params.ShowTicketLineNotes,
                    showLinePrice, @params.ShowFreeLines, @params.ShowReference, @params.ShowVatCode && showLinePrice, languageCode,
                    printDetails, @params.ShowConsumedCouponInLine, @params.ShowFreeLinesText);
            }
        }

        /// <summary>
        /// Starts true. HideExtraInformation sets it to false for the rest of this instance's life,
        /// and nothing sets it back.
        /// </summary>
        private bool showExtraInformation = true;

        protected readonly PrintTemplate printTemplate;
        private readonly bool isForTraining;
        protected readonly Func<TicketLine, int> getLineOrder;
        private readonly Func<BuyerCustomer, string> getCustomerPhone;
        private readonly IEnumerable<SaleFormatPrintDetail> printDetails;
        /// <summary>
        /// Stored as given. DocumentGlobalIdData only returns it when the template parameter
        /// ShowGlobalIdQR is on, and returns QRPrintData.Null otherwise.
        /// </summary>
        private readonly QRPrintData documentGlobalIdData;

        /// <summary>
        /// Null until ReplaceContent runs. Once set, Lines returns these comment lines instead of
        /// calling GetLines.
        /// </summary>
        private DocumentLinePrintData[] fakeLines;

        public abstract int Id { get; }
        public abstract string DocumentType { get; }
        public abstract string PreparationNumber { get; }
        public abstract BarcodeEncoder.EntityType BarcodeIdType { get; }
        public abstract SerialNumber SerialNumber { get; }
        public abstract string PosName { get; }
        public abstract BuyerCustomer Customer { get; }
        public abstract bool HasBeenPaid { get; }
        protected abstract DocumentLinePrintData[] GetLines();
        public abstract AmountPrintData Amount { get; }
        public abstract PaymentPrintData[] Payments { get; }
        /// <summary>
        /// Drops payments with an exact zero amount. Negative amounts are kept.
        /// </summary>
        public PaymentPrintData[] NonZeroPayments => Payments.Where(x => x.Amount != decimal.Zero).ToArray();
        public abstract DateTime BusinessDay { get; }
        public abstract int? TableCompanions { get; }
        public abstract bool ApplySurcharge { get; }
        public abstract MajorGroupInTicketPrintData[] MajorGroups { get; }
        public abstract bool ShowPriceList { get; }
        public abstract PriceList PriceList { get; }
        public abstract string FullSerialNumber { get; }
        public abstract decimal ChangeAmount { get; }
        public abstract decimal PaidAmount { get; }
        public abstract string Date { get; }
        public abstract string LocationDescription { get; }
        public abstract bool ShowVatDetail { get; }
        public abstract bool ShowPreparationOrderId { get; }
        public abstract bool ShowFreeLines { get; }
        public abstract string ShowFreeLinesText { get; }
        public abstract bool ShowMajorGroups { get; }
        public abstract bool ShowTableCompanions { get; }
        public abstract bool ShowTicketId { get; }
        public abstract bool ShowDocumentLocation { get; }
        public abstract bool ShowTicketLineNotes { get; }
        public abstract bool ShowTicketNotPaid { get; }
        public bool IsForTraining => isForTraining;
        public bool HasPayments => Payments.Any();
        public abstract string Notes { get; }
        public abstract bool ShowMenuLines { get; }
        public abstract bool ShowPriceInformation { get; }
        public abstract decimal PendingAmount { get; }
        public abstract decimal TotalPrePaidAmount { get; }
        public abstract bool ShowPendingAmount { get; }
        public abstract DateTime? DeliveryDate { get; }
        public abstract string CardTransactionData { get; }
        public abstract string LoyaltyInfoData { get; }
        public abstract DocumentExternalInfo DocumentExternalInfo { get; }
        public abstract DeliveryNoteSummaryLinePrintData[] DeliveryNotes { get; }

        /// <summary>
        /// Calls GetUserName only when the template shows the user name, so derived classes are not
        /// asked for it otherwise.
        /// </summary>
        public string UserName => printTemplate.Parameters.ShowUserName ? GetUserName() : string.Empty;
        protected abstract string GetUserName();
        public QRPrintData DocumentGlobalIdData => printTemplate.Parameters.ShowGlobalIdQR ? documentGlobalIdData : QRPrintData.Null;
        /// <summary>
        /// Each HasX flag compares the property with its Null sentinel through Equals. A derived
        /// class that overrides the property with a real value makes the matching flag true.
        /// </summary>
        public bool HasDocumentGlobalIdData => !Equals(QRPrintData.Null, DocumentGlobalIdData);

        public virtual TicketBAIPrintData TicketBAIData => TicketBAIPrintData.Null;
        public bool HasTicketBAIData => !Equals(TicketBAIPrintData.Null, TicketBAIData);

        public virtual VerifactuPrintData VerifactuData => VerifactuPrintData.Null;
        public bool HasVerifactuData => !Equals(VerifactuPrintData.Null, VerifactuData);

        public virtual QRPrintData ScanAndPayData => QRPrintData.Null;
        public bool HasScanAndPayData => !Equals(QRPrintData.Null, ScanAndPayData);

        public virtual QRPrintData CreateInvoiceData => QRPrintData.Null;
        public bool HasCreateInvoiceData => !Equals(QRPrintData.Null, CreateInvoiceData);

        public bool HasDocumentExternalInfo => DocumentExternalInfo != null && !string.IsNullOrEmpty(DocumentExternalInfo.PrintData);

        public bool ShowBarcode => Parameters.ShowBarcode;
        public bool HasCardTransactionData => !string.IsNullOrEmpty(CardTransactionData);

        public bool HasLoyaltyInfoData => !string.IsNullOrEmpty(LoyaltyInfoData);

        public bool HasDeliveryDate => DeliveryDate != null;

        public bool HasNotes => !string.IsNullOrEmpty(Notes);
        public bool HasMajorGroups => MajorGroups.Any();
        public bool HasTableCompanions => TableCompanions != null;
        /// <summary>
        /// Splits the net amount evenly among the companions. For example, Net 60 with 4 companions
        /// gives 15. When TableCompanions is null the result is zero.
        /// </summary>
        public decimal AmountPerTableCompanion => TableCompanions != null
            ? Amount.Net / TableCompanions.Value
            : decimal.Zero;

        /// <summary>
        /// Reads through Customer, so it needs a non-null Customer. HasCustomer reports whether
        /// there is one.
        /// </summary>
        public virtual Address Address => Customer.Address;

        public bool HasCustomer => Customer != null;
        public virtual bool HasExtraInformation => !string.IsNullOrEmpty(ExtraInformation);
        /// <summary>
        /// Only positive tips count for this flag, while RegisteredTipAmount sums every tip,
        /// including negative ones.
        /// </summary>
        public virtual bool HasRegisteredTipAmount => Payments.Any(x => x.TipAmount > decimal.Zero);
        public virtual decimal RegisteredTipAmount => Payments.Sum(x => x.TipAmount);

        public string ExtraInformation
        {
            get
            {
                if (showExtraInformation)
                    return GetExtraInformation();

                return string.Empty;
            }
        }

        /// <summary>
        /// Picks the copy caption resource that matches the template type, ESC/POS or the other
        /// layout. The result is empty text unless the derived class reports the document as a
        /// copy.
        /// </summary>
        protected virtual string GetExtraInformation()
        {
            var resourceName = printTemplate.Type == PrintTemplateType.EscPos
                ? Res.Doc.ESCPOS_TEMPLATE_TICKET_COPY
                : Res.Doc.TICKET_RDL_TEMPLATE_TICKET_COPY;

            if (!IsCopy())
                return string.Empty;

            return Localize.Text(printTemplate.LanguageCode, resourceName);
        }

        public virtual bool ShowCustomerDetail => Customer != null;
        public virtual string CustomerPhone => Customer == null ? string.Empty : getCustomerPhone(Customer);
        /// <summary>
        /// Content set through ReplaceContent takes precedence over the real lines.
        /// </summary>
        public DocumentLinePrintData[] Lines => fakeLines ?? GetLines();

        public abstract bool ShowFixedTip { get; }
        public abstract bool ShowSuggestedTip { get; }
        public abstract FixedTipPrintData FixedTip { get; }
        public abstract SuggestedTipPrintData[] SuggestedTips { get; }

        public void HideExtraInformation() => showExtraInformation = false;
        public string Barcode => BarcodeEncoder.EncodeId(BarcodeIdType, Id);

        /// <summary>
        /// Removes carriage returns and splits on line feeds, keeping empty entries so blank lines
        /// survive. For example, "a\r\n\r\nb" becomes three comment lines: "a", "" and "b".
        /// </summary>
        public void ReplaceContent(string fakeContent)
        {
            fakeLines = fakeContent.Replace("\r", "").Split(new[] { "\n" }, StringSplitOptions.None)
                .Select(line => new CommentLinePrintData(line))
                .ToArray();
        }

        public abstract void Printed();
        protected abstract bool IsCopy();

        /// <summary>
        /// Only getCustomerPhone is checked here. The other arguments are stored as given.
        /// </summary>
        protected DocumentPrintData(PrintTemplate printTemplate, bool isForTraining, Func<TicketLine, int> getLineOrder, 
            Func<BuyerCustomer, string> getCustomerPhone, IEnumerable<SaleFormatPrintDetail> printDetails,
            QRPrintData documentGlobalIdData)
        {
            DBC.Check.Require(getCustomerPhone != null, "El delegado para obtener el teléfono del cliente no puede ser nulo");

            this.printTemplate = printTemplate;
            this.isForTraining = isForTraining;
            this.getLineOrder = getLineOrder;
            this.getCustomerPhone = getCustomerPhone;
            this.printDetails = printDetails;
            this.documentGlobalIdData = documentGlobalIdData;
        }

        protected string LanguageCode => printTemplate.LanguageCode;
        protected PrintTemplateType PrintTemplateType => printTemplate.Type;
        protected TemplateParameters Parameters => printTemplate.Parameters;

        public bool ShowDeliveryNoteDetailsInInvoice => Parameters.ShowDeliveryNoteDetailsInInvoice;

        /// <summary>
        /// Uses the standard .NET format strings of the current culture: "g" for short date plus
        /// short time when ShowTime is on, "d" for short date only.
        /// </summary>
        protected string FormatDateTime(DateTime dateTime)
        {
            var format = Parameters.ShowTime ? "g" : "d";
            return dateTime.ToString(format);
        }

        /// <summary>
        /// Output order is: item lines, then one blank separator if there is any ticket-level
        /// discount, the cash discount line, the percentage discount line, the service charge
        /// block, and finally the customer document number. Without price information only the item
        /// lines and the customer document number can appear.
        /// </summary>
        protected DocumentLinePrintData[] CreateTicketLines(Ticket ticket, bool includePriceInformation, string customerDocumentNumber = "")
        {
            var lines = new List<DocumentLinePrintData>();
            lines.AddRange(CreateLines(ticket.Lines, includePriceInformation));

            if (includePriceInformation)
            {
                if (ticket.HasCashDiscount || ticket.HasDiscountRate) lines.Add(CreateEmptyLine());
            }

            if (includePriceInformation && ticket.HasCashDiscount)
            {
                lines.Add(CreateCashDiscountLine(ticket.CashDiscount, ticket.AppliedNamedDiscount));
            }

            if (includePriceInformation && ticket.HasDiscountRate)
            {
                lines.Add(CreateDiscountPercentageLine(ticket.DiscountPercentage, ticket.DiscountPercentageInCash, ticket.AppliedNamedDiscount));
            }

            if (includePriceInformation && ticket.Amount.ServiceCharge.Net != decimal.Zero)
            {
                lines.Add(CreateEmptyLine());
                // Rates are stored as fractions and printed as percentages. For example, a Rate of
                // 0.1 is printed as 10.
                lines.Add(CreateServiceChargeGrossLine(ticket.AppliedServiceCharge.Rate * 100m, ticket.Amount.ServiceCharge.Gross));
                // The VAT and net total lines are added only for a service charge with a non-zero
                // VAT rate. Otherwise only the gross line is printed.
                if (ticket.AppliedServiceCharge.VatRate != decimal.Zero)
                {
                    lines.Add(CreateServiceChargeVatLine(ticket.AppliedServiceCharge.VatRate * 100m, ticket.Amount.ServiceCharge.Tax));
                    lines.Add(CreateServiceChargeTotalLine(ticket.Amount.ServiceCharge.Net));
                }
            }

            if (!string.IsNullOrEmpty(customerDocumentNumber))
            {
                lines.Add(CreateEmptyLine());
                lines.Add(new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_CUSTOMER_DOCUMENT_NUMBER_PRINT_LINE, customerDocumentNumber)));
            }

            return lines.ToArray();
        }

        /// <summary>
        /// Builds a header, then the note's own ticket lines when the template asks for delivery
        /// note details, then the total footer when prices are included. A blank separator always
        /// follows, so consecutive notes stay apart.
        /// </summary>
        protected IEnumerable<DocumentLinePrintData> CreateDeliveryNoteLines(DeliveryNote note, bool includePriceInformation)
        {
            var lines = new List<DocumentLinePrintData>();
            lines.AddRange(CreateDeliveryNoteHeaderLine(note));

            if (Parameters.ShowDeliveryNoteDetailsInInvoice)
            {
                lines.AddRange(CreateTicketLines(note.Ticket, includePriceInformation));
            }

            if (includePriceInformation)
            {
                lines.Add(CreateDeliveryNoteTotalFooterLine(note));
            }

            lines.Add(CreateEmptyLine());
            return lines.ToArray();
        }

        protected CommentLinePrintData CreateEmptyLine()
        {
            return new CommentLinePrintData("");
        }

        /// <summary>
        /// Yields three lines lazily: series and number, business day, and date. Each one is
        /// localized only when it is enumerated.
        /// </summary>
        protected IEnumerable<CommentLinePrintData> CreateReferencedDocument(SerialNumber serialNumber, DateTime businessDay, DateTime date)
        {
            yield return new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_RELATED_DOCUMENT_PRINT_LINE,
                serialNumber.SerieName, serialNumber.Number));

            yield return new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_RELATED_DOCUMENT_BUSINESS_DAY_PRINT_LINE,
                businessDay));

            yield return new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_RELATED_DOCUMENT_DATE_PRINT_LINE,
                date));
        }

        /// <summary>
        /// Uses the generic text unless a named discount in Cash mode is applied, in which case its
        /// code is included. The amount is printed as an absolute value, so -5 prints as 5.
        /// </summary>
        protected DocumentLinePrintData CreateCashDiscountLine(decimal cashDiscount, AppliedNamedDiscount namedDiscount)
        {
            return new CommentLinePrintData(namedDiscount == AppliedNamedDiscount.Null || namedDiscount.Mode != DiscountMode.Cash ?
                Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_CASH_DISCOUNT_PRINT_LINE, Math.Abs(cashDiscount)) :
                Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_CASH_DISCOUNT_APPLIED_PRINT_LINE, 
                    namedDiscount.Code, Math.Abs(cashDiscount)));
        }

        /// <summary>
        /// Same choice as the cash line, but the named text is used only for a Rate-mode discount.
        /// The percentage is printed as given, and only its cash equivalent goes through Math.Abs.
        /// </summary>
        protected DocumentLinePrintData CreateDiscountPercentageLine(decimal discountPercentage, decimal discountPercentageInCash, AppliedNamedDiscount namedDiscount)
        {
            return new CommentLinePrintData(namedDiscount == AppliedNamedDiscount.Null || namedDiscount.Mode != DiscountMode.Rate ?
                Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_DISCOUNT_PERCENTAGE_PRINT_LINE, discountPercentage, Math.Abs(discountPercentageInCash)) :
                Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_DISCOUNT_APPLIED_PRINT_LINE,
                    namedDiscount.Code, discountPercentage, Math.Abs(discountPercentageInCash)));
        }

        protected DocumentLinePrintData CreateServiceChargeGrossLine(decimal chargePercentage, decimal chargeAmount)
        {
            return new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_SERVICE_CHARGE_LINE,
                chargePercentage, Math.Abs(chargeAmount)));
        }

        protected DocumentLinePrintData CreateServiceChargeVatLine(decimal vatPercentage, decimal taxAmount)
        {
            return new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_SERVICE_CHARGE_VAT_LINE,
                vatPercentage, Math.Abs(taxAmount)));
        }

        protected DocumentLinePrintData CreateServiceChargeTotalLine(decimal netAmount)
        {
            return new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_TICKET_SERVICE_CHARGE_TOTAL_LINE,
                Math.Abs(netAmount)));
        }

        /// <summary>
        /// Always returns the two header lines first. The related-note line and then the customer
        /// document number line are appended only when present, in that order.
        /// </summary>
        protected IEnumerable<DocumentLinePrintData> CreateDeliveryNoteHeaderLine(DeliveryNote note)
        {
            var lines = new[]
            {
                new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_DELIVERY_NOTE_HEADER_PRINT_LINE,
                    note.SerialNumber.SerieName, note.SerialNumber.Number, note.BusinessDay)),
                new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_DELIVERY_NOTE_HEADER2_PRINT_LINE, note.CreationDate))
            };

            if (note.RelatedDeliveryNote != null)
            {
                lines = lines.Append(new CommentLinePrintData(Localize.Text(LanguageCode,
                    Res.Msg.MSG_RELATED_DELIVERY_NOTE_HEADER_PRINT_LINE,
                    note.RelatedDeliveryNote.SerialNumber.SerieName,
                    note.RelatedDeliveryNote.SerialNumber.Number,
                    note.RelatedDeliveryNote.BusinessDay))).ToArray();
            }

            if (!string.IsNullOrEmpty(note.CustomerDocumentNumber))
            {
                lines = lines.Append(new CommentLinePrintData(
                Localize.Text(LanguageCode, Res.Msg.MSG_DELIVERY_NOTE_CUSTOMER_DOCUMENT_NUMBER_PRINT_LINE, note.CustomerDocumentNumber))).ToArray();
            }
            return lines;
        }

        /// <summary>
        /// Returns no lines when the Maybe holds no order. A Standard order omits its type, while
        /// any other type puts the localized type description before the serial data.
        /// </summary>
        protected IEnumerable<DocumentLinePrintData> CreateSalesOrderHeaderLine(Maybe<SalesOrder> salesOrder)
        {
            return salesOrder.Convert(order =>
            {
                var lines = new[]
                {
                    order.Type == SalesOrderType.Standard ?
                    new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_SALES_ORDER_HEADER_PRINT_LINE,
                        order.SerialNumber.SerieName, order.SerialNumber.Number, order.BusinessDay)) :
                    new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_SALES_ORDER_HEADER_WITH_TYPE_PRINT_LINE,
                        order.Type.GetDescription(LanguageCode),order.SerialNumber.SerieName, order.SerialNumber.Number, order.BusinessDay)),
                    new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_SALES_ORDER_HEADER2_PRINT_LINE, order.Date))
                };

                if (!string.IsNullOrEmpty(order.CustomerDocumentNumber))
                {
                    lines = lines.Append(new CommentLinePrintData(
                    Localize.Text(LanguageCode, Res.Msg.MSG_SALES_ORDER_CUSTOMER_DOCUMENT_NUMBER_PRINT_LINE, order.CustomerDocumentNumber))).ToArray();
                }

                return lines;
            }).GetValueOr(Array.Empty<CommentLinePrintData>());
        }

        protected DocumentLinePrintData CreateDeliveryNoteTotalFooterLine(DeliveryNote note)
        {
            return new CommentLinePrintData(Localize.Text(LanguageCode, Res.Msg.MSG_DELIVERY_NOTE_FOOTER_PRINT_LINE,
                note.Amount.Total));
        }

        /// <summary>
        /// The line text mentions the related delivery note only when one exists. The total and
        /// dates are always taken from the note itself.
        /// </summary>
        protected DeliveryNoteSummaryLinePrintData CreateDeliveryNoteSummaryLine(DeliveryNote note)
        {
            var content = note.RelatedDeliveryNote == null ?
                Localize.Text(LanguageCode, Res.Msg.MSG_DELIVERY_NOTE_SUMMARY_PRINT_LINE,
                note.SerialNumber.SerieName, note.SerialNumber.Number) :
                Localize.Text(LanguageCode, Res.Msg.MSG_DELIVERY_NOTE_SUMMARY_PRINT_LINE_WITH_RELATED_DOCUMENT,
                note.SerialNumber.SerieName,
                note.SerialNumber.Number,
                note.RelatedDeliveryNote.SerialNumber.SerieName,
                note.RelatedDeliveryNote.SerialNumber.Number,
                note.RelatedDeliveryNote.BusinessDay);

            return new DeliveryNoteSummaryLinePrintData(note.BusinessDay, content, note.CreationDate, note.Amount.Total, false);
        }

        /// <summary>
        /// Keeps the lines that say they should be printed. A menu item line with a zero total is
        /// also dropped unless ShowMenuLines is on.
        /// </summary>
        protected DocumentLinePrintData[] CreateLines(IEnumerable<TicketLine> ticketLines, bool includePriceInformation)
        {
            var lines = ticketLines.Where(x => x.ShouldBePrinted())
                .Where(x => ShowMenuLines || x.TotalAmount != decimal.Zero || x.Type != SoldProductType.MenuItem)
                .ToList();

            if (lines.Count == 0) return new TicketLinePrintData[0];
            // Groups lines greedily by first fit: each line joins the first existing group that
            // accepts it, or starts a new one. For example, lines A, B, A2, with A2 compatible
            // with A, give groups [A, A2] and [B].
            var lineGroups = new List<TicketLineGroup> { new TicketLineGroup(lines[0], Parameters, LanguageCode, includePriceInformation, printDetails) };
            for (var i = 1; i < lines.Count; i++)
            {
                var accepted = false;
                for (var j = 0; j < lineGroups.Count && !accepted; j++)
                {
                    accepted = lineGroups[j].Accept(lines[i]);
                }

                if (!accepted) lineGroups.Add(new TicketLineGroup(lines[i], Parameters, LanguageCode, includePriceInformation, printDetails));
            }

            // Groups are ordered by the getLineOrder value of their first line. The null results
            // from zero-quantity groups are removed after ordering.
            return lineGroups.OrderBy(g => getLineOrder(g.Lines[0])).Select(x => x.GetTicketLinePrintData()).Where(x => x != null).Cast<DocumentLinePrintData>().ToArray();
        }
        
        protected string FormatPreparationNumber(ICancellationItem ticket)
        {
            // Pads to three digits, so 7 prints as "007", while values above 999 print in full. A
            // missing number prints the localized unassigned text.
            return ticket.PreparationNumber == null ? Localize.Text(LanguageCode, Res.Msg.MSG_UNASSIGNED_VALUE) : ticket.PreparationNumber.Value.ToString("000");
        }

        /// <summary>
        /// The result holds the last payments first, then their tip lines, then one line per
        /// earlier payment date in ascending date order. Each of those lines carries that date's
        /// paid amount minus change. For example, two earlier payments on one date of 20 paid with
        /// 5 change and 10 paid with 0 change give one line of 25.
        /// </summary>
        protected PaymentPrintData[] CreatePayments(DocumentPayment[] allPayments, DateTime documentCreationDate, bool useAllPayments = false)
        {
            var result = new List<PaymentPrintData>();
            if (!allPayments.Any()) return result.ToArray();
            
            var lastPayments = GetLastPayments(allPayments, documentCreationDate, useAllPayments);
            var lastPaymentPrintDataArray = lastPayments.Select(PaymentPrintData.From).ToArray();

            result.AddRange(lastPaymentPrintDataArray);
            result.AddRange(GetTips(lastPaymentPrintDataArray));

            var previousPayments = GetPreviousPayments(allPayments, documentCreationDate, useAllPayments);
            foreach (var group in previousPayments.GroupBy(x => x.Date).OrderBy(x => x.Key))
            {
                var date = group.Key;
                var amount = group.Sum(x => x.PaidAmount - x.ChangeAmount);
                // Uses the Localize.Text overload without a language code, passing the group's
                // date as the argument.
                result.Add(new PaymentPrintData(Localize.Text(Res.Msg.MSG_PREVIOUS_PAYMENT, date), amount, decimal.Zero, null));
            }

            return result.ToArray();
        }

        /// <summary>
        /// Returns nothing when the template hides registered tips. Otherwise non-zero tips are
        /// summed per payment description, so two card payments with tips 1 and 2 give a single
        /// line of 3.
        /// </summary>
        protected IEnumerable<PaymentPrintData> GetTips(PaymentPrintData[] lastPayments)
        {
            if (!printTemplate.Parameters.ShowRegisteredTip) return Enumerable.Empty<PaymentPrintData>();
            var tips = lastPayments.Where(x => x.TipAmount != decimal.Zero)
                .GroupBy(x => x.Description)
                .Select(x => new PaymentPrintData("* Propina " + x.Key, x.Sum(z => z.TipAmount), decimal.Zero, null))
                .ToArray();

            return tips;
        }

        /// <summary>
        /// The complement of GetLastPayments over the same payments. It is empty when
        /// useAllPayments is set, because then every payment counts as a last payment.
        /// </summary>
        public static IEnumerable<DocumentPayment> GetPreviousPayments(IEnumerable<DocumentPayment> allPayments, DateTime documentCreationDate, bool useAllPayments = false)
        {
            return useAllPayments ? Enumerable.Empty<DocumentPayment>() :
                allPayments.Except(GetLastPayments(allPayments, documentCreationDate));
        }

        /// <summary>
        /// The cut-off is the latest payment date, raised to documentCreationDate when that is
        /// later, and matching uses exact DateTime equality. For example, with payments at 10:00
        /// and 12:00 and a document created at 11:00, only the 12:00 payment is last. If the
        /// document was created at 13:00, no payment is last and both count as previous.
        /// </summary>
        public static IEnumerable<DocumentPayment> GetLastPayments(IEnumerable<DocumentPayment> allPayments, DateTime documentCreationDate, bool useAllPayments = false)
        {
            if (useAllPayments) return allPayments;

            var maxDate = allPayments.Any() ? allPayments.Max(x => x.Date) : DateTime.MinValue;
            if (maxDate < documentCreationDate) maxDate = documentCreationDate;

            return allPayments.Where(x => x.Date == maxDate);
        }

    }
}
