/*
 * Request and response pair for the web print result of a sales order. The request carries the
 * order id with Filename and ContentReplacement strings that start empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderWebPrintResultRequest : AbstractMessage
    {
        public GetSalesOrderWebPrintResultRequest()
        {
            SaleOrderId = 0;
            Filename = string.Empty;
            ContentReplacement = string.Empty;
        }

        public int SaleOrderId { get; set; }

        public string Filename { get; set; }

        public string ContentReplacement { get; set; }
    }

    [TypeScriptMessage]
    public class GetSalesOrderWebPrintResultResponse : AbstractMessage
    {
        public GetSalesOrderWebPrintResultResponse()
        {
            // Result starts as null, so readers must check it before use.
            Result = null;
        }

        public WebPrintResultDTO Result { get; set; }
    }
}
