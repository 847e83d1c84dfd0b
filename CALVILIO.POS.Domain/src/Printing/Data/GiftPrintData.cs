/*
 * Supplies the print data for an invoice's gift ticket. The selected lines are printed, while
 * prices, payments, tips, pending amounts, customer details and QR extras are switched off or
 * returned empty. Serial number, POS name, user, customer and business day come straight from the
 * invoice. Several show-toggles pass through from the base class's Parameters. Lines are built
 * once in the constructor, and Printed does nothing, so printing records no state here.
 */
using CALVILIO.POS.Common;
using static CALVILIO.POS.Common.BarcodeEncoder;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Printing.Data;

public class GiftPrintData : DocumentPrintData
{
    private readonly Invoice invoice;
    private readonly DocumentLinePrintData[] lines;

    public GiftPrintData(
        Invoice invoice,
        TicketLine[] linesToInclude,
        PrintTemplate printTemplate,
        bool isForTraining,
        Func<TicketLine, int> getLineOrder,
        Func<BuyerCustomer?, string?> getCustomerPhone,
        IEnumerable<SaleFormatPrintDetail> printDetails,
        QRPrintData documentGlobalIdData) : base(printTemplate, isForTraining, getLineOrder, getCustomerPhone, printDetails, documentGlobalIdData)
    {
        this.invoice = invoice;
        // Built once from the caller's chosen lines. GetLines returns this same array, so lines
        // added to the invoice afterwards do not appear.
        lines = CreateLines(linesToInclude, false);
    }

    /// <summary>
    /// Null when the invoice's first item is not a Ticket. The price-list and ticket-id properties
    /// below depend on it.
    /// </summary>
    private Ticket? SingleTicket => invoice.Items.First() as Ticket;
    public override TicketBAIPrintData TicketBAIData => TicketBAIPrintData.Null;
    public override VerifactuPrintData VerifactuData => VerifactuPrintData.Null;

    public override int Id => invoice.Id;

    public override string DocumentType => Localize.Text(LanguageCode, Msg.MSG_GIFT_TICKET_PRINT_DESCRIPTION);

    public override EntityType BarcodeIdType => EntityType.GiftInvoice;

    public override bool ShowPreparationOrderId => false;

    public override bool ShowFreeLines => false;

    public override string ShowFreeLinesText => Parameters.ShowFreeLinesText;

    public override bool ShowMajorGroups => false;

    public override decimal TotalPrePaidAmount => decimal.Zero;

    public override bool ShowPendingAmount => false;

    public override DateTime? DeliveryDate => null;

    public override string CardTransactionData => String.Empty;

    public override QRPrintData CreateInvoiceData => QRPrintData.Null;

    public override QRPrintData ScanAndPayData => QRPrintData.Null;

    public override string LoyaltyInfoData => string.Empty;

    public override DocumentExternalInfo DocumentExternalInfo => null;

    public override bool ShowTableCompanions => false;

    public override bool ShowCustomerDetail => false;

    public override bool ShowTicketId => Parameters.ShowTicketId;

    public override bool ShowDocumentLocation => Parameters.ShowDocumentLocation;

    public override bool ShowTicketLineNotes => Parameters.ShowTicketLineNotes;

    public override bool ShowTicketNotPaid => Parameters.ShowTicketNotPaid;

    public override string Notes => "";

    public override bool ShowMenuLines => Parameters.ShowMenuLines;

    public override bool ShowPriceInformation => false;

    public override decimal PendingAmount => decimal.Zero;

    public override DeliveryNoteSummaryLinePrintData[] DeliveryNotes => Enumerable.Empty<DeliveryNoteSummaryLinePrintData>().ToArray();

    public override bool ShowSuggestedTip => false;
    public override bool ShowFixedTip => false;
    /// <summary>
    /// Tip data is null or empty here, matching ShowFixedTip and ShowSuggestedTip being false.
    /// </summary>
    public override FixedTipPrintData FixedTip => null;
    public override SuggestedTipPrintData[] SuggestedTips => Array.Empty<SuggestedTipPrintData>();

    public override string PreparationNumber => String.Empty;

    protected override string GetUserName() => invoice.User.Name;

    public override SerialNumber SerialNumber => invoice.SerialNumber;

    public override string PosName => invoice.Pos.Name;

    public override BuyerCustomer Customer => invoice.Customer;

    /// <summary>
    /// Reported as paid while PaidAmount, PendingAmount and Payments are zero or empty, so no
    /// amount due is printed.
    /// </summary>
    public override bool HasBeenPaid => true;

    protected override DocumentLinePrintData[] GetLines() => lines;

    public override AmountPrintData Amount => new AmountPrintData(invoice.Amount, Parameters.ShowVatCode);

    public override PaymentPrintData[] Payments => Enumerable.Empty<PaymentPrintData>().ToArray();

    public override int? TableCompanions => null;

    public override decimal PaidAmount => decimal.Zero;

    public override DateTime BusinessDay => invoice.BusinessDay;

    public override bool ApplySurcharge => invoice.ApplySurcharge;

    public override MajorGroupInTicketPrintData[] MajorGroups => Enumerable.Empty<MajorGroupInTicketPrintData>().ToArray();

    /// <summary>
    /// True only when there is a Ticket whose price list does not come from the sale center. A null
    /// SingleTicket fails the pattern and yields false.
    /// </summary>
    public override bool ShowPriceList => SingleTicket is { UsePriceList: not CALVILIO.POS.Common.Ordering.UsePriceList.FromSaleCenter };

    public override PriceList? PriceList => SingleTicket?.PriceList;

    public override string FullSerialNumber
    {
        get
        {
            // Example: ticket 12 with series A and number 34 prints as 12/A-34 when ShowTicketId
            // is on, and as A-34 otherwise.
            if (Parameters.ShowTicketId && SingleTicket is not null) return $"{SingleTicket.Id}/{invoice.SerialNumber.SerieName}-{invoice.SerialNumber.Number}";
            return $"{invoice.SerialNumber.SerieName}-{invoice.SerialNumber.Number}";
        }
    }

    public override string LocationDescription
    {
        get
        {
            if (!ShowDocumentLocation) return "";
            // The POS name is used as the location text.
            return invoice.Pos.Name;
        }
    }

    public override decimal ChangeAmount => decimal.Zero;

    public override string Date
    {
        get
        {
            // Non-basic invoice types show only the business day as a short date. Basic ones show
            // the creation date through the base class's FormatDateTime.
            if (!invoice.Type.IsBasic()) return invoice.BusinessDay.ToString("d");
            return FormatDateTime(invoice.CreationDate);
        }
    }

    public override bool ShowVatDetail => false;

    /// <summary>
    /// Left empty, so nothing is recorded when a gift ticket is printed.
    /// </summary>
    public override void Printed()
    {
    }

    protected override bool IsCopy() => false;
}
