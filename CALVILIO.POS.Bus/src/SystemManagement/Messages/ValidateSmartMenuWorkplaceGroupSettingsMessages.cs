using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// Request를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage(IsBlocking = true)] 
public class ValidateEditSmartMenuWorkplaceGroupSettingsRequest : ValidateRequest<
SmartMenuWorkplaceGroupSettingsForEditionDTO>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateEditSmartMenuWorkplaceGroupSettingsRequest() : base()
{
// Data starts as an empty DTO so the validation target is never null; the caller replaces it with
// the settings to check.
Data = new SmartMenuWorkplaceGroupSettingsForEditionDTO();
}
#endregion
#region Method
/// <summary>
/// Validation 체크 대상 데이터 값을 설정하거나 가져옵니다.
/// </summary>
public override SmartMenuWorkplaceGroupSettingsForEditionDTO Data { get; set; }
#endregion
}
#endregion

#region Response
/// <summary>
/// Response를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage]
public class ValidateEditSmartMenuWorkplaceGroupSettingsResopnse :
ValidateResponse<SmartMenuWorkplaceGroupSettingsForEditionDTO>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateEditSmartMenuWorkplaceGroupSettingsResopnse()
{
// Notification is set so the validation result is never null, even when nothing has been checked
// yet.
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
#endregion
