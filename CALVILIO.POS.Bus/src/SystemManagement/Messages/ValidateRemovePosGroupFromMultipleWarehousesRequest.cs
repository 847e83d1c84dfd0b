/*
 * Validation request that carries RemovePosGroupFromMultipleWarehousesParamsDTO in Data, with
 * IsBlocking set to true. It derives directly from AbstractMessage instead of ValidateRequest, and
 * the constructor sets Data to a new non-null instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessageAttribute(IsBlocking = true)]
    public class ValidateRemovePosGroupFromMultipleWarehousesRequest: AbstractMessage
    {
        public ValidateRemovePosGroupFromMultipleWarehousesRequest()
        {
            Data = new RemovePosGroupFromMultipleWarehousesParamsDTO();
        }

        public RemovePosGroupFromMultipleWarehousesParamsDTO Data { get; set; }
    }
}
