/*
 * Reply carrying the single saleable product found for a price look-up code request.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [ProtoContract]
    public class GetSaleableProductByPriceLookUpCodeResponse : AbstractMessage
    {
        public GetSaleableProductByPriceLookUpCodeResponse()
        {
            // Product starts as an empty DTO, so readers get a non-null object even if the field
            // is never sent.
            Product = new ProductForSaleDTO();
        }

        [ProtoMember(1)]
        public ProductForSaleDTO Product { get; set; }
    }
};
