/*
 * Serves the edit screen by loading the requested kitchen display through the repository and
 * turning it into the edit DTO with the injected mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.KitchenDisplays
{
    /// <summary>
    /// Loads one display and maps it to the edit DTO. No transaction is opened and nothing is
    /// written.
    /// </summary>
    public class EditKitchenDisplayHandler : AbstractMessageHandler<EditKitchenDisplayRequest>
    {
        #region Private Fields

        private readonly IKitchenDisplayRepository repository;
        private readonly IMapper<Domain.Kitchen.Displays.KitchenDisplay, KitchenDisplayForEditionDTO> mapper;

        #endregion

        #region Public Methods & Operators

        public EditKitchenDisplayHandler(IKitchenDisplayRepository repository, IMapper<Domain.Kitchen.Displays.KitchenDisplay, KitchenDisplayForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        /// <summary>
        /// Unlike the create and duplicate handlers, this one does not reset the Id. A nonzero Id
        /// in the returned DTO makes SaveKitchenDisplayHandler load and update the stored display
        /// instead of creating a new one.
        /// </summary>
        public override AbstractMessage Handle(EditKitchenDisplayRequest message)
        {
            var kitchenDisplay = repository.FindById(message.Id);

            return new EditKitchenDisplayResponse
            {
                Data = mapper.Map(kitchenDisplay)
            };
        }

        #endregion
    }
}
