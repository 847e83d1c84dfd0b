/*
 * Request for the default price list of the point of sale identified by PosId.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [ProtoContract]
    public class GetDefaultPriceListRequest : AbstractMessage
    {
        public GetDefaultPriceListRequest()
        {
            PosId = 0;
        }

        [ProtoMember(1)]
        public int PosId { get; set; }
    }
};
