/*
 * Asks for the products of one warehouse to export for inventory in a chosen format, CSV by
 * default. The response returns them as ProductToExportDTO entries.
 */
using ProtoBuf;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    #region GetProductsToExportForInventoryRequest
    [ProtoContract]
    public class GetProductsToExportForInventoryRequest : AbstractMessage
    {
        public GetProductsToExportForInventoryRequest()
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

    #region GetProductsToExportForInventoryResponse
    [ProtoContract]
    public class GetProductsToExportForInventoryResponse : AbstractMessage
    {
        public GetProductsToExportForInventoryResponse()
            : base()
        {
            // The response holds DTO entries rather than formatted output; the format appears only
            // in the request. The array starts empty, so it is not null.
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
