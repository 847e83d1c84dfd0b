/*
 * Describes one sale center's table-order state: its id and name, a message and an enabled flag,
 * which default to 0, empty strings and false.
 */
namespace CALVILIO.POS.Bus.Common.DTOs
{
    public class TableOrderSaleCenterStatusDTO
    {
        public TableOrderSaleCenterStatusDTO()
        {
            SaleCenterId = 0;
            SaleCenterName = "";
            Message = "";
            IsEnabled = false;
        }

        public int SaleCenterId { get; set;}
        public string SaleCenterName { get; set; }
        public string Message { get; set; }
        public bool IsEnabled { get; set; }
    }
}
