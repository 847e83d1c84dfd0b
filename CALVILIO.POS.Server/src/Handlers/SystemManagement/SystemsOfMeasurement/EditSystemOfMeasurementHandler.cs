/*
 * Loads one system of measurement by the request's Id and returns it mapped to the edition DTO.
 * That is the same DTO type SaveSystemOfMeasurementHandler accepts. The transaction is committed
 * after the mapping, and no entity is modified.
 */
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
    public class EditSystemOfMeasurementHandler : AbstractMessageHandler<EditSystemOfMeasurementRequest>
    {
            private readonly ISystemOfMeasurementRepository repository;
            private readonly IMapper<SystemOfMeasurement, SystemOfMeasurementForEditionDTO> mapper;

            public EditSystemOfMeasurementHandler(ISystemOfMeasurementRepository repository,
                IMapper<SystemOfMeasurement, SystemOfMeasurementForEditionDTO> mapper)
            {
                this.repository = repository;
                this.mapper = mapper;
            }

            public override AbstractMessage Handle(EditSystemOfMeasurementRequest message)
            {
                using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
                {
                    SystemOfMeasurement systemOfMeasurement = repository.FindById(message.Id);

                    // Mapping is done before Commit, so the entity is both loaded and read by the
                    // mapper within the one open transaction.
                    var entityDTO = this.mapper.Map(systemOfMeasurement);
                   
                    transaction.Commit();

                    return new EditSystemOfMeasurementResponse { Data = entityDTO };
                }
            }
        }

}
