/*
 * Validation request that carries SetPosGroupsToMultipleWarehousesParamsDTO in Data, with
 * IsBlocking set to true. It derives directly from AbstractMessage instead of ValidateRequest, and
 * the constructor sets Data to a new non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateSetPosGroupsToMultipleWarehousesRequest: AbstractMessage
    {
        public ValidateSetPosGroupsToMultipleWarehousesRequest()
        {
            Data = new SetPosGroupsToMultipleWarehousesParamsDTO();
        }

        public SetPosGroupsToMultipleWarehousesParamsDTO Data { get; set; }
    }
}
