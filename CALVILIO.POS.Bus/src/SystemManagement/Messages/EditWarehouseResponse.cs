/*
 * Edit response for a warehouse. The constructor assigns a new WarehouseForEditionDTO to Data, so
 * Data starts out non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditWarehouseResponse : EditResponse<WarehouseForEditionDTO>
    {
        public EditWarehouseResponse() { Data = new WarehouseForEditionDTO(); }

        public override WarehouseForEditionDTO Data { get; set; }
    }
}
