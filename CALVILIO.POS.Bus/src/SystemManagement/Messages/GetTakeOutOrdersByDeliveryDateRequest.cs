/*
 * Request message with a delivery date plus arrays of sales order types and delivery statuses.
 */
using System;
using PosCommonOrdering = CALVILIO.POS.Common.Ordering;
using PosCommonRestaurant = CALVILIO.POS.Common.Restaurant;
using PosMessages = CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class GetTakeOutOrdersByDeliveryDateRequest : PosMessages.AbstractMessage
    {
        public GetTakeOutOrdersByDeliveryDateRequest()
        {
            // default values
            DeliveryDate = DateTime.MinValue;
            // DeliveryDate starts at DateTime.MinValue, and both Types and Statuses start as empty
            // arrays; this message leaves it to the receiver to decide what an empty array means.
            Types = new PosCommonOrdering.SalesOrderType[0];
            Statuses = new PosCommonRestaurant.DeliveryStatus[0];
        }

        public DateTime DeliveryDate { get; set; }
        public PosCommonOrdering.SalesOrderType[] Types { get; set; }
        public PosCommonRestaurant.DeliveryStatus[] Statuses { get; set; }
    }
}
