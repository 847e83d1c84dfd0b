/*
 * Refunds card payments of a sales order through every registered refund gateway. Each gateway
 * picks the payment of its own transaction type, and the negated payment it returns is added to
 * the order at the origin POS.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class RefundDeliveryPaymentService : IRefundDeliveryPaymentService
    {
        private readonly IRefundPaymentGateway[] refundGateways;

        public RefundDeliveryPaymentService(IRefundPaymentGateway[] refundGateways)
        {
            this.refundGateways = refundGateways;
        }

        public void Refund(PosBase originPos, SalesOrder salesOrder)
        {
            // Gateways run in array order. A gateway that finds no matching payment adds nothing,
            // and one that finds several throws from SingleOrDefault.
            refundGateways.Each(gateway =>
                                    {
                                        gateway.GetPaymentToRefund(salesOrder.Payments)
                                            .Apply(payment => salesOrder.AddPayments(originPos, gateway.Refund(payment).AsArray()));
                                    });
        }
    }
}
