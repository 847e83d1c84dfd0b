using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// Request를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage(IsBlocking = true)] 
public class ValidateSystemOfMeasurementRequest : ValidateRequest<SystemOfMeasurementForEditionDTO>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateSystemOfMeasurementRequest() : base()
{
// Data starts as an empty DTO so the validation target is never null; the caller replaces it with
// the measurement system to check.
Data = new SystemOfMeasurementForEditionDTO();
}
#endregion
#region Method
/// <summary>
/// Validation 체크 대상 데이터 값을 설정하거나 가져옵니다.
/// </summary>
public override SystemOfMeasurementForEditionDTO Data { get; set; }
#endregion
}
#endregion

#region Response
/// <summary>
/// Response를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage]
public class ValidateSystemOfMeasurementResponse : ValidateResponse<SystemOfMeasurementForEditionDTO>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateSystemOfMeasurementResponse()
{
// Notification is set so the validation result is never null, even before any check has run.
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
