/*
 * Each test ends a take-away order of three apples with EndTakeAwayOrderOfThreeApples, which
 * returns the order's and the customer's ids, then checks the stored order through raw rows or the
 * delivery-date listing.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using Xunit;

namespace CALVILIO.POS.Server.Tests
{
    /// <summary>
    /// A take-away order as the till takes it, once the workplace has take-away settings that
    /// notify the customer of its states.
    /// </summary>
    public class TakeOutOrderTests : ServerOverHttp
    {
        [Fact]
        public void A_take_away_order_with_notifications_on_is_created_accepted_and_delivered()
        {
            var (orderId, customerId) = EndTakeAwayOrderOfThreeApples(25);
            Send<AcceptSalesOrderResponse>(new AcceptSalesOrderRequest { SalesOrderId = orderId });
            Send<MarkSalesOrderAsDeliveredResponse>(new MarkSalesOrderAsDeliveredRequest { SalesOrderId = orderId });

            // The single stored row is expected to hold the order's type, delivery status and
            // customer id, the enums as integers, joined by |.
            Assert.Equal(new[] { (int)SalesOrderType.TakeAway + "|" + (int)DeliveryStatus.Delivered + "|" + customerId },
                Query("select Type, DeliveryStatus, CustomerId from SalesOrder"));
        }

        [Fact]
        public void Take_out_orders_by_delivery_date_without_types_or_statuses_list_the_orders_of_every_type_and_status()
        {
            var (orderId, _) = EndTakeAwayOrderOfThreeApples(25);

            // Types and Statuses are set to null explicitly; the one order made must still come
            // back.
            var orders = Send<GetTakeOutOrdersByDeliveryDateResponse>(new GetTakeOutOrdersByDeliveryDateRequest { DeliveryDate = DateTime.Today, Types = null, Statuses = null }).SalesOrders;

            Assert.Equal(new[] { orderId }, orders.Select(x => x.Id).ToArray());
        }
    }
}
