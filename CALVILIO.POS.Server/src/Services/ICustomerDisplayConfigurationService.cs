/*
 * Synchronizes a pos's customer display configuration with the edited pos DTO.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Domain.Restaurant;

    public interface ICustomerDisplayConfigurationService
    {
        void Synchronize(PosForEditionDTO dto, PosBase pos);
    }
}
