/*
 * Persists an ESC/POS template sent from the editor. It maps the edition DTO back into an
 * EscPosTemplate, saves it through the repository and registers a CustomTemplate_Save audit event
 * with the template's text and details. The save and the audit entry share one transaction, which
 * is committed only after both calls return.
 */
using System;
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
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class SaveEscPosTemplateHandler : AbstractMessageHandler<SaveEscPosTemplateRequest>
{
    private readonly IPrintTemplateRepository repository;
    private readonly IMapper<EscPosTemplateForEditionDTO, EscPosTemplate> mapper;
    private readonly IAuditEventDAO auditory;

    public SaveEscPosTemplateHandler(IPrintTemplateRepository repository, IAuditEventDAO auditory, IMapper<EscPosTemplateForEditionDTO, EscPosTemplate> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.auditory = auditory;
    }

    public override AbstractMessage Handle(SaveEscPosTemplateRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();

        EscPosTemplate template = mapper.Map(message.Data);
        repository.Save(template);
        
        // The audit is registered after Save so that it describes the entity as saved, and before
        // Commit so it belongs to the same transaction.
        auditory.Register(Audit.Event(AuditEventType.CustomTemplate_Save, message).Text(Msg.MSG_TEMPLATE_SAVED, Audit.String(template)).Details(Audit.Details(template)));

        // If Save or Register throws, this line is never reached and the using block disposes the
        // transaction uncommitted.
        transaction.Commit();
        return new SaveEscPosTemplateResponse();
    }
}
