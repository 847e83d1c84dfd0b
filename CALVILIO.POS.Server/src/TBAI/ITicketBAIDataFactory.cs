using CALVILIO.POS.Domain.Documents;

namespace CALVILIO.POS.Server.TBAI;

/// <summary>
/// Only the invoice is passed, so the fiscal settings are resolved by the implementation.
/// </summary>
public interface ITicketBAIDataFactory
{
    /// <summary>
    /// Creates a new instance of TicketBAIData based on a given invoice, the fiscal settings and the ticketbai custom overriden settings
    /// </summary>
    /// <param name="invoice">The A or R invoice that will be sent using ticketbai</param>
    /// <returns>The ticketbai data to send to customer cloud</returns>
    TicketBAIData Create(Invoice invoice);
}
