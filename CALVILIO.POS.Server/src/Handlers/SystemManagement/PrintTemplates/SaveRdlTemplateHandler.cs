/*
 * Persists an RDL template from the editor. It maps the DTO to an RdlTemplate, saves it and
 * registers a CustomTemplate_Save audit event inside one transaction. Commit happens only after
 * both calls succeed.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Printing.Rdl;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class SaveRdlTemplateHandler : AbstractMessageHandler<SaveRdlTemplateRequest>
{
    private readonly IPrintTemplateRepository repository;
    private readonly IMapper<RdlTemplateForEditionDTO, RdlTemplate> mapper;
    private readonly IAuditEventDAO auditory;

    public SaveRdlTemplateHandler(IPrintTemplateRepository repository, IAuditEventDAO auditory, IMapper<RdlTemplateForEditionDTO, RdlTemplate> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
        this.auditory = auditory;
    }

    public override AbstractMessage Handle(SaveRdlTemplateRequest message)
    {
        using IGenericTransaction transaction = UnitOfWork.Current.BeginTransaction();

        RdlTemplate template = mapper.Map(message.Data);
        repository.Save(template);
        
        // The same audit event type and message are used as for ESC/POS templates, so RDL and
        // ESC/POS saves are told apart only by the template text and details.
        auditory.Register(Audit.Event(AuditEventType.CustomTemplate_Save, message).Text(Msg.MSG_TEMPLATE_SAVED, Audit.String(template)).Details(Audit.Details(template)));

        // Reaching Commit means both the save and the audit entry are kept together. An exception
        // earlier skips it.
        transaction.Commit();
        return new SaveEscPosTemplateResponse();
    }
}
