/*
 * Pairs a product id with its cost price for transfer over the bus; both members default to zero.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.Warehouse.DTOs
{
    [ProtoContract]
    public class CostPriceDTO
    {
        public CostPriceDTO()
        {
            ProductId = 0;
            CostPrice = 0;
        }

        [ProtoMember(1)]
        public int ProductId { get; set; }

        [ProtoMember(2)]
        public decimal CostPrice { get; set; }
    }
}
