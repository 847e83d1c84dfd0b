/*
 * Given a unit of measurement id, finds the measurement system that contains that unit. It then
 * returns all units of that system as DTOs, so a client can offer the sibling units of a chosen
 * unit.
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
    public class GetSystemByUnitHandler : AutoCommitMessageHandler<GetSystemByUnitRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;
        private readonly IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> mapper;

        public GetSystemByUnitHandler(ISystemOfMeasurementRepository repository, IMapper<UnitOfMeasurement, UnitOfMeasurementDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(GetSystemByUnitRequest request)
        {
            // The result is used with no null check, so the unit id is expected to belong to a
            // known system.
            var system = repository.GetSystemByUnit(request.UnitId);

            return new GetSystemByUnitResponse
                   {
                       Units = system.GetAllUnits()
                           .Select(mapper.Map)
                           .ToArray()
                   };
        }
    }
}
