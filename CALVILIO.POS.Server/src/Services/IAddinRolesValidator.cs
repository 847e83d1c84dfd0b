/*
 * Checks a sale format being edited against one addin role, chosen by index, and returns a
 * Notification.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.Common.Validation;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;

    public interface IAddinRolesValidator
    {
        Notification Validate(SaleFormatForEditionDTO saleFormat, int addinRoleIndex);
    }
}
