/*
 * Answers an edit request by reading one warehouse through the repository and handing it to the
 * edit-form mapper, whose result becomes the response data. Process runs under
 * AutoCommitMessageHandler, so the lookup and the mapping happen inside that handler's unit of
 * work.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    /// <summary>
    /// Loads one warehouse by id and returns it in the edit form shape; nothing is changed.
    /// </summary>
    public class EditWarehouseHandler : AutoCommitMessageHandler<EditWarehouseRequest>
    {
        private readonly IWarehouseRepository repository;
        /// <summary>
        /// The same edit-form mapper is used by the create and duplicate handlers, so all three
        /// return one shape.
        /// </summary>
        private readonly IMapper<Warehouse, WarehouseForEditionDTO> mapper;

        public EditWarehouseHandler(IWarehouseRepository repository, IMapper<Warehouse, WarehouseForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(EditWarehouseRequest request)
        {
            // Whatever FindById returns for the id goes to the mapper without a check here.
            var warehouse = repository.FindById(request.Id);
            return new EditWarehouseResponse
                   {
                       Data = mapper.Map(warehouse)
                   };
        }
    }
}
