/*
 * Edit request that selects a warehouse by Id; Id defaults to zero until the caller sets it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute()]
    public class EditWarehouseRequest : EditRequest<WarehouseForEditionDTO>
    {
        public EditWarehouseRequest() { Id = 0; }

        public override int Id { get; set; }
    }
}
