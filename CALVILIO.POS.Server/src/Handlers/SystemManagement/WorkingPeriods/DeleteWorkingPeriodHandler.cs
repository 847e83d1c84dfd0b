/*
 * Deletes a working period by id and records an audit event whose text names the period's user and
 * whose details describe the removed period.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.WorkingPeriods;

public class DeleteWorkingPeriodHandler : AutoCommitMessageHandler<DeleteWorkingPeriodRequest>
{
    private readonly IWorkingPeriodRepository repository;
    private readonly IAuditEventDAO auditory;

    public DeleteWorkingPeriodHandler(IWorkingPeriodRepository repository, IAuditEventDAO auditory)
    {
        this.repository = repository;
        this.auditory = auditory;
    }

    protected override AbstractMessage Process(DeleteWorkingPeriodRequest request)
    {
        var item = repository.FindById(request.Id);
        // The loaded item is kept after Delete because the audit step below still reads its user
        // and details, so the audit entry describes exactly what was removed.
        repository.Delete(item);
        auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.WorkingPeriod_Delete, request).Text(Res.Msg.MSG_WORKING_PERIOD_DELETED, Audit.String(item.User)).Details(Audit.Details(item)));
        return new DeleteWorkingPeriodResponse();
    }
}
