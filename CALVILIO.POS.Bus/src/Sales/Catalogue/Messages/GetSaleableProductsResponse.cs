/*
 * Reply listing the saleable products for a product group request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [ProtoContract]
    public class GetSaleableProductsResponse : AbstractMessage
    {
        public GetSaleableProductsResponse()
        {
            // Starts as an empty array rather than null, so a reply with no products still gives
            // readers an array to loop over.
            Products = new ProductForSaleDTO[0];
        }

        [ProtoMember(1)]
        public ProductForSaleDTO[] Products { get; set; }
    }
};
