/*
 * Create response for a warehouse. The constructor sets Data to a new WarehouseForEditionDTO, so
 * Data starts out non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class CreateWarehouseResponse : CreateResponse<WarehouseForEditionDTO>
    {
        public CreateWarehouseResponse() { Data = new WarehouseForEditionDTO(); }

        public override WarehouseForEditionDTO Data { get; set; }
    }
}
