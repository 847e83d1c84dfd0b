/*
 * Reply listing a customer's recent sales. RecentSales starts as a shared empty array, so an empty
 * result is never null.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Sales.Restaurant.Messages
{
    [TypeScriptMessage]
    public class GetRecentSalesByCustomerResponse : AbstractMessage
    {
        public GetRecentSalesByCustomerResponse()
        {
            RecentSales = Array.Empty<RecentSaleDTO>();
        }

        public RecentSaleDTO[] RecentSales { get; set; }
    }
}
