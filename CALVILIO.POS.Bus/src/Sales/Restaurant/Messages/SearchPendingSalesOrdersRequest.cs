/*
 * Search for pending sales orders by text and by a set of sales order types.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Ordering;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class SearchPendingSalesOrdersRequest : AbstractMessage
    {
        /// <summary>
        /// Sets both filters to empty: Types as a shared empty array and SearchText as an empty
        /// string, so neither filter is null.
        /// </summary>
        public SearchPendingSalesOrdersRequest()
        {
            Types = Array.Empty<SalesOrderType>();
            SearchText = String.Empty;
        }

        public string SearchText { get; set; }

        public SalesOrderType[] Types { get; set; }
    }
}
