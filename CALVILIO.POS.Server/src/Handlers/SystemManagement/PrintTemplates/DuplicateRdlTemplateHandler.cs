/*
 * Prepares an unsaved copy of an existing RDL template. It loads the source, maps it to an edition
 * DTO, resets the id and renames it. The transaction is rolled back so nothing is persisted.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Extensions;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class DuplicateRdlTemplateHandler : AbstractMessageHandler<DuplicateRdlTemplateRequest>
{
    private readonly IPrintTemplateRepository repository;
    private readonly IMapper<RdlTemplate, RdlTemplateForEditionDTO> mapper;

    public DuplicateRdlTemplateHandler(IPrintTemplateRepository repository, IMapper<RdlTemplate, RdlTemplateForEditionDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    public override AbstractMessage Handle(DuplicateRdlTemplateRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();

        var template = repository.FindById<RdlTemplate>(message.Id);
        RdlTemplateForEditionDTO dto = mapper.Map(template);
        dto.Id = 0;
        // GetCopyOfText is an extension from CALVILIO.POS.Infrastructure.Extensions. It differs
        // from the ESC/POS duplicate, which formats MSG_COPY_OF through Localize.Text.
        dto.Name = dto.Name.GetCopyOfText();
        
        // Changes were made to the DTO only, and the rollback leaves the stored template exactly
        // as it was.
        transaction.Rollback();

        return new DuplicateRdlTemplateResponse { Data = dto};
    }
}
