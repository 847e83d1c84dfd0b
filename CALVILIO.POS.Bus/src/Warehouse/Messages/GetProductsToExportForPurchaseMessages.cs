/*
 * Has the same members, tags and defaults as the inventory export messages, but for purchase. It
 * carries a warehouse id and a format, CSV by default, and is answered with ProductToExportDTO
 * entries.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region GetProductsToExportForPurchaseRequest
    [ProtoContract]
    public class GetProductsToExportForPurchaseRequest : AbstractMessage
    {
        public GetProductsToExportForPurchaseRequest()
            : base()
        {
            // Zero is the unset warehouse id.
            WarehouseId = 0;
            // A request that never sets Format asks for CSV.
            Format = CALVILIO.POS.Common.Warehouse.ProductExportFormat.Csv;
        }

        #region WarehouseId
        [ProtoMember(1)]
        public int WarehouseId
        {
            get;
            set;
        }
        #endregion

        #region Format
        [ProtoMember(2)]
        public CALVILIO.POS.Common.Warehouse.ProductExportFormat Format
        {
            get;
            set;
        }
        #endregion
    }
	#endregion

    #region GetProductsToExportForPurchaseResponse
    [ProtoContract]
    public class GetProductsToExportForPurchaseResponse : AbstractMessage
    {
        public GetProductsToExportForPurchaseResponse()
            : base()
        {
            // The array starts empty, so a reply with no products reads as empty rather than null.
            this.Products = new ProductToExportDTO[0];
        }

        #region Products
        [ProtoMember(1)]
        public ProductToExportDTO[] Products
        {
            get;
            set;
        }
        #endregion
    }
    #endregion
}
