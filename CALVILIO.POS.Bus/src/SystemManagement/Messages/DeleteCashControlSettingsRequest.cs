/*
 * Cash control settings delete request that names its target by the Id it overrides from
 * DeleteRequest; Id starts at 0 until set.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class DeleteCashControlSettingsRequest : DeleteRequest<SettingsFileInListDTO>
{
    public DeleteCashControlSettingsRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
