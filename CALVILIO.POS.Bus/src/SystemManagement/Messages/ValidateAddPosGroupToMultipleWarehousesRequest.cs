/*
 * Validation request that carries AddPosGroupToMultipleWarehousesParamsDTO in Data, with
 * IsBlocking set to true. It derives directly from AbstractMessage rather than ValidateRequest,
 * and Data starts as a new non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateAddPosGroupToMultipleWarehousesRequest: AbstractMessage
    {
        public ValidateAddPosGroupToMultipleWarehousesRequest()
        {
            Data = new AddPosGroupToMultipleWarehousesParamsDTO();
        }

        public AddPosGroupToMultipleWarehousesParamsDTO Data { get; set; }
    }
}
