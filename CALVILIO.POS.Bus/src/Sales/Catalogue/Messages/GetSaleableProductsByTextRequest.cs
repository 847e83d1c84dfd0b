/*
 * Request for saleable products matching free text, priced against the given price list id. Both
 * fields start empty or 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [ProtoContract]
    public class GetSaleableProductsByTextRequest : AbstractMessage
    {
        public GetSaleableProductsByTextRequest()
        {
           Text = string.Empty;
           PriceListId = 0;
        }

        [ProtoMember(1)]
        public string Text { get; set; }

        [ProtoMember(2)]
        public int PriceListId { get; set; }
    }
};
