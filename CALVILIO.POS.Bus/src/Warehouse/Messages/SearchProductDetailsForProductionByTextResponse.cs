/*
 * Returns ProductDetailsForProductionDTO items in Products. The constructor uses new T[0], unlike
 * the stock and purchase search responses that use Array.Empty, but either way a fresh reply holds
 * zero elements.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductDetailsForProductionByTextResponse : AbstractMessage
    {
        #region Properties

        public ProductDetailsForProductionDTO[] Products { get; set; }

        #endregion

        #region Constructors

        public SearchProductDetailsForProductionByTextResponse()
        {
            Products = new ProductDetailsForProductionDTO[0];
        }

        #endregion
    }
}
