/*
 * Prepares an edit DTO for copying an existing kitchen display without storing anything. It loads
 * the source display, maps it, clears the Id, rewrites the name with GetCopyOfText and returns
 * that DTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenDisplays
{
    public class DuplicateKitchenDisplayHandler : AbstractMessageHandler<DuplicateKitchenDisplayRequest>
    {
        #region Private Fields

        private readonly IKitchenDisplayRepository repository;
        private readonly IMapper<Domain.Kitchen.Displays.KitchenDisplay, KitchenDisplayForEditionDTO> mapper;

        #endregion

        #region Public Methods & Operators

        public DuplicateKitchenDisplayHandler(
            IKitchenDisplayRepository repository,
            IMapper<Domain.Kitchen.Displays.KitchenDisplay, KitchenDisplayForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(DuplicateKitchenDisplayRequest message)
        {
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var kitchenDisplay = repository.FindById(message.Id);
                var dto = mapper.Map(kitchenDisplay);

                // Id 0 is the value SaveKitchenDisplayHandler treats as a new display, so saving
                // this DTO adds a copy instead of overwriting the source.
                dto.Id = 0;
                dto.Name = dto.Name.GetCopyOfText();

                // Rolling back rather than committing discards any change tracked during the load
                // and mapping; the Id and Name edits touch only the DTO.
                tx.Rollback();

                return new DuplicateKitchenDisplayResponse
                {
                    Data = dto
                };
            }
        }

        #endregion
    }
}
