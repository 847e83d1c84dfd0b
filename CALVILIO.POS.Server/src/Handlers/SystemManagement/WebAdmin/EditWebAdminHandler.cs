/*
 * Loads the current web administration settings and returns them as a WebAdminForEditionDTO for
 * editing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WebAdmin
{
    public class EditWebAdminHandler : AutoCommitMessageHandler<EditWebAdminRequest>
    {
        #region Members

        private readonly IWebAdminRepository repository;

        /// <summary>
        /// Maps the domain WebAdmin entity into the DTO sent back to the editor.
        /// SaveWebAdminHandler copies the edited values back field by field.
        /// </summary>
        private readonly IMapper<Domain.Restaurant.WebAdmin, WebAdminForEditionDTO> mapper;

        #endregion

        #region Constructors

        public EditWebAdminHandler(
            IWebAdminRepository repository,
            IMapper<Domain.Restaurant.WebAdmin, WebAdminForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        #endregion

        #region Protected methods

        protected override AbstractMessage Process(EditWebAdminRequest request)
        {
            // The repository's parameterless Get returns the one settings object, and the mapper
            // turns it into the edition DTO. The request carries no id and is not read.
            return new EditWebAdminResponse { Data = mapper.Map(repository.Get()) };
        }

        #endregion

    }
}
