/*
 * Exports prices to Excel bytes for chosen family and category ids and imports them back; both
 * directions depend on whether sale formats are enabled.
 */
namespace CALVILIO.POS.Server.Services;

using Domain.Catalogue;

public interface IExcelPriceIntegrationService
{
    byte[] ExportToExcel(bool saleFormatsModuleIsEnabled, int[] familyIds, int[] categoryIds);

    void ImportFromExcel(byte[] fileData, bool saleFormatsModuleIsEnabled);
}
