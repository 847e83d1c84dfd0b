/*
 * Builds one printable document out of several delivery notes, so they fit the DocumentPrintData
 * contract. The constructor eagerly flattens the notes into three arrays: a summary row per note,
 * the combined printed lines and the combined payments. Later getters either read these arrays or
 * query the notes directly. Header data such as the customer, the VAT mode and the surcharge come
 * from the first note. Ticket-specific details are filled only when exactly one note is given, and
 * Printed passes the printed mark on to every note.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.Common.System;
using CALVILIO.POS.Common.Accounting;
using static CALVILIO.POS.Common.BarcodeEncoder;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Printing.Data
{
    public class DeliveryNotesPrintData : DocumentPrintData
    {
        private readonly DeliveryNote[] notes;
        private readonly DocumentLinePrintData[] lines;
        private readonly PaymentPrintData[] payments;
        private readonly string cardTransactionData;
        /// <summary>
        /// One summary row per note, in the same order as the notes array.
        /// </summary>
        private readonly DeliveryNoteSummaryLinePrintData[] deliveryNotes;

        public DeliveryNotesPrintData(DeliveryNote[] notes, 
                                      PrintTemplate printTemplate,
                                      bool isForTraining,
                                      Func<TicketLine, int> getLineOrder,
                                      Func<BuyerCustomer, string> getCustomerPhone, 
                                      IEnumerable<SaleFormatPrintDetail> printDetails,
                                      string cardTransactionData,
                                      QRPrintData documentGlobalIdData)
            : base(printTemplate, isForTraining, getLineOrder, getCustomerPhone, printDetails, documentGlobalIdData)
        {
            this.notes = notes;
            this.cardTransactionData = cardTransactionData;
            deliveryNotes = notes.Select(CreateDeliveryNoteSummaryLine).ToArray();
            // Lines of all notes are concatenated in note order, and whether prices are included
            // follows the negation of Parameters.HidePrices.
            lines = notes.SelectMany(note => CreateDeliveryNoteLines(note, !Parameters.HidePrices)).ToArray();
            // Each note's payments are copied into an array and passed with DateTime.MaxValue and
            // false to the base CreatePayments; the results for all notes are then concatenated.
            payments = notes.SelectMany(x => CreatePayments(x.Payments.ToArray(), DateTime.MaxValue, false)).ToArray();
        }

        /// <summary>
        /// Identity values are fixed for the combined document: Id is 0, SerialNumber is null and
        /// PosName is empty.
        /// </summary>
        public override int Id => 0;
        public override string DocumentType => Localize.Text(LanguageCode, Msg.MSG_DELIVERY_NOTES_PRINT_DESCRIPTION);
        public override EntityType BarcodeIdType => EntityType.DELIVERY_NOTE;
        protected override string GetUserName()
        {
            return "";
        }

        public override SerialNumber SerialNumber => null;
        public override string PosName => "";
        /// <summary>
        /// Requires at least one note, because First throws InvalidOperationException on an empty
        /// array; Amount and ApplySurcharge have the same requirement.
        /// </summary>
        public override BuyerCustomer Customer => notes.First().Customer;
        public override bool HasBeenPaid => payments.Any();
        protected override DocumentLinePrintData[] GetLines()
        {
            return lines;
        }

        /// <summary>
        /// A new CompositeAmount over all note amounts is built on every read, and the VAT-included
        /// flag taken from the first note's TicketType is applied to the whole set.
        /// </summary>
        public override AmountPrintData Amount => new AmountPrintData(new CompositeAmount(notes.Select(x => x.Amount),
                                                                                          Parameters.ShowVatCode,
                                                                                          notes.First().TicketType == TicketType.VatIncluded),
                                                                      Parameters.ShowVatCode);
        public override PaymentPrintData[] Payments => payments;
        /// <summary>
        /// The business day and the print date come from the system clock at the moment they are
        /// read, not from the notes.
        /// </summary>
        public override DateTime BusinessDay => SystemTime.Today();
        public override bool ApplySurcharge => notes.First().ApplySurcharge;
        public override bool ShowPriceInformation => !Parameters.HidePrices;
        public override bool ShowVatDetail => Parameters.ShowVatDetail && !Parameters.HidePrices;
        /// <summary>
        /// The pending and prepaid totals add up the values of each note's ticket.
        /// </summary>
        public override decimal PendingAmount => notes.Sum(x => x.Ticket.PendingAmount);
        public override decimal TotalPrePaidAmount => notes.Sum(x => x.Ticket.Payments.Amount);
        public override bool ShowPendingAmount => payments.Any();
        public override DateTime? DeliveryDate => null;
        public override string CardTransactionData => cardTransactionData;
        public override string LoyaltyInfoData => string.Empty;
        public override DocumentExternalInfo DocumentExternalInfo => null;
        public override MajorGroupInTicketPrintData[] MajorGroups => new MajorGroupInTicketPrintData[0];
        public override PriceList PriceList => new PriceList();
        public override string FullSerialNumber => Localize.Text(Msg.MSG_OPEN_TICKET_ID_INDICATOR);
        public override decimal ChangeAmount => decimal.Zero;

        public override decimal PaidAmount => decimal.Zero;
        public override string Date => FormatDateTime(SystemTime.NowTruncToSeconds());
        public override bool ShowFreeLines => Parameters.ShowFreeLines;
        public override string ShowFreeLinesText => Parameters.ShowFreeLinesText;
        public override bool ShowMajorGroups => false;
        public override bool ShowTicketId => Parameters.ShowTicketId;
        public override bool ShowDocumentLocation => Parameters.ShowDocumentLocation;
        public override bool ShowTicketNotPaid => false;
        public override string Notes => "";
        /// <summary>
        /// Marks each note as printed, in array order.
        /// </summary>
        public override void Printed()
        {
            notes.Each(x => x.Printed());
        }

        /// <summary>
        /// Non-null only when there is exactly one note; with three notes, PreparationNumber is
        /// empty, TableCompanions is null and ShowPriceList is false.
        /// </summary>
        private Ticket SingleTicket => notes.Length == 1 ? notes[0].Ticket : null;
        public override string PreparationNumber => SingleTicket == null ? string.Empty : FormatPreparationNumber(SingleTicket);
        public override int? TableCompanions => SingleTicket == null ? (int?)null : SingleTicket.TableCompanions;
        public override bool ShowPriceList => SingleTicket != null && SingleTicket.UsePriceList != CALVILIO.POS.Common.Ordering.UsePriceList.FromSaleCenter;
        /// <summary>
        /// Empty when document locations are hidden. For a single ticket with centre Bar and
        /// location Table 4, the result is Bar/Table 4. Otherwise it is the first note's POS name.
        /// </summary>
        public override string LocationDescription {
            get {
                if (!ShowDocumentLocation) return "";
                if (SingleTicket != null) return $"{SingleTicket.Location.SaleCenterName}/{SingleTicket.Location.SaleLocationName}";
                return notes[0].Pos.Name;
            }
        }
        public override bool ShowPreparationOrderId => SingleTicket != null && Parameters.ShowPreparationOrderId;
        public override bool ShowTableCompanions => Parameters.ShowTableCompanions && !Parameters.HidePrices;

        public override bool ShowTicketLineNotes => Parameters.ShowTicketLineNotes;

        public override bool ShowMenuLines => Parameters.ShowMenuLines;
        public override DeliveryNoteSummaryLinePrintData[] DeliveryNotes => deliveryNotes;
        public override bool ShowSuggestedTip => false;
        public override bool ShowFixedTip => false;
        public override FixedTipPrintData FixedTip => null;
        public override SuggestedTipPrintData[] SuggestedTips => Array.Empty<SuggestedTipPrintData>();
        protected override bool IsCopy()
        {
            return false;
        }
    }
}
