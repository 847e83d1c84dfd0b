/*
 * Reads product data sheets, one by id or several by ids, and an int-keyed text dictionary for
 * given product ids.
 */
using System.Collections.Generic;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
    public interface IProductDataSheetProvider
    {
        ProductDataSheetDTO GetDataSheet(int productId);
        ProductDataSheetDTO[] GetDataSheets(int[] productIds);
        IDictionary<int, string> GetTextsFrom(int[] productIds);
    }
}
