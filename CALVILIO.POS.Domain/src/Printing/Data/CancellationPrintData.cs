/*
 * Adapts a Cancellation and the ticket it holds in Item into the printable document shape that
 * DocumentPrintData expects. Most values are read from that ticket, from the cancellation's User
 * and Pos, or passed through from Parameters. Payment, change, tip, delivery-note and pending
 * values are fixed at zero, empty or null. Several display flags are also combined with
 * HidePrices, so the price-related sections disappear together.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Printing.Data
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Print data for a cancellation. It has no serial number, payments, change, tips or delivery
    /// notes, and is never treated as paid or as a copy.
    /// </summary>
    public class CancellationPrintData : DocumentPrintData
    {
        /// <summary>
        /// Every value specific to this cancellation is read through this object's Item, User and
        /// Pos.
        /// </summary>
        private readonly Cancellation cancellation;
        private readonly DocumentLinePrintData[] lines;
        /// <summary>
        /// Returned unchanged by MajorGroups; whether the groups show depends on ShowMajorGroups
        /// from Parameters.
        /// </summary>
        private readonly MajorGroupInTicketPrintData[] majorGroups;
        
        /// <summary>
        /// Passes false in the base constructor's second position, where DeliveryNotePrintData
        /// passes its isForTraining flag.
        /// </summary>
        public CancellationPrintData(Cancellation cancellation, PrintTemplate printTemplate,
                                     MajorGroupInTicketPrintData[] majorGroups, Func<CALVILIO.POS.Domain.Ordering.TicketLine,int> getLineOrder,
                                     Func<BuyerCustomer, string> getCustomerPhone,
                                     IEnumerable<CALVILIO.POS.Domain.Catalogue.SaleFormatPrintDetail> printDetails,
                                     QRPrintData documentGlobalIdData) : base(printTemplate, false, getLineOrder, 
                                                                              getCustomerPhone, printDetails, documentGlobalIdData)
        {
            this.cancellation = cancellation;
            this.majorGroups = majorGroups;
            // Lines are built once here, so a change to the parameters after construction does not
            // rebuild them.
            lines = CreateLines(cancellation.Item.Lines, !Parameters.HidePrices);
        }
        public override int Id => cancellation.Id;

        public override string DocumentType => Localize.Text(LanguageCode, Res.Msg.MSG_CANCELLATION_DESCRIPTION);

        public override string PreparationNumber => FormatPreparationNumber(cancellation.Item);

        /// <summary>
        /// Uses the CID entity type for the barcode, while delivery notes use DocumentNumber.
        /// </summary>
        public override BarcodeEncoder.EntityType BarcodeIdType => BarcodeEncoder.EntityType.CID;

        protected override string GetUserName()
        {
            return cancellation.User.Name;
        }

        /// <summary>
        /// With no serial number, FullSerialNumber falls back to the ticket id or the open-ticket
        /// marker.
        /// </summary>
        public override SerialNumber SerialNumber => null;

        public override string PosName => cancellation.Pos.Name;

        public override BuyerCustomer Customer => cancellation.Item.Customer;

        /// <summary>
        /// For example, sale center "Hall" and sale location "T4" give "Hall/T4". When
        /// ShowDocumentLocation is off, the result is an empty string.
        /// </summary>
        public override string LocationDescription => ShowDocumentLocation ? $"{cancellation.Item.Location.SaleCenterName}/{cancellation.Item.Location.SaleLocationName}" : "";

        public override bool ShowPreparationOrderId => Parameters.ShowPreparationOrderId;

        public override bool ShowFreeLines => Parameters.ShowFreeLines;
        public override string ShowFreeLinesText => Parameters.ShowFreeLinesText;

        public override bool ShowMajorGroups => Parameters.ShowMajorGroups;

        /// <summary>
        /// Companions and the VAT detail stay hidden whenever prices are hidden, whatever their own
        /// flag says.
        /// </summary>
        public override bool ShowTableCompanions => Parameters.ShowTableCompanions && !Parameters.HidePrices;

        public override bool ShowTicketId => Parameters.ShowTicketId;

        public override bool ShowDocumentLocation => Parameters.ShowDocumentLocation;

        public override bool ShowTicketLineNotes => Parameters.ShowTicketLineNotes;

        /// <summary>
        /// Nothing is prepaid or pending on a cancellation, and ShowPendingAmount below keeps the
        /// pending section hidden.
        /// </summary>
        public override decimal TotalPrePaidAmount => decimal.Zero;

        public override bool ShowPendingAmount => false;

        public override DateTime? DeliveryDate => null;

        /// <summary>
        /// The not-paid marker still follows Parameters, even though HasBeenPaid is always false
        /// here.
        /// </summary>
        public override bool ShowTicketNotPaid => Parameters.ShowTicketNotPaid;

        public override string CardTransactionData => string.Empty;

        public override string LoyaltyInfoData => string.Empty;

        public override DocumentExternalInfo DocumentExternalInfo => null;

        public override string Notes => string.Empty;

        public override bool ShowMenuLines => Parameters.ShowMenuLines;

        /// <summary>
        /// This is the same condition the constructor passes to CreateLines, so line prices and the
        /// price summary appear or hide together.
        /// </summary>
        public override bool ShowPriceInformation => !Parameters.HidePrices;

        public override decimal PendingAmount => decimal.Zero;
        
        public override bool HasBeenPaid => false;

        protected override DocumentLinePrintData[] GetLines()
        {
            return lines;
        }

        /// <summary>
        /// A new AmountPrintData is built on each read from the ticket's amount, with ShowVatCode
        /// passed through.
        /// </summary>
        public override AmountPrintData Amount => new AmountPrintData(cancellation.Item.Amount, Parameters.ShowVatCode);

        public override PaymentPrintData[] Payments => Array.Empty<PaymentPrintData>();

        public override DateTime BusinessDay => cancellation.Item.BusinessDay;

        public override int? TableCompanions => cancellation.Item.TableCompanions;

        public override bool ApplySurcharge => cancellation.Item.ApplySurcharge;

        public override MajorGroupInTicketPrintData[] MajorGroups => majorGroups;

        /// <summary>
        /// The price list shows only when the ticket's UsePriceList is something other than
        /// FromSaleCenter. Delivery notes, by contrast, always show it.
        /// </summary>
        public override bool ShowPriceList => cancellation.Item.UsePriceList != CALVILIO.POS.Common.Ordering.UsePriceList.FromSaleCenter;

        public override PriceList PriceList => cancellation.Item.PriceList;


        /// <summary>
        /// The ticket id is shown only when ShowTicketId is set; otherwise the localized
        /// open-ticket marker takes its place.
        /// </summary>
        public override string FullSerialNumber => Parameters.ShowTicketId ? cancellation.Item.TicketId.ToString() 
                                                                           : Localize.Text(LanguageCode, Res.Msg.MSG_OPEN_TICKET_ID_INDICATOR);

        /// <summary>
        /// Both amounts are zero because Payments is always empty.
        /// </summary>
        public override decimal ChangeAmount => decimal.Zero;
        public override decimal PaidAmount => decimal.Zero;

        /// <summary>
        /// Stamped with the current time on each read, not a stored date, so two reads can differ.
        /// </summary>
        public override string Date => FormatDateTime(SystemTime.Now());

        /// <summary>
        /// This uses the same HidePrices rule as ShowTableCompanions, so hiding prices also drops
        /// the VAT breakdown.
        /// </summary>
        public override bool ShowVatDetail => Parameters.ShowVatDetail && !Parameters.HidePrices;

        public override DeliveryNoteSummaryLinePrintData[] DeliveryNotes => Array.Empty<DeliveryNoteSummaryLinePrintData>();

        public override bool ShowSuggestedTip => false;

        public override bool ShowFixedTip => false;

        public override FixedTipPrintData FixedTip => null;

        public override SuggestedTipPrintData[] SuggestedTips => Array.Empty<SuggestedTipPrintData>();
        /// <summary>
        /// Deliberately empty: printing a cancellation changes no state, and IsCopy is always
        /// false.
        /// </summary>
        public override void Printed()
        {
        }


        protected override bool IsCopy()
        {
            return false;
        }
    }
}
