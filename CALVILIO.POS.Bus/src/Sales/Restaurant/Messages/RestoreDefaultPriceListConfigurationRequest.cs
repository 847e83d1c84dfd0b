/*
 * Request with no fields of its own, asking for the default price list configuration to be
 * restored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class RestoreDefaultPriceListConfigurationRequest : AbstractMessage
    {
        public RestoreDefaultPriceListConfigurationRequest()
        {
        }
    }
};
