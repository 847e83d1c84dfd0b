/*
 * Sales widget for one workplace: its id, its name and one SalesWidgetDTO.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class WorkplaceSalesWidgetDTO
    {
        public WorkplaceSalesWidgetDTO()
        {
            WorkplaceId = 0;
            WorkplaceName = "";
            // Pre-created, so Sales is non-null unless a caller assigns null.
            Sales = new SalesWidgetDTO();
        }
        public int WorkplaceId { get; set; }
        public string WorkplaceName { get; set; }
        public SalesWidgetDTO Sales { get; set; }
    }
}
