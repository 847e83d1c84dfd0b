using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// Request를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage(IsBlocking = true)] 
public class ValidateDeliveryAreaRequest : AbstractMessage
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateDeliveryAreaRequest()
{
// Area starts as an empty DTO so the request is never sent with a null target, even before the
// caller sets it.
Area = new DeliveryAreaDTO();
// OtherAreas starts as an empty array, not null, so code that loops over the other areas runs zero
// times when none are given instead of throwing.
OtherAreas = new DeliveryAreaDTO[] { };
}
#endregion
#region Method
/// <summary>
/// 검증할 배달 지역의 정보를 설정하거나 가져옵니다.
/// </summary>
public DeliveryAreaDTO Area { get; set; }
/// <summary>
/// 검증에 참고할 수 있는 다른 배달 지역의 정보를 설정하거나 가져옵니다.
/// </summary>
public DeliveryAreaDTO[] OtherAreas { get; set; }
#endregion
}
#endregion
#region Response
/// <summary>
/// Response를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage]
public class ValidateDeliveryAreaResponse : AbstractMessage
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateDeliveryAreaResponse()
{
// This response derives straight from AbstractMessage, not ValidateResponse, so Notification is
// its own property here, not an override; it is set so the result is never null.
Notification = new NotificationDTO();
}
#endregion
#region Method
/// <summary>
/// Notification의 Validation 체크 결과 값을 설정하거나 가져옵니다.
/// </summary>
public NotificationDTO Notification { get; set; }
#endregion
}
#endregion
