/*
 * Returns one decimal cost price for the recipe items sent, which is zero until set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class GetRecipeCostPriceResponse : AbstractMessage
    {
        public GetRecipeCostPriceResponse()
        {
            CostPrice = 0;
        }

        [ProtoMember(1)]
        public decimal CostPrice { get; set; }
    }
}
