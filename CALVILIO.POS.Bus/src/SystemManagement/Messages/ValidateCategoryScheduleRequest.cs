/*
 * Category schedule validation request that carries a CategoryScheduleDTO in Data, which overrides
 * the abstract ValidateRequest member and starts as a new instance.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateCategoryScheduleRequest : ValidateRequest<CategoryScheduleDTO>
{
    public ValidateCategoryScheduleRequest()
    {
        Data = new CategoryScheduleDTO();
    }

    public override CategoryScheduleDTO Data { get; set; }
}
