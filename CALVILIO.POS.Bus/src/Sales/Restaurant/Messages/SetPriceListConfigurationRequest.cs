/*
 * Request to store a price list configuration. Configuration starts as a new default object rather
 * than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class SetPriceListConfigurationRequest : AbstractMessage
    {
        public SetPriceListConfigurationRequest()
        {
            Configuration = new PriceListConfigurationDTO();
        }

        public PriceListConfigurationDTO Configuration { get; set; }
    }
}
