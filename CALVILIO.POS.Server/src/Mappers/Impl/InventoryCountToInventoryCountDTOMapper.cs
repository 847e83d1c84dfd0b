/*
 * Converts an inventory count into its DTO, copying its name and Id. Each line is converted
 * through the injected line mapper.
 */
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Warehouse;
using System.Linq;

namespace CALVILIO.POS.Server.Mappers.Impl
{
    public class InventoryCountToInventoryCountDTOMapper : IMapper<InventoryCount, InventoryCountDTO>
    {
        private readonly IMapper<InventoryCountLine, InventoryCountLineDTO> mapper;

        public InventoryCountToInventoryCountDTOMapper(IMapper<InventoryCountLine, InventoryCountLineDTO> mapper)
        {
            this.mapper = mapper;
        }

        /// <summary>
        /// Lines are mapped in their stored order and collected into an array, so the DTO keeps a
        /// fixed copy rather than a live query.
        /// </summary>
        public InventoryCountDTO Map(InventoryCount source)
        {
            return new InventoryCountDTO
            {
                Name = source.Name,
                Id = source.Id,
                Lines = source.Lines.Select(mapper.Map).ToArray()
            };
        }
    }
}
