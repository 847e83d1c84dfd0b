/*
 * Returns ProductDetailsForStockControlSearchDTO items, the details counterpart of the element
 * type in SearchProductForStockByTextResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsDetailsForStockByTextResponse : AbstractMessage
    {
        #region Properties

        public ProductDetailsForStockControlSearchDTO[] Products { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Starts with the shared Array.Empty array for this element type, so an empty reply needs
        /// no new array.
        /// </summary>
        public SearchProductsDetailsForStockByTextResponse()
        {
            Products = Array.Empty<Warehouse.DTOs.ProductDetailsForStockControlSearchDTO>();
        }

        #endregion
    }
}
