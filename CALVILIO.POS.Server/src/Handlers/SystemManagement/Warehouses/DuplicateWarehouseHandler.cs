/*
 * Builds an editable copy of an existing warehouse without persisting anything. The stored
 * warehouse is mapped to an edition DTO, and that DTO's id is then reset and its name turned into
 * a copy label. SaveWarehouseHandler treats Id 0 as a new warehouse, so saving this DTO creates a
 * separate record.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CollectionExtensions = CALVILIO.Common.Extensions.CollectionExtensions;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    public class DuplicateWarehouseHandler : AutoCommitMessageHandler<DuplicateWarehouseRequest>
    {
        private readonly IWarehouseRepository repository;
        private readonly IMapper<Warehouse, WarehouseForEditionDTO> mapper;

        public DuplicateWarehouseHandler(IWarehouseRepository repository, IMapper<Warehouse, WarehouseForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(DuplicateWarehouseRequest request)
        {
            var warehouse = repository.FindById(request.Id);

            var data = mapper.Map(warehouse);                        
            // Id 0 is the create marker in SaveWarehouseHandler; without this reset, saving the
            // copy would overwrite the original warehouse.
            data.Id = 0;
            // Only the DTO's name changes; the stored warehouse keeps its own.
            data.Name = StringExtensions.GetCopyOfText(data.Name);

            return new DuplicateWarehouseResponse
                   {
                       Data = data
                   };
        }
    }
}
