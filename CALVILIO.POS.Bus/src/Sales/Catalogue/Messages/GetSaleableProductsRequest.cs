/*
 * Request for the saleable products of one product group, priced against PriceListId. The group
 * type says which kind of grouping ProductGroupId refers to.
 */
using CALVILIO.POS.Bus.Common.Messages;
using ProtoBuf;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Catalogue.Messages
{
    [ProtoContract]
    public class GetSaleableProductsRequest : AbstractMessage
    {
        public GetSaleableProductsRequest()
        {
            // Defaults to the Family grouping, with both ids at 0 until the sender sets them.
            ProductGroupType = ProductGroupType.Family;
            PriceListId = 0;
            ProductGroupId = 0;
        }

        [ProtoMember(1)]
        public ProductGroupType ProductGroupType { get; set; }

        [ProtoMember(2)]
        public int PriceListId { get; set; }

        [ProtoMember(3)]
        public int ProductGroupId { get; set; }
    }
};
