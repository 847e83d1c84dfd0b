/*
 * Keeps a balance per workplace and user. Invoice and refund creation, invoice payment changes
 * with the original last payments, and delivery person reassignment on a SalesOrder are
 * registered. Raw deltas can be applied directly, and GetBalance reads the balance back.
 */
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Domain.Services
{
    public interface IDeliveryPersonBalanceService
    {
        void RegisterInvoiceCreated(Invoice invoice);

        void RegisterRefundCreated(Invoice invoice);

        void RegisterInvoicePaymentChanged(Invoice invoice, DocumentPayment[] originalLastPayments);

        void RegisterDeliveryPersonChanged(SalesOrder order, User oldDeliveryPerson, User newDeliveryPerson);

        void RegisterBalanceDelta(Workplace workplace, User user, decimal deltaAmount);

        decimal GetBalance(Workplace workplace, User user);
    }
}
