/*
 * Sends recipe items so they can be priced together. Items starts as an empty array rather than
 * null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class GetRecipeCostPriceRequest : AbstractMessage
    {
        public GetRecipeCostPriceRequest()
        {
            Items = new RecipeItemDTO[0];
        }

        [ProtoMember(1)]
        public RecipeItemDTO[] Items { get; set; }
    }
}
