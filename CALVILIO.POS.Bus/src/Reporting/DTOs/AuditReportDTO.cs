/*
 * Immutable holder for an audit query result. The query name, From/To range and events are set
 * once through the constructor, then exposed through get-only properties backed by readonly
 * fields.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using System;
using System.Collections.Generic;

namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class AuditReportDTO
    {
        private readonly IEnumerable<AuditEventDTO> events;
        private readonly DateTime from;
        private readonly DateTime to;
        private readonly string queryName;

        public AuditReportDTO(string queryName, DateTime from, DateTime to, IEnumerable<AuditEventDTO> events)
        {
            this.queryName = queryName;
            this.from = from;
            this.to = to;
            // The sequence is stored as passed, not materialised. If it is a deferred LINQ query,
            // it runs again on each enumeration of Events, and a null argument stays null.
            this.events = events;
        }

        public IEnumerable<AuditEventDTO> Events { get { return this.events; } }
        public DateTime From { get { return this.from; } }
        public DateTime To { get { return this.to; } }
        public string QueryName { get { return this.queryName; } }
    }
}
