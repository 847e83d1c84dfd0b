/*
 * Returns all units of one measurement system as unit DTOs. It differs from GetSystemByUnitHandler
 * only in how the system is found: by its own id rather than by one of its units.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Warehouses
{
    public class GetUnitsForSystemHandler : AutoCommitMessageHandler<GetUnitsForSystemRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> mapper;

        public GetUnitsForSystemHandler(ISystemOfMeasurementRepository repository, IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetUnitsForSystemRequest request)
        {
            // SomId names the system itself, and no null check follows, so the id must exist.
            var system = repository.FindById(request.SomId);

            // ToArray materializes the mapping before the response leaves the handler.
            return new GetUnitsForSystemResponse
                   {
                       Units = system.GetAllUnits()
                                     .Select(mapper.Map)
                                     .ToArray()
                   };
        }
    }
}
