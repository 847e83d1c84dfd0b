using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Verifactu;

/// <summary>
/// The summary mentions fiscal settings, but only the invoice is passed, so the settings must be
/// reached from it or from the implementation.
/// </summary>
public interface IVerifactuDataFactory
{
    /// <summary>
    /// Creates a new instance of <see cref="VerifactuData"/> based on a given invoice, the fiscal settings and the verifactu custom overriden settings
    /// </summary>
    /// <param name="invoice">The invoice that will be sent using Verifactu</param>
    /// <returns>The Verifactu data to send to customer cloud</returns>
    VerifactuData Create(Invoice invoice);
}
