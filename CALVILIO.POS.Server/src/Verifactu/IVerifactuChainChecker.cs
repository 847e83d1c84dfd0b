/*
 * Reports a chain status string for one Verifactu invoice list entry.
 */
using CALVILIO.POS.Bus.Verifactu.DTOs;

namespace CALVILIO.POS.Server.Verifactu;

public interface IVerifactuChainChecker
{
    string GetChainStatus(VerifactuInvoiceInListDTO invoice);
}
