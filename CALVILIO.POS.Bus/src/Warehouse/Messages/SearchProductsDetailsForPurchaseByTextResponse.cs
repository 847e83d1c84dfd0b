/*
 * Returns ProductDetailsForPurchaseSearchDTO items in Products.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsDetailsForPurchaseByTextResponse : AbstractMessage
    {
        #region Properties

        public ProductDetailsForPurchaseSearchDTO[] Products { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// Uses the cached Array.Empty instance, so an unfilled reply has zero elements and shares
        /// that array with other empty replies of the same element type.
        /// </summary>
        public SearchProductsDetailsForPurchaseByTextResponse()
        {
            Products = Array.Empty<Warehouse.DTOs.ProductDetailsForPurchaseSearchDTO>();
        }

        #endregion
    }
}
