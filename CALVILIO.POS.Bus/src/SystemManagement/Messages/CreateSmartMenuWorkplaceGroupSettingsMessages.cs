using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class CreateSmartMenuWorkplaceGroupSettingsRequest : CreateRequest<SmartMenuWorkplaceGroupSettingsForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public CreateSmartMenuWorkplaceGroupSettingsRequest() : base()
{
}
}

#endregion

#region Response
/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class CreateSmartMenuWorkplaceGroupSettingsResponse : CreateResponse<SmartMenuWorkplaceGroupSettingsForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public CreateSmartMenuWorkplaceGroupSettingsResponse() : base()
{
// Data starts as an empty DTO so readers of a new response never meet null; the create handler is
// expected to replace it with the new settings.
Data = new SmartMenuWorkplaceGroupSettingsForEditionDTO();
}
/// <summary>
/// 생성하려는 데이터의 정보를 설정하거나 가져옵니다.
/// </summary>
public override SmartMenuWorkplaceGroupSettingsForEditionDTO Data { get; set; }
}

#endregion
