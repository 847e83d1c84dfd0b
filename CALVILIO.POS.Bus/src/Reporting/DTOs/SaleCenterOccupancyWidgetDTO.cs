/*
 * Pairs one sale center's id and name with its occupancy figures. The constructor creates an
 * OccupancyWidgetDTO, so Occupancy is not null on a new instance.
 */
namespace CALVILIO.POS.Bus.Reporting.DTOs
{
    public class SaleCenterOccupancyWidgetDTO
    {
        public SaleCenterOccupancyWidgetDTO()
        {
            SaleCenterId = 0;
            SaleCenterName = "";
            Occupancy = new OccupancyWidgetDTO();
        }

        public int SaleCenterId { get; set; }
        public string SaleCenterName { get; set; }
        public OccupancyWidgetDTO Occupancy { get; set; }
    }
}
