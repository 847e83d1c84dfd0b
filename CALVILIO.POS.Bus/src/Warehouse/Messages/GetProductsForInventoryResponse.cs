/*
 * Returns the products for inventory work. The array starts empty, so a reply with no products is
 * empty, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [ProtoContract]
    public class GetProductsForInventoryResponse : AbstractMessage
    {
        public GetProductsForInventoryResponse()
        {
            Products = new ProductForInventoryDTO[0];
        }

        [ProtoMember(1)]
        public ProductForInventoryDTO[] Products { get; set; }
    }
}
