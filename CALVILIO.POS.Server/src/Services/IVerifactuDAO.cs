/*
 * Read access for Verifactu chains, the invoices of one chain within a date range, and a flag for
 * detected issues.
 */
using CALVILIO.POS.Bus.Verifactu.DTOs;

namespace CALVILIO.POS.Server.Services;

public interface IVerifactuDAO
{
    public IList<VerifactuChainDTO> GetAllChains();
    /// <summary>
    /// A chain is selected by both its SIF settings id and its workplace id.
    /// </summary>
    public IEnumerable<VerifactuInvoiceInListDTO> FindByVerifactuChain(DateTime from, DateTime to, int sifSettingsId, int workplaceId);
    public bool HasVerifactuIssuesDetected();
}
