/*
 * Builds a blank system of measurement for a new-item form. A fresh entity is mapped to its edit
 * DTO inside a transaction taken from the current unit of work, and the DTO is returned. The
 * entity is never passed to a repository here, so nothing is stored.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class CreateSystemOfMeasurementHandler : AbstractMessageHandler<CreateSystemOfMeasurementRequest>
    {
        private readonly IMapper<SystemOfMeasurement, SystemOfMeasurementForEditionDTO> mapper;

        public CreateSystemOfMeasurementHandler(IMapper<SystemOfMeasurement, SystemOfMeasurementForEditionDTO> mapper)
           : base()
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateSystemOfMeasurementRequest message)
        {
            // Handle is overridden directly, so this method opens and commits the transaction
            // itself. The using block disposes the transaction whether the method returns or
            // throws.
            using (IGenericTransaction trx = UnitOfWork.Current.BeginTransaction())
            {
                var entity = new SystemOfMeasurement();
                var dto = mapper.Map(entity);

                // Commit runs only after mapping succeeds. If Map throws, the commit is skipped
                // and the transaction is disposed uncommitted.
                trx.Commit();

                return new CreateSystemOfMeasurementResponse { Data = dto };
            }
        }
    }
}
