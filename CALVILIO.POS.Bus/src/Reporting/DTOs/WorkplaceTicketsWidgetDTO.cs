/*
 * Tickets widget for one workplace: its id, its name and one TicketsWidgetDTO.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class WorkplaceTicketsWidgetDTO
    {
        public WorkplaceTicketsWidgetDTO()
        {
            WorkplaceId = 0;
            WorkplaceName = "";
            // Pre-created, so Tickets is non-null unless a caller assigns null.
            Tickets = new TicketsWidgetDTO();
        }
        public int WorkplaceId { get; set; }
        public string WorkplaceName { get; set; }
        public TicketsWidgetDTO Tickets { get; set; }
    }
}
