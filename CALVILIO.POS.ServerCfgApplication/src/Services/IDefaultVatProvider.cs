/*
 * Supplies the VAT records to use by default as a sequence.
 */
using CALVILIO.POS.Domain.Accounting;
using System.Collections.Generic;

namespace CALVILIO.POS.ServerCfgApplication.Services
{
    public interface IDefaultVatProvider
    {
        IEnumerable<Vat> GetDefaultVats();
    }
}
