/*
 * Loads an existing ESC/POS template by id and returns it mapped to the edition DTO, which the
 * client uses to edit it. It does not write anything.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class EditEscPosTemplateHandler : AbstractMessageHandler<EditEscPosTemplateRequest>
{
    private readonly IPrintTemplateRepository repository;
    private readonly IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> mapper;

    public EditEscPosTemplateHandler(IPrintTemplateRepository repository, IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(EditEscPosTemplateRequest message)
    {
        // The typed FindById asks the repository for an EscPosTemplate specifically. Unlike the
        // create, duplicate and save handlers, no transaction is begun in this method.
        EscPosTemplate template = repository.FindById<EscPosTemplate>(message.Id);
        return new EditEscPosTemplateResponse { Data = mapper.Map(template) };
    }
}
