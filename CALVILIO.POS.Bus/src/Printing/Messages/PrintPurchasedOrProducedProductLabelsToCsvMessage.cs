/*
 * Request and response pair that turns labels for purchased or produced products into a CSV
 * format. The request is marked IsBlocking and carries the labels, a price list id and an optional
 * alternative price list id that starts null. The response starts with a new CsvLabelsFormatDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class PrintPurchasedOrProducedProductLabelsToCsvRequest : AbstractMessage
{
    public PrintPurchasedOrProducedProductLabelsToCsvRequest()
    {
        Labels = new PurchasedOrProducedProductLabelDTO[0];
        PriceListId = 0;
        AlternativePriceListId = null;
    }

    public PurchasedOrProducedProductLabelDTO[] Labels { get; set; }

    public int PriceListId { get; set; }

    public int? AlternativePriceListId { get; set; }
}

[TypeScriptMessage]
public class PrintPurchasedOrProducedProductLabelsToCsvResponse : AbstractMessage
{
    public PrintPurchasedOrProducedProductLabelsToCsvResponse()
    {
        Format = new CsvLabelsFormatDTO();
    }

    public CsvLabelsFormatDTO Format { get; set; }
}
