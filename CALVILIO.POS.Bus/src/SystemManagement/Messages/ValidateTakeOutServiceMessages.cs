using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// Request를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage(IsBlocking = true)] 
public class ValidateTakeOutServiceRequest : AbstractMessage
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateTakeOutServiceRequest()
{
// Service starts as an empty DTO so the request is never sent with a null target, even before the
// caller sets it.
Service = new TakeOutServiceDTO();
// OtherServices starts as an empty array, not null, so a comparison loop over the other services
// simply does nothing when there are none.
OtherServices = new TakeOutServiceDTO[] { };
}
#endregion
#region Method
/// <summary>
/// 검증할 포장 서비스의 정보를 설정하거나 가져옵니다.
/// </summary>
public TakeOutServiceDTO Service { get; set; }
/// <summary>
/// 검증에 참고할 수 있는 다른 포장 서비스의 정보를 설정하거나 가져옵니다.
/// </summary>
public TakeOutServiceDTO[] OtherServices { get; set; }
#endregion
}
#endregion
#region Response
/// <summary>
/// Response를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage]
public class ValidateTakeOutServiceResponse : ValidateResponse<TakeOutServiceDTO[]>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateTakeOutServiceResponse()
{
// The response is typed on an array of services, unlike the request's single Service; Notification
// is set here so the result is never null.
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
