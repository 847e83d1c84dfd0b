/*
 * Loads one label by id and returns it as an edition DTO for the client's form.
 */
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Labels
{
    public class EditLabelHandler : AbstractMessageHandler<EditLabelRequest>
    {
        private readonly ILabelRepository repository;
        private readonly IMapper<Label, LabelForEditionDTO> mapper;

        public EditLabelHandler(ILabelRepository repository, IMapper<Label, LabelForEditionDTO> mapper)
        {
            this.repository = repository;
            this.mapper = mapper;
        }

        public override AbstractMessage Handle(EditLabelRequest message)
        {
            // No transaction is opened here, unlike the kitchen print template edit handler. The
            // label is read and mapped directly, and the DTO keeps its stored id.
            Label template = repository.FindById(message.Id);
            LabelForEditionDTO labelDTO = mapper.Map(template);

            return new EditLabelResponse { Data = labelDTO };
        }
    }
}
