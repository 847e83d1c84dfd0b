using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;
/// <summary>
/// Response를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage]
public class ValidateSmartMenuOrderSettingsResponse : ValidateResponse<SmartMenuOrderSettingsForEditionDTO>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateSmartMenuOrderSettingsResponse()
{
// The constructor fills Notification so a new response never carries a null result; validation
// writes into this object rather than creating one.
Notification = new NotificationDTO();
}
#endregion
#region Method
/// <summary>
/// Notification의 Validation 체크 결과 값을 설정하거나 가져옵니다.
/// </summary>
public override NotificationDTO Notification { get; set; }
#endregion
}
