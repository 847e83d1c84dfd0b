/*
 * Deletes a scale counter by id and records an audit event for the deletion. Process loads the
 * counter, deletes it, registers a ScaleCounter_Delete event whose text is built from the loaded
 * counter, and returns an empty response.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Server.Services.Audit;
using CALVILIO.POS.Domain.ScaleSystem;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.ScaleCounters
{
  public class DeleteScaleCounterHandler : AutoCommitMessageHandler<DeleteScaleCounterRequest>
  {
    private readonly IScaleCounterRepository repository;
    private readonly IAuditEventDAO auditory;

    public DeleteScaleCounterHandler(IScaleCounterRepository repository, IAuditEventDAO auditory)
    {
      this.repository = repository;
      this.auditory = auditory;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(DeleteScaleCounterRequest request)
    {
      // The counter is read first so its text can be written to the audit entry after deletion.
      var scaleCounter = repository.FindById(request.Id);
      // Delete takes the loaded entity rather than the id, so the lookup above must run first.
      repository.Delete(scaleCounter);

      // The audit text uses the counter object still held in memory, so it can be built even
      // though the counter was just deleted.
      auditory.Register(Event(AuditEventType.ScaleCounter_Delete, request)
        .Text(Res.Msg.MSG_SCALE_COUNTER_DELETED, String(scaleCounter)));

      return new DeleteScaleCounterResponse();
    }
  }
}
