/*
 * Validation request for a warehouse, built on ValidateRequest, with IsBlocking set to true. Data
 * starts as a new WarehouseForEditionDTO, so it is non-null.
 */
using CALVILIO.POS.Common;
using CALVILIO.POS.Bus.SystemManagement.DTOs;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateWarehouseRequest : ValidateRequest<WarehouseForEditionDTO>
    {
        public ValidateWarehouseRequest() { Data = new WarehouseForEditionDTO(); }

        public override WarehouseForEditionDTO Data { get; set; }
    }
}
