/*
 * Holds one audit record: when it happened, which user, point of sale, machine and application
 * acted, the action and its details, a severity-like type, and up to two ticket Guids. The
 * parameterless constructor gives empty strings, zero ids and DateTime.MaxValue as time; the full
 * constructor first runs it and then overwrites every field except Id.
 */
namespace CALVILIO.POS.Bus.Security.DTOs
{
    using CALVILIO.Common.Extensions;
    using POS.Common;
    using DBC = CALVILIO.Common.DBC;

    public class AuditEventDTO
    {
        public AuditEventDTO()
        {
            Id = 0;
            // DateTime.MaxValue marks a time that was never set.
            Time = DateTime.MaxValue;
            UserName = "";
            UserId = 0;
            Action = "";
            Details = "";
            Type = AuditEventType.Low;
            ApplicationName = "";
            MachineName = "";
            PosId = 0;
            PosName = "";
        }

        /// <summary>
        /// Chains to this() so Id keeps its default 0; the nullable ids and strings passed in
        /// replace the defaults as given, null included.
        /// </summary>
        public AuditEventDTO(
            DateTime time,
            int? userId,
            string userName,
            int? posId,
            string posName,
            string machineName,
            string applicationName,
            string action,
            string details,
            AuditEventType type,
            Guid? ticketGlobalId,
            Guid? parentTicketGlobalId) : this()
        {
            // Only action is checked; a null action fails the contract check before any field is
            // assigned.
            DBC.Check.Require(action != null, "La acción debe ser distinto de null");

            UserId = userId;
            Time = time;
            UserName = userName;
            Action = action;
            Details = details;
            Type = type;
            TicketGlobalId = ticketGlobalId;
            ParentTicketGlobalId = parentTicketGlobalId;

            PosId = posId;
            PosName = posName;
            MachineName = machineName;
            ApplicationName = applicationName;
        }

        public int Id { get; set; }

        public string ApplicationName { get; set; }

        public AuditEventType Type { get; set; }

        public int? UserId { get; set; }

        public string UserName { get; set; }

        public DateTime Time { get; set; }

        public string Action { get; set; }

        public string Details { get; set; }

        public int? PosId { get; set; }

        public string PosName { get; set; }

        public string MachineName { get; set; }

        public Guid? TicketGlobalId { get; set; }

        public Guid? ParentTicketGlobalId { get; set; }

        /// <summary>
        /// Computed on each read from Type, so it always matches the current Type and is not stored
        /// separately.
        /// </summary>
        public string TypeDescription => Type.GetDescription();
    }
}
