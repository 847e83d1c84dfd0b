/*
 * Answers an RDL template create request by building a new RdlTemplate in memory and returning it
 * as an edition DTO. It does not save the entity anywhere.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class CreateRdlTemplateHandler : AbstractMessageHandler<CreateRdlTemplateRequest>
{
    private readonly IMapper<RdlTemplate, RdlTemplateForEditionDTO> mapper;

    public CreateRdlTemplateHandler(IMapper<RdlTemplate, RdlTemplateForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(CreateRdlTemplateRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();
        var template = new RdlTemplate();
        // The DTO holds the default values of a newly constructed RdlTemplate. The commit below
        // has no write from this method to persist.
        RdlTemplateForEditionDTO dto = mapper.Map(template);
        transaction.Commit();
        return new CreateRdlTemplateResponse { Data = dto };
    }
}
