/*
 * Returns every stored system of measurement as list DTOs. The result of FindAll is mapped item by
 * item and gathered into an array in the response. All of this happens inside a transaction that
 * is committed just before returning.
 */
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class GetAllSystemOfMeasurementsHandler : AbstractMessageHandler<GetAllSystemOfMeasurementsRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;
        private readonly IMapper<SystemOfMeasurement, SystemOfMeasurementInListDTO> mapper;

        public GetAllSystemOfMeasurementsHandler(ISystemOfMeasurementRepository repository,
            IMapper<SystemOfMeasurement, SystemOfMeasurementInListDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(GetAllSystemOfMeasurementsRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                var systemOfMeasurementDTOs = repository.FindAll().Select(som => mapper.Map(som));
                // Select is lazy, so ToArray here is what actually runs the mapper for each item.
                // Calling it before Commit keeps that work inside the open transaction. An empty
                // repository gives an empty array, not null.
                var response = new GetAllSystemOfMeasurementsResponse() { All = systemOfMeasurementDTOs.ToArray() };
                transaction.Commit();
                return response;
            }
        }
    }
}
