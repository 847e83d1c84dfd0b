/*
 * Refunds the delivery payment of a SalesOrder, given its origin PosBase.
 */
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Ordering;

namespace CALVILIO.POS.Server.Services;

public interface IRefundDeliveryPaymentService
{
    void Refund(PosBase originPos, SalesOrder salesOrder);
}
