/*
 * Duplicate response for a warehouse. The constructor assigns a new WarehouseForEditionDTO to
 * Data, so Data is non-null right after construction.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class DuplicateWarehouseResponse : DuplicateResponse<WarehouseForEditionDTO>
    {
        public DuplicateWarehouseResponse() { Data = new WarehouseForEditionDTO(); }

        public override WarehouseForEditionDTO Data { get; set; }
    }
}
