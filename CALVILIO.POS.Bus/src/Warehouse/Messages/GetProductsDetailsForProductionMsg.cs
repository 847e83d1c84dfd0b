/*
 * Request and response for fetching product details for production in one warehouse. The request
 * names the warehouse id, and the response returns an array of ProductDetailsForProductionDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class GetProductsDetailsForProductionRequest : AbstractMessage
    {
        #region Constructors

        public GetProductsDetailsForProductionRequest()
        {
            // Defaults to 0 until the caller sets the warehouse.
            WarehouseId = 0;
        }

        #endregion

        #region Members

        public int WarehouseId { get; set; }

        #endregion
    }

    [TypeScriptMessage]
    public class GetProductsDetailsForProductionResponse : AbstractMessage
    {
        #region Constructors

        public GetProductsDetailsForProductionResponse()
        {
            // Starts empty rather than null.
            Products = new ProductDetailsForProductionDTO[] { };
        }

        #endregion

        #region Members

        public ProductDetailsForProductionDTO[] Products { get; set; }

        #endregion
    }
}
