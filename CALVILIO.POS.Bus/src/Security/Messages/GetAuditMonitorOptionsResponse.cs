/*
 * Returns what the audit monitor offers to filter on: saved queries, users, points of sale and the
 * list of event types. Each of the four arrays starts empty rather than null, so a response with
 * nothing filled in still reads as empty lists.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.Security.Messages;

[TypeScriptMessage]
public class GetAuditMonitorOptionsResponse : AbstractMessage
{
    public GetAuditMonitorOptionsResponse()
    {
        Queries = new AuditQueryDTO[0];
        Users = new UserInListDTO[0];
        PointOfSales = new PosInListDTO[0];
        AllEvents = new AuditEventTypeDTO[0];
    }

    public AuditQueryDTO[] Queries { get; set; }
    public UserInListDTO[] Users { get; set; }
    public PosInListDTO[] PointOfSales { get; set; }
    public AuditEventTypeDTO[] AllEvents { get; set; }
}
