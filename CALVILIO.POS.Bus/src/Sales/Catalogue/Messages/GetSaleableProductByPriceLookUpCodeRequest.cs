/*
 * Request that looks up one saleable product by its price look-up code, priced against the given
 * price list id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [ProtoContract]
    public class GetSaleableProductByPriceLookUpCodeRequest : AbstractMessage
    {
        public GetSaleableProductByPriceLookUpCodeRequest()
        {
            // Both fields start as an empty string and 0, never null, until the sender fills them
            // in.
            PriceLookUpCode = string.Empty;
            PriceListId = 0;
        }

        [ProtoMember(1)]
        public string PriceLookUpCode { get; set; }

        [ProtoMember(2)]
        public int PriceListId { get; set; }
    }
};
