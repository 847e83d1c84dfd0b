/*
 * Reply listing pending sales orders found by a search. Orders starts as a shared empty array, so
 * no match gives an empty array.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class SearchPendingSalesOrdersResponse : AbstractMessage
    {
        public SearchPendingSalesOrdersResponse()
        {
            Orders = Array.Empty<SalesOrderDTO>();
        }

        public SalesOrderDTO[] Orders { get; set; }
    }
}
