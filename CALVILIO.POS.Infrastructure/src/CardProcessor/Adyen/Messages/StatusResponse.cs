/*
 * Envelope for a transaction-status reply whose StatusSaleToPOIResponse body is created in the
 * constructor.
 */
using CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages.Common;

namespace CALVILIO.POS.Infrastructure.CardProcessor.Adyen.Messages;

public class StatusResponse
{
    public StatusSaleToPOIResponse SaleToPOIResponse;

    public StatusResponse()
    {
        SaleToPOIResponse = new StatusSaleToPOIResponse();
    }
}
