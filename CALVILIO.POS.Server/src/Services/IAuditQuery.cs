/*
 * Describes a named audit query as a set of event types plus a read-only flag.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using System.Collections.Generic;

namespace CALVILIO.POS.Server.Services
{
    public interface IAuditQuery
    {
        string Name { get; }
        IEnumerable<AuditEventType> Events { get; }
        bool IsReadOnly { get; }
    }
}
