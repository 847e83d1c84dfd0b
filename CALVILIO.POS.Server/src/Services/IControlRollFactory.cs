/*
 * Renders invoices, with or without totals, into the bytes of a control roll text file.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Domain.Documents;
    using System.Collections.Generic;

    public interface IControlRollFactory
    {
        byte[] CreateForTextFile(IEnumerable<Invoice> invoices, bool includeTotals);
    }
}
