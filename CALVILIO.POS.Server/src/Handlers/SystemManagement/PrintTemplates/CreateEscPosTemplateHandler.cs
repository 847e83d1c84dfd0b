/*
 * Answers an ESC/POS template create request by building a new EscPosTemplate in memory and
 * returning it as an edition DTO. The entity is only mapped, never passed to a repository.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class CreateEscPosTemplateHandler : AbstractMessageHandler<CreateEscPosTemplateRequest>
{
    private readonly IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> mapper;

    public CreateEscPosTemplateHandler(IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> mapper)
    {
        this.mapper = mapper;
    }
    public override AbstractMessage Handle(CreateEscPosTemplateRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();
        var template = new EscPosTemplate();
        // The mapper gets a freshly constructed entity, so the DTO carries that constructor's
        // defaults. Since nothing is added to the transaction before Commit, this handler stores
        // no template.
        EscPosTemplateForEditionDTO dto = mapper.Map(template);
        transaction.Commit();
        return new CreateEscPosTemplateResponse { Data = dto };
    }
}
