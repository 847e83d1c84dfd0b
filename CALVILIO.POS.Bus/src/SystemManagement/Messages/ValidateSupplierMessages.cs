using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// Request를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage(IsBlocking = true)] 
public class ValidateSupplierRequest : ValidateRequest<SupplierForEditionDTO>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateSupplierRequest() : base()
{
// Data starts as an empty DTO so the validation target is never null; the caller replaces it with
// the supplier to check.
Data = new SupplierForEditionDTO();
}
#endregion
#region Method
/// <summary>
/// Validation 체크 대상 데이터 값을 설정하거나 가져옵니다.
/// </summary>
public override SupplierForEditionDTO Data { get; set; }
#endregion
}
#endregion

#region Response
/// <summary>
/// Response를 처리하는 클래스입니다.
/// </summary>
[TypeScriptMessage]
public class ValidateSupplierResponse : ValidateResponse<SupplierForEditionDTO>
{
#region Constructor
/// <summary>
/// 생성자.
/// </summary>
public ValidateSupplierResponse()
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
