/*
 * Looks up the terminal named in the request's sender through the terminal repository and maps
 * that terminal's warehouse to the list DTO. The warehouse comes from the terminal record, not
 * from a warehouse lookup, so the result follows whichever warehouse the terminal is assigned to.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    using Warehouse = CALVILIO.POS.Domain.Warehouse.Warehouse;
    /// <summary>
    /// Returns the warehouse of the terminal that sent the request.
    /// </summary>
    public class GetPosWarehouseHandler : AutoCommitMessageHandler<GetPosWarehouseRequest>
    {
        private readonly IPosRepository posRepository;
        private readonly IMapper<Warehouse, WarehouseInListDTO> mapper;

        public GetPosWarehouseHandler(IPosRepository posRepository, IMapper<Warehouse, WarehouseInListDTO> mapper)
        {
            this.posRepository = posRepository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetPosWarehouseRequest request)
        {
            // A request without a terminal id returns a null warehouse instead of failing.
            PosBase pos = request.Sender.PosId != null ? posRepository.FindById(request.Sender.PosId.Value) : null;

            // pos is null both when the sender has no terminal id and when FindById returns null.
            // In either case the response carries a null Warehouse and the mapper is not called.
            return new GetPosWarehouseResponse
                   {
                       Warehouse = pos == null ? null : mapper.Map(pos.Warehouse)
                   };
        }
    }
}
