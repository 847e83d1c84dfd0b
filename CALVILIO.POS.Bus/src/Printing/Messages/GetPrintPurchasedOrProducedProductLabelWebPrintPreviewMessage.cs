/*
 * Request and response pair for a web print preview of labels for purchased or produced products.
 * The request carries the products, a label id, a price list id and an optional alternative price
 * list id, and it is marked IsBlocking. The response starts with a new WebPrintResultDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetPrintPurchasedOrProducedProductLabelWebPrintPreviewRequest : AbstractMessage
{
    public GetPrintPurchasedOrProducedProductLabelWebPrintPreviewRequest()
    {
        Products = new PurchasedOrProducedProductLabelDTO[0];
        LabelId = 0;
        PriceListId = 0;
        // Being int?, this starts as null rather than 0, so it can stay unset while PriceListId
        // always holds a number.
        AlternativePriceListId = null;
    }

    public PurchasedOrProducedProductLabelDTO[] Products { get; set; }

    public int LabelId { get; set; }

    public int PriceListId { get; set; }

    public int? AlternativePriceListId { get; set; }
}

[TypeScriptMessage]
public class GetPrintPurchasedOrProducedProductLabelWebPrintPreviewResponse : AbstractMessage
{
    public GetPrintPurchasedOrProducedProductLabelWebPrintPreviewResponse()
    {
        Result = new WebPrintResultDTO();
    }

    public WebPrintResultDTO Result { get; set; }
}
