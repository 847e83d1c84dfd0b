/*
 * Returns ProductForPurchaseSearchDTO items in Products, starting with the cached Array.Empty
 * instance, so an empty reply needs no new array and is not null on creation.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common;
using System;

namespace CALVILIO.POS.Bus.Warehouse.Messages
{
    [TypeScriptMessage]
    public class SearchProductsForPurchaseByTextResponse : AbstractMessage
    {
        #region Properties

        public ProductForPurchaseSearchDTO[] Products { get; set; }

        #endregion

        #region Constructors

        public SearchProductsForPurchaseByTextResponse()
        {
            Products = Array.Empty<Warehouse.DTOs.ProductForPurchaseSearchDTO>();
        }

        #endregion
    }
}
