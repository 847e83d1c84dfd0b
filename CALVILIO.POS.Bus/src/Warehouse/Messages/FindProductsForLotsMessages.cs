/*
 * A request with no fields of its own asks for products used in lot tracking. The response returns
 * them as ProductForTraceabilityDTO entries.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region FindProductsForLotsRequest
    [ProtoContract]
    public class FindProductsForLotsRequest : AbstractMessage
    {
        public FindProductsForLotsRequest()
            : base()
        {
        }
    }
    #endregion

    #region FindProductsForLotsResponse
    [ProtoContract]
    public class FindProductsForLotsResponse : AbstractMessage
    {
        public FindProductsForLotsResponse()
            : base()
        {
            // The array starts empty, so a reply with no products reads as empty rather than null.
            this.Products = new ProductForTraceabilityDTO[0];
        }

        #region Products
        [ProtoMember(1)]
        public ProductForTraceabilityDTO[] Products
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
