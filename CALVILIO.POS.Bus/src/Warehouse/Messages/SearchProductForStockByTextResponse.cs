/*
 * Returns ProductForStockControlSearchDTO items in Products.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductForStockByTextResponse : AbstractMessage
    {
        #region Properties

        public ProductForStockControlSearchDTO[] Products { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Array.Empty returns one cached empty array per element type, so fresh responses share
        /// that instance instead of allocating a new one.
        /// </summary>
        public SearchProductForStockByTextResponse()
        {
            Products = Array.Empty<Warehouse.DTOs.ProductForStockControlSearchDTO>();
        }

        #endregion
    }
}
