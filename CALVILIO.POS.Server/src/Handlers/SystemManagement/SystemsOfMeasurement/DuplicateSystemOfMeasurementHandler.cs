/*
 * Builds a copy of a stored system of measurement for editing. The entity is loaded by Id inside a
 * transaction and mapped to the edition DTO. Then the DTO's own Id and the Ids of all its
 * additional units are set to 0, and its Name is passed through GetCopyOfText. The transaction is
 * rolled back rather than committed, since the copy exists only as the returned DTO.
 */
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class DuplicateSystemOfMeasurementHandler : AbstractMessageHandler<DuplicateSystemOfMeasurementRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;
        private readonly IMapper<SystemOfMeasurement, SystemOfMeasurementForEditionDTO> mapper;

        public DuplicateSystemOfMeasurementHandler(ISystemOfMeasurementRepository repository,
            IMapper<SystemOfMeasurement, SystemOfMeasurementForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicateSystemOfMeasurementRequest message)
        {
            using (IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction())
            {
                SystemOfMeasurement systemOfMeasurement = repository.FindById(message.Id);

                var entityRDO = this.mapper.Map(systemOfMeasurement);

                entityRDO.Id = 0;                
                entityRDO.Name = entityRDO.Name.GetCopyOfText();
                // SaveSystemOfMeasurementHandler adds every incoming unit with Id 0 as a new unit.
                // Zeroing these Ids means saving the copy creates its own units instead of editing
                // the original's.
                entityRDO.AdditionalUnits.Each(x => 
                    {
                         x.Id = 0;                          
                    }
                   );

                transaction.Rollback();

                return new DuplicateSystemOfMeasurementResponse { Data = entityRDO };
            }
        }
    }
}
