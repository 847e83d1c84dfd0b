/*
 * A request with no fields of its own asks for products used in serial-number tracking. The
 * response returns them as ProductForTraceabilityDTO entries.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region FindProductsForSerialNumbersRequest
    [ProtoContract]
    public class FindProductsForSerialNumbersRequest : AbstractMessage
    {
        public FindProductsForSerialNumbersRequest()
            : base()
        {
        }
    }
    #endregion

    #region FindProductsForSerialNumbersResponse
    [ProtoContract]
    public class FindProductsForSerialNumbersResponse : AbstractMessage
    {
        public FindProductsForSerialNumbersResponse()
            : base()
        {
            // Uses the same DTO as the lot lookup, so both lookups return products in one shape.
            // The array starts empty rather than null.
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
