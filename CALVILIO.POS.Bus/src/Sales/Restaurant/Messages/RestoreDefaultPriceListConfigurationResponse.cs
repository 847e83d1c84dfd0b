/*
 * Empty reply to a request to restore the default price list configuration.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class RestoreDefaultPriceListConfigurationResponse : AbstractMessage
    {
        public RestoreDefaultPriceListConfigurationResponse()
        {
        }
    }
};
