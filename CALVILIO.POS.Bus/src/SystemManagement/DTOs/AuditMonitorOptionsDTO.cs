/*
 * Filter options for monitoring audit events: event types, point-of-sale ids, user ids and a
 * From–To range. The arrays start empty, while From and To keep DateTime's default value.
 */
using CALVILIO.POS.Bus.Security.DTOs;
using System;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class AuditMonitorOptionsDTO
    {
        public AuditMonitorOptionsDTO()
        {
            Types = new AuditEventType[0];
            PointOfSaleIds = new int[0];
            UserIds = new int[0];
        }

        public AuditEventType[] Types { get; set; }
        public int[] PointOfSaleIds { get; set; }
        public int[] UserIds { get; set; }
        public DateTime From { get; set; }
        public DateTime To { get; set; }
    }
}
