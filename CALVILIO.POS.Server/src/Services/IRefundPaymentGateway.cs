/*
 * Picks an optional payment to refund from a list of payments, and refunds a single payment,
 * returning a DocumentPayment.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Server.Services;

public interface IRefundPaymentGateway
{
    Maybe<DocumentPayment> GetPaymentToRefund(IEnumerable<DocumentPayment> payments);  
    DocumentPayment Refund(DocumentPayment payment);
}
