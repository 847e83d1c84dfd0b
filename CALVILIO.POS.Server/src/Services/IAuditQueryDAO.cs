/*
 * Stores audit queries: lists them and all event types, removes one, and adds or updates a
 * CustomAuditQuery given its original name.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
    public interface IAuditQueryDAO
    {
        IEnumerable<IAuditQuery> GetAll();
        void AddOrUpdate(string originalQueryName, CustomAuditQuery query);
        void Remove(IAuditQuery query);
        IEnumerable<AuditEventTypeDTO> GetAllEvents();
    }
}
