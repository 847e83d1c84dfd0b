/*
 * Request for the VAT list. It adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetVatsRequest : AbstractMessage
    {
        public GetVatsRequest()
        {
        }
    }
}
