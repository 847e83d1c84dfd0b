/*
 * Request and response pair that turns product labels into a CSV format. The request is marked
 * IsBlocking and carries a ProductLabelDTO array that starts empty. The response carries a
 * CsvLabelsFormatDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class PrintLabelsToCsvFormatRequest : AbstractMessage
{
    public PrintLabelsToCsvFormatRequest()
    {
        Labels = new ProductLabelDTO[0];
    }

    public ProductLabelDTO[] Labels { get; set; }
}

[TypeScriptMessage]
public class PrintLabelsToCsvFormatResponse : AbstractMessage
{
    public PrintLabelsToCsvFormatResponse()
    {
        Format = new CsvLabelsFormatDTO();
    }

    public CsvLabelsFormatDTO Format { get; set; }
}
