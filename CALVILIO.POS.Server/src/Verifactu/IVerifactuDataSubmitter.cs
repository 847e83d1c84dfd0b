/*
 * Submits a batch of invoices to Verifactu in one call, with a single combined result.
 */
using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.Verifactu;

public interface IVerifactuDataSubmitter
{
    VerifactuSubmitResult Submit(Invoice[] invoices);
}
