/*
 * Occupancy widget for one workplace: its id, its name and an OccupancyWidgetDTO.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class WorkplaceOccupancyWidgetDTO
    {
        public WorkplaceOccupancyWidgetDTO()
        {
            WorkplaceId = 0;
            WorkplaceName = "";
            // Pre-created, so Occupancy is non-null unless a caller assigns null.
            Occupancy = new OccupancyWidgetDTO();
        }
        public int WorkplaceId { get; set; }
        public string WorkplaceName { get; set; }
        public OccupancyWidgetDTO Occupancy { get; set; }
    }
}
