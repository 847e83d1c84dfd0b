/*
 * Acquisition reply body holding a TransactionResponse; no constructor creates it, so it starts
 * null.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class AcquisitionSaleToPOIResponse
{
    public TransactionResponse CardAcquisitionResponse;
}
