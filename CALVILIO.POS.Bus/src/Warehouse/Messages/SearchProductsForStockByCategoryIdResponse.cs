/*
 * Returns ProductForStockControlSearchDTO items, the same element type as
 * SearchProductForStockByTextResponse, so category and text searches yield the same item shape.
 * Products starts as Array.Empty.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsForStockByCategoryIdResponse : AbstractMessage
    {
        #region Properties

        public ProductForStockControlSearchDTO[] Products { get; set; }

        #endregion

        #region Constructors

        public SearchProductsForStockByCategoryIdResponse()
        {
            Products = Array.Empty<Warehouse.DTOs.ProductForStockControlSearchDTO>();
        }

        #endregion
    }
}
