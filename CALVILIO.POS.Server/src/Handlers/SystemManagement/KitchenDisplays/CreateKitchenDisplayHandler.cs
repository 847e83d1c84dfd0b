/*
 * Answers a create request with an edit DTO mapped from a freshly constructed, unsaved
 * KitchenDisplay, so the client starts editing from the entity's own initial values.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Kitchen.Displays;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenDisplays
{
    public class CreateKitchenDisplayHandler : AbstractMessageHandler<CreateKitchenDisplayRequest>
    {
        #region Private Fields

        private readonly IMapper<KitchenDisplay, KitchenDisplayForEditionDTO> mapper;

        #endregion

        #region Public Methods & Operators

        public CreateKitchenDisplayHandler(IMapper<KitchenDisplay, KitchenDisplayForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(CreateKitchenDisplayRequest message)
        {
            // No repository is used here, so nothing is stored; the transaction only wraps the
            // mapping, and committing it closes it.
            using (IGenericTransaction tx = UnitOfWork.Current.BeginTransaction())
            {
                var kitchenDisplay = mapper.Map(new KitchenDisplay());
                tx.Commit();

                return new CreateKitchenDisplayResponse
                {
                    Data = kitchenDisplay
                };
            }
        }


        #endregion
    }
}
