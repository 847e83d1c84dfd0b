/*
 * Synchronizes an existing CategoryDataSheet with an edited category data sheet DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services
{
    public interface ICategoryDataSheetService
    {
        void Synchronize(CategoryDataSheetForEditionDTO newDataSheet, CategoryDataSheet existingDataSheet);
    }
}
