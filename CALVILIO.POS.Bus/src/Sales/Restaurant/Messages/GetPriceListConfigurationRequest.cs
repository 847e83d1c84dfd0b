/*
 * Request for the price list configuration. It adds no fields to AbstractMessage.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetPriceListConfigurationRequest : AbstractMessage
    {
        public GetPriceListConfigurationRequest()
        {
        }
    }
}
