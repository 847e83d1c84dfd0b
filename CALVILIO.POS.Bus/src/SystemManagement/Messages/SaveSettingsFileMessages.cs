using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class SaveTablePaymentSettingsRequest : SaveRequest<SettingsFileForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public SaveTablePaymentSettingsRequest() : base()
{
// Data starts as an empty SettingsFile DTO so the request never carries null; the caller replaces
// it with the settings to save.
Data = new SettingsFileForEditionDTO();
}
/// <summary>
/// 저장하려는 데이터의 정보를 설정하거나 가져옵니다.
/// </summary>
public override SettingsFileForEditionDTO Data { get; set; }
}

#endregion

#region Response
/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class SaveTablePaymentSettingsResponse : SaveResponse<SettingsFileForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public SaveTablePaymentSettingsResponse() : base()
{
}
}

#endregion
