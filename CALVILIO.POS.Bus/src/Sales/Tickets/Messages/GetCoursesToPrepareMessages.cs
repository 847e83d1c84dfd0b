/*
 * Request and response pair. The request lists ticket ids and the response returns CourseDTO
 * entries. Both arrays start zero-length rather than null.
 */
namespace CALVILIO.POS.Bus.Sales.Tickets.Messages
{
    using CALVILIO.POS.Bus.Common.Messages;
    using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
    using CALVILIO.POS.Common;

    [TypeScriptMessage]
    public class GetCoursesToPrepareRequest : AbstractMessage
    {
        public GetCoursesToPrepareRequest()
        {
            // An empty id array by default; the sender supplies the tickets it wants.
            this.TicketIds = new int[0];
        }

        public int[] TicketIds { get; set; }
    }

    [TypeScriptMessage]
    public class GetCoursesToPrepareResponse : AbstractMessage
    {
        public GetCoursesToPrepareResponse()
        {
            // Courses starts empty, so a reader iterating it on an unfilled response sees no
            // items.
            this.Courses = new CourseDTO[0];
        }

        public CourseDTO[] Courses { get; set; }
    }
}
