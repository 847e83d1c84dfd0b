/*
 * Two request and response pairs for sales order previews, one direct and one web variant. Each is
 * answered with an array of PrintPreviewDTO that starts empty. The id property is named OrderId in
 * the first request and SaleOrderId in the web request, so callers must set the name that matches
 * the request they send.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderPreviewRequest : AbstractMessage
    {
        public GetSalesOrderPreviewRequest()
        {
            OrderId = 0;
        }

        public int OrderId { get; set; }
    }

    [TypeScriptMessage]
    public class GetSalesOrderPreviewResponse : AbstractMessage
    {
        public GetSalesOrderPreviewResponse()
        {
            Previews = new PrintPreviewDTO[0];
        }

        public PrintPreviewDTO[] Previews { get; set; }
    }

    [TypeScriptMessage]
    public class GetSalesOrderPreviewFromWebRequest : AbstractMessage
    {
        public GetSalesOrderPreviewFromWebRequest()
        {
            SaleOrderId = 0;
        }

        public int SaleOrderId { get; set; }
    }

    [TypeScriptMessage]
    public class GetSalesOrderPreviewFromWebResponse : AbstractMessage
    {
        public GetSalesOrderPreviewFromWebResponse()
        {
            Previews = new PrintPreviewDTO[0];
        }

        public PrintPreviewDTO[] Previews { get; set; }
    }
}
