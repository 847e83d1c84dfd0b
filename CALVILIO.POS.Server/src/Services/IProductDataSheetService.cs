/*
 * Brings an existing ProductDataSheet in line with a new edition DTO.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Services
{
    public interface IProductDataSheetService
    {
		void Synchronize(ProductDataSheetForEditionDTO newDataSheet, ProductDataSheet existingDataSheet);
    }
}
