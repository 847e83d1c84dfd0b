/*
 * Returns data sheet DTOs for a set of category ids.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Services
{
    public interface ICategoryDataSheetProvider
    {
        CategoryDataSheetDTO[] GetDataSheets(int[] categoryIds);
    }
}
