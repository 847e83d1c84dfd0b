/*
 * Card processor settings get-all request with no members; its generic argument matches the
 * SettingsFileInListDTO array its response returns.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllCardProcessorSettingsRequest : GetAllRequest<SettingsFileInListDTO>
{
    public GetAllCardProcessorSettingsRequest() { }
}
