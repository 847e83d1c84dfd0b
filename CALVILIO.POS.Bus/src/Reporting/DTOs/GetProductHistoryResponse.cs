/*
 * A response message carrying ProductHistoryDTO rows; History starts as an empty array rather than
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    [TypeScriptMessage]
    public class GetProductHistoryResponse: AbstractMessage
    {
        public GetProductHistoryResponse()
        {
            History = new ProductHistoryDTO[0];
        }

        public ProductHistoryDTO[] History { get; set; }
    }
}
