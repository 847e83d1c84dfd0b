/*
 * Turns a default location into its DTO, copying the sale center id and names and adding the sale
 * center's full name, which is looked up through the sale center repository. A null location maps
 * to null.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Extensions;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class DefaultLocationToDefaultLocationDTOMapper : IMapper<DefaultLocation, DefaultLocationDTO>
    {
        private readonly ISaleCenterRepository saleCenterRepository;
        
        public DefaultLocationToDefaultLocationDTOMapper(ISaleCenterRepository saleCenterRepository)
        {
            this.saleCenterRepository = saleCenterRepository;
        }
        
        public DefaultLocationDTO Map(DefaultLocation source)
        {
            if (source == null)
            {
                return null;
            }

            // When the repository finds no sale center for this id, the full name is set to an
            // empty string rather than null.
            var saleCenter = this.saleCenterRepository.FindById(source.SaleCenterId);
        
            return new DefaultLocationDTO
            {
                SaleCenterId = source.SaleCenterId,
                SaleCenterName = source.SaleCenterName,
                SaleLocationName = source.SaleLocationName,
                SaleCenterFullName = saleCenter != null ? saleCenter.GetFullName() : ""
            };
        }
    }
}
