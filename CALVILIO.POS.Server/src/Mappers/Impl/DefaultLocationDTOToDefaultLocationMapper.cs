/*
 * Builds a domain default location from its DTO, returning null when the DTO is missing or its
 * sale center id is 0 rather than constructing a location.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DefaultLocationDTOToDefaultLocationMapper : IMapper<DefaultLocationDTO, DefaultLocation>
    {
        public DefaultLocation Map(DefaultLocationDTO source)
        {
            if (source == null || source.SaleCenterId == 0)
            {
                return null;
            }
            
            return new DefaultLocation(source.SaleCenterId, source.SaleCenterName, source.SaleLocationName);
        }
    }
}
