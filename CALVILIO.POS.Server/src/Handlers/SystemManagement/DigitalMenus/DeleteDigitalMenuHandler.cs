/*
 * Deletes the digital menu whose id the request carries, records an audit event naming it, then
 * returns an empty response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.DigitalMenus;

public class DeleteDigitalMenuHandler : AutoCommitMessageHandler<DeleteDigitalMenuRequest>
{
    private readonly IDigitalMenuRepository repository;
    private readonly IAuditEventDAO auditory;

    public DeleteDigitalMenuHandler(IDigitalMenuRepository repository, IAuditEventDAO auditory)
    {
        this.repository = repository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(DeleteDigitalMenuRequest message)
    {
        var digitalMenu = repository.FindById(message.Id);
        repository.Delete(digitalMenu);

        // The text comes from the object loaded before deletion, so the audit entry still names
        // the removed menu. The event is built from the request message with the
        // DigitalMenu_Delete type.
        auditory.Register(Event(Bus.Security.DTOs.AuditEventType.DigitalMenu_Delete, message)
            .Text(Res.Msg.MSG_DIGITAL_MENU_DELETED, String(digitalMenu)));

        return new DeleteDigitalMenuResponse();
    }
}
