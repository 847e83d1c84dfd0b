/*
 * Reply to a reversal. The envelope creates its body, but the body's ReversalResponse has no
 * constructor assigning it and starts null.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class ReferencedRefundResponse
{
    public ReferencedRefundSaleToPOIResponse SaleToPOIResponse;

    public ReferencedRefundResponse()
    {
        SaleToPOIResponse = new ReferencedRefundSaleToPOIResponse();
    }
}

public class ReferencedRefundSaleToPOIResponse
{
    public TransactionResponse ReversalResponse;
}
