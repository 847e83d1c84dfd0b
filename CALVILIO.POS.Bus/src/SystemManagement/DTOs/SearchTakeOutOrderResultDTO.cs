/*
 * Returns a found sales order together with its print previews. The constructor gives an empty
 * order object and an empty preview array rather than nulls.
 */
using CALVILIO.POS.Bus.Printing.DTOs;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.DTOs
{
    public class SearchTakeOutOrderResultDTO
    {

        public SearchTakeOutOrderResultDTO()
        {
            SalesOrder = new SalesOrderDTO();
            Previews = [];
        }
        public SalesOrderDTO SalesOrder { get; set; }
        public PrintPreviewDTO[] Previews { get; set; }
    }
}
