/*
 * Request and response pair for the email options of a sales order. The request carries the order
 * id, starting at 0, and the response starts with a new DocumentEmailOptionsDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Printing.Messages
{
    [TypeScriptMessage]
    public class GetSalesOrderEmailOptionsRequest : AbstractMessage
    {
        public GetSalesOrderEmailOptionsRequest()
        {
            SalesOrderId = 0;
        }

        public int SalesOrderId { get; set; }
    }

    [TypeScriptMessage]
    public class GetSalesOrderEmailOptionsResponse : AbstractMessage
    {
        public GetSalesOrderEmailOptionsResponse()
        {
            Options = new DocumentEmailOptionsDTO();
        }

        public DocumentEmailOptionsDTO Options { get; set; }
    }
}
