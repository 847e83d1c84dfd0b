/*
 * Loads an existing RDL template by id and returns its edition DTO for editing. Nothing is changed
 * or saved.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class EditRdlTemplateHandler : AbstractMessageHandler<EditRdlTemplateRequest>
{
    private readonly IPrintTemplateRepository repository;
    private readonly IMapper<RdlTemplate, RdlTemplateForEditionDTO> mapper;

    public EditRdlTemplateHandler(IPrintTemplateRepository repository, IMapper<RdlTemplate, RdlTemplateForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(EditRdlTemplateRequest message)
    {
        // The RDL-typed lookup goes through the same repository as the ESC/POS handlers. No
        // transaction is opened here.
        RdlTemplate template = repository.FindById<RdlTemplate>(message.Id);
        return new EditRdlTemplateResponse { Data = mapper.Map(template) };
    }
}
