/*
 * Save request for a warehouse, with IsBlocking set to true. The constructor gives Data a new
 * WarehouseForEditionDTO, so it is non-null before the caller fills it.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class SaveWarehouseRequest : SaveRequest<WarehouseForEditionDTO>
    {
        public SaveWarehouseRequest() { Data = new WarehouseForEditionDTO(); }

        public override WarehouseForEditionDTO Data { get; set; }
    }
}
