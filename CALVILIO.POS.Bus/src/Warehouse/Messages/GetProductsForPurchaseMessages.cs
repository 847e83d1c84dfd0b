/*
 * A request with no fields asks for products for purchase, answered with an array of
 * ProductForPurchaseDTO.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region GetProductsForPurchaseRequest
    [ProtoContract]
    public class GetProductsForPurchaseRequest : AbstractMessage
    {
        public GetProductsForPurchaseRequest()
            : base()
        {
        }
    }
    #endregion

    #region GetProductsForPurchaseResponse
    [ProtoContract]
    public class GetProductsForPurchaseResponse : AbstractMessage
    {
        public GetProductsForPurchaseResponse()
            : base()
        {
            // Starts empty, so Products is not null after construction or when the reply carries
            // no entries.
            this.Products = new ProductForPurchaseDTO[0];
        }

        #region Products
        [ProtoMember(1)]
        public ProductForPurchaseDTO[] Products
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
