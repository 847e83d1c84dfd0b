using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Catalogue;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    /// <summary>
    /// Represents an product group mapper to convert IProductGroup domain objects to the Data Transfer Object ProductGroupDTO.
    /// </summary>
    public class IProductGroupToProductGroupDTOMapper : IMapper<IProductGroup, ProductGroupDTO>
    {
        /// <summary>
        /// Converts an IProductGroup domain object to its corresponding Data Transfer Object.
        /// </summary>
        /// <param name="source">The domain object.</param>
        /// <returns>The corresponding Data Transfer Object.</returns>
        public ProductGroupDTO Map(IProductGroup source)
        {
            // Tags is handed over as the same reference, so the DTO and the group share one tags
            // value.
            return new ProductGroupDTO
            {
                Id = source.Id,
                Name = source.Name,
                Type = source.Type,
                Tags = source.Tags
            };
        }
    }
}
