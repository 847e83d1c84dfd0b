/*
 * Reply carrying the price list configuration. It is pre-filled with a new default object, so
 * Configuration is not null when left unset.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetPriceListConfigurationResponse : AbstractMessage
    {
        public GetPriceListConfigurationResponse()
        {
            Configuration = new PriceListConfigurationDTO();
        }

        public PriceListConfigurationDTO Configuration { get; set; }
    }
}
