/*
 * Deletes a serie by Id and records an audit event naming it. Both steps run inside the handler's
 * auto-committed unit of work.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using static CALVILIO.POS.Server.Services.Audit;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
  public class DeleteSerieHandler : AutoCommitMessageHandler<DeleteSerieRequest>
  {
    private readonly ISerieRepository repository;
    private readonly IAuditEventDAO auditory;

    public DeleteSerieHandler(ISerieRepository repository, IAuditEventDAO auditory)
    {
      this.repository = repository;
      this.auditory = auditory;
    }

    protected override Bus.Common.Messages.AbstractMessage Process(DeleteSerieRequest request)
    {
      var serie = repository.FindById(request.Id);
      // The entity is already loaded, so its Name can still be read for the audit text after
      // Delete.
      repository.Delete(serie);

      // The event records both the request and the localized deletion message.
      auditory.Register(Event(AuditEventType.Serie_Delete, request)
        .Text(Res.Msg.MSG_SERIE_DELETED, serie.Name));

      return new DeleteSerieResponse();
    }
  }
}
