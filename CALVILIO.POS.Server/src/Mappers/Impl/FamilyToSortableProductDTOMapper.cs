/*
 * Turns a family into an entry for a sortable product list, using its Id and Name and tagging it
 * with the fixed TypeName "Family" so it can be told apart from other entry kinds.
 */
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class FamilyToSortableProductDTOMapper : CALVILIO.POS.Server.Mappers.IMapper<CALVILIO.POS.Domain.Catalogue.Family, CALVILIO.POS.Bus.SystemManagement.DTOs.SortableProductDTO>
    {
        public SortableProductDTO Map(Domain.Catalogue.Family source)
        {
            var dto = new CALVILIO.POS.Bus.SystemManagement.DTOs.SortableProductDTO()
            {
                Id = source.Id,
                Name = source.Name,
                TypeName = "Family"
            };

            return dto;
        }
    }
}
