using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class CreateTablePaymentSettingsRequest : CreateRequest<SettingsFileForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public CreateTablePaymentSettingsRequest() : base()
{
}
}

#endregion

#region Response
/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class CreateTablePaymentSettingsResponse : CreateResponse<SettingsFileForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public CreateTablePaymentSettingsResponse() : base()
{
// Data starts as an empty SettingsFile DTO so readers never meet null; the create handler replaces
// it with the new settings.
Data = new SettingsFileForEditionDTO();
}
/// <summary>
/// 생성하려는 데이터의 정보를 설정하거나 가져옵니다.
/// </summary>
public override SettingsFileForEditionDTO Data { get; set; }
}

#endregion
