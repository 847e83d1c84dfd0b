/*
 * Submits one invoice through TicketBAI and returns a SubmitResult.
 */
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.TBAI;

public interface ITicketBAIDataSubmitter
{
    SubmitResult Submit(Invoice invoice);
}
