/*
 * Answers a create-menu request by passing a newly constructed Menu through the injected mapper
 * and wrapping the edition DTO in a CreateMenuResponse; the request's contents are never read.
 */
namespace CALVILIO.POS.Server.Handlers.SystemManagement.Menus
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.Messages;
    using CALVILIO.POS.Domain.Catalogue;
    using CALVILIO.POS.Server.Handlers.Common;
    using CALVILIO.POS.Server.Mappers;

    /// <summary>
    /// Returns the defaults of a blank menu for the editor; nothing is persisted.
    /// </summary>
    public class CreateMenuHandler : AutoCommitMessageHandler<CreateMenuRequest>
    {
        private readonly IMapper<Menu, MenuForEditionDTO> mapper;

        public CreateMenuHandler(IMapper<Menu, MenuForEditionDTO> mapper)
        {
            this.mapper = mapper;
        }

        protected override AbstractMessage Process(CreateMenuRequest request)
        {
            // The starting values the editor gets come only from the parameterless Menu
            // constructor and from how the mapper reads it.
            var dto = this.mapper.Map(new Menu());

            return new CreateMenuResponse { Data = dto };
        }
    }
}
