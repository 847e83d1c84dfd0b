/*
 * Deletes a print template by id after two guards. The delete is refused when only one template
 * exists, or when any POS references the template through its basic or standard invoice options.
 * If neither guard throws, it loads the template, deletes it and records an audit event named
 * after it. The handler runs in the AutoCommitMessageHandler Process hook rather than opening its
 * own transaction.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Printing;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Bus.Security.DTOs;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PrintTemplates;

public class DeletePrintTemplateHandler : AutoCommitMessageHandler<DeletePrintTemplateRequest>
{
    private readonly IPrintTemplateRepository templateRepository;
    private readonly IAuditEventDAO auditory;
    private readonly IPosRepository posRepository;
    private readonly IWebAdminRepository webAdminRepository;

    public DeletePrintTemplateHandler(IAuditEventDAO auditory, IPosRepository posRepository, IPrintTemplateRepository templateRepository, IWebAdminRepository webAdminRepository)
    {
        this.posRepository = posRepository;
        this.templateRepository = templateRepository;
        this.webAdminRepository = webAdminRepository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(DeletePrintTemplateRequest request)
    {
        // This count covers every template, not only ones of the requested type, and it is checked
        // before the id is looked at. With exactly one template stored, any delete request is
        // refused, even one for an unknown id.
        if (templateRepository.FindAll().Count() == 1)
        {
            throw new DomainException(Localize.Text(Msg.MSG_UNIQUE_TEMPLATE_CANNOT_BE_DELETED));
        }
        
        // Only the first matching POS is reported, so the error names one POS even when several
        // use the template.
        PosBase posUsingTemplate = GetPosUsingTemplate(request.Id);
        if (posUsingTemplate != null)
        {
            throw new DomainException(Localize.Text(Msg.MSG_ASSOCIATED_TEMPLATE_CANNOT_BE_DELETED, posUsingTemplate.Name));
        }

        PrintTemplate template = templateRepository.FindById(request.Id);
        templateRepository.Delete(template);
        // The template loaded before Delete is still in memory, so its text can go into the audit
        // message after deletion.
        auditory.Register(Audit.Event(AuditEventType.CustomTemplate_Delete, request).Text(Msg.MSG_TEMPLATE_DELETED, Audit.String(template)));
        return new DeletePrintTemplateResponse();
    }

    private PosBase GetPosUsingTemplate(int templateId)
    {
        // A POS matches when either its basic or its standard invoice options point at the
        // template id. FirstOrDefault returns null when no POS matches.
        return posRepository.FindAll().Where(p =>
             p.BasicInvoiceOptions.PrintTemplate.Id == templateId
            || p.StandardInvoiceOptions.PrintTemplate.Id == templateId).FirstOrDefault();
    }
}
