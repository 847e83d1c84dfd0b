/*
 * Identifies one ordered product variant over the bus by product, size and color ids, each
 * defaulting to zero.
 */
using ProtoBuf;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    [ProtoContract]
    public class OrderedProductDTO
    {
        public OrderedProductDTO()
        {
            ProductId = 0;
            SizeId = 0;
            ColorId = 0;
        }

        [ProtoMember(1)]
        public int ProductId { get; set; }

        [ProtoMember(2)]
        public int SizeId { get; set; }

        [ProtoMember(3)]
        public int ColorId { get; set; }
    }
}
