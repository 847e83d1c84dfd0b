/*
 * Get-all response listing warehouses. All starts as an empty WarehouseInListDTO array, so an
 * unfilled response has zero entries.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class GetAllWarehousesResponse : GetAllResponse<WarehouseInListDTO>
    {
        public GetAllWarehousesResponse() { All = new WarehouseInListDTO[] { }; }

        public override WarehouseInListDTO[] All { get; set; }
    }
}
