/*
 * Reply listing the saleable products that matched a text search; it has the same shape as the
 * group reply.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [ProtoContract]
    public class GetSaleableProductsByTextResponse : AbstractMessage
    {
        public GetSaleableProductsByTextResponse()
        {
            // Empty array rather than null when no products are set.
            Products = new ProductForSaleDTO[0];
        }

        [ProtoMember(1)]
        public ProductForSaleDTO[] Products { get; set; }
    }
};
