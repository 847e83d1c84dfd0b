/*
 * Fetches SaleFormatPrintDetail items for any number of sale format ids, in one language.
 */
using System.Collections.Generic;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Domain.Services
{
    public interface ISaleFormatPrintDetailDAO
    {
        IEnumerable<SaleFormatPrintDetail> GetBySaleFormatIds(string languageCode, params int[] saleFormatIds);
    }
}
