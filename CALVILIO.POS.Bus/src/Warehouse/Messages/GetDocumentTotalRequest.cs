/*
 * Bus request carrying document lines, tax deltas, two flags, a discount percentage and a cash
 * discount; the constructor sets both flags false, both amounts 0 and both arrays empty.
 */
namespace CALVILIO.POS.Bus.Warehouse.Messages;

using CALVILIO.POS.Bus.Common.Messages;
using DTOs;
using CALVILIO.POS.Common;

[TypeScriptMessage]
public class GetDocumentTotalRequest : AbstractMessage
{
    public GetDocumentTotalRequest()
    {
        this.PricesIncludeVat = false;
        this.ApplySurcharge = false;
        this.DiscountPercentage = 0;
        this.CashDiscount = 0;
        this.Lines = [];
        this.TaxDeltas = [];
    }

    public bool PricesIncludeVat { get; set; }
    public bool ApplySurcharge { get; set; }
    public decimal DiscountPercentage { get; set; }
    public decimal CashDiscount { get; set; }
    public DocumentLineDTO[] Lines { get; set; }
    public TaxDeltaDTO[] TaxDeltas { get; set; }
}
