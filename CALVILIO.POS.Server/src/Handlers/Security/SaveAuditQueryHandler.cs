/*
 * Saves a custom audit query built from the request DTO, keyed by its original name, then records
 * an audit event that describes the saved query.
 */
namespace CALVILIO.POS.Server.Handlers.Security;

using System.Linq;
using Bus.Security.DTOs;
using Bus.Security.Messages;
using Bus.Common.Messages;
using Common;
using Services;

public class SaveAuditQueryHandler : AutoCommitMessageHandler<SaveAuditQueryRequest>
{
private readonly IAuditEventDAO auditory;
private readonly IAuditQueryDAO dao;
public SaveAuditQueryHandler(IAuditEventDAO auditory, IAuditQueryDAO dao)
{
this.auditory = auditory;
this.dao = dao;
}
protected override AbstractMessage Process(SaveAuditQueryRequest request)
{
var query = this.GetQuery(request.Query);
// The original name, not the possibly changed new name, is passed as the key for the
// add-or-update.
this.dao.AddOrUpdate(request.Query.OriginalName, query);
this.auditory.Register(Audit.Event(AuditEventType.AuditQuery_Save, request).Text(POS.Common.Localization.Res.Msg.MSG_AUDIT_QUERY_SAVED, Audit.String(query))
.Details(Audit.Details(query)));
return new SaveAuditQueryResponse();
}
/// <summary>
/// Casts each event DTO id directly to AuditEventType. Events stays a lazy Select over the DTO's
/// event list.
/// </summary>
private CustomAuditQuery GetQuery(AuditQueryDTO query)
{
return new CustomAuditQuery
{
Name = query.Name,
Events = query.Events.Select(x => (AuditEventType)x.Id)
};
}
}
