/*
 * Prepares a copy of an existing ESC/POS template for editing without storing it. It loads the
 * source, maps it to an edition DTO, clears the id and renames it as a copy. The transaction is
 * then rolled back, and the client gets a DTO that has no stored counterpart yet.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Printing.EscPos;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class DuplicateEscPosTemplateHandler : AbstractMessageHandler<DuplicateEscPosTemplateRequest>
{
    private readonly IPrintTemplateRepository repository;
    private readonly IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> mapper;

    public DuplicateEscPosTemplateHandler(IPrintTemplateRepository repository, IMapper<EscPosTemplate, EscPosTemplateForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(DuplicateEscPosTemplateRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();

        var template = repository.FindById<EscPosTemplate>(message.Id);
        EscPosTemplateForEditionDTO dto = mapper.Map(template);
        // Id 0 marks the DTO as new, so a later name-uniqueness check with Id != dto.Id does not
        // treat the copy as the source template.
        dto.Id = 0;
        dto.Name = Localize.Text(Msg.MSG_COPY_OF, dto.Name);
        
        // Only the DTO was changed, never the loaded entity, and rolling back ensures nothing from
        // this read-only pass is committed.
        transaction.Rollback();

        return new DuplicateEscPosTemplateResponse{Data = dto };
    }
}
