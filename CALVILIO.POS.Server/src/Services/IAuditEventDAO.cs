/*
 * Persists and queries audit events. It registers one, finds them by monitor options, by a set of
 * ticket global ids, or by action text within a time window. It also returns the last event for
 * one ticket and those returned as events to upload.
 */
namespace CALVILIO.POS.Server.Services
{
    using System;
    using System.Collections.Generic;
    using CALVILIO.POS.Bus.Security.DTOs;
    using CALVILIO.POS.Bus.SystemManagement.DTOs;

    public interface IAuditEventDAO
    {
        void Register(AuditEventDTO item);

        IList<AuditEventDTO> FindByMonitorOptions(AuditMonitorOptionsDTO options);

        IList<AuditEventDTO> FindForTickets(Guid[] ticketGlobalIds);

        IList<AuditEventDTO> GetEventsToUpload();

        AuditEventDTO[] FindByActionText(string actionText, DateTime fromTime, DateTime toTime);

        AuditEventDTO FindLastForTicket(Guid ticketGlobalId);
    }
}
