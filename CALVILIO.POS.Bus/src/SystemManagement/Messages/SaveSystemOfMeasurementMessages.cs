using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class SaveSystemOfMeasurementRequest : SaveRequest<SystemOfMeasurementForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public SaveSystemOfMeasurementRequest() : base()
{
// Data starts as an empty DTO so the request never carries null; the caller replaces it with the
// measurement system to save.
Data = new SystemOfMeasurementForEditionDTO();
}
/// <summary>
/// 저장하려는 데이터의 정보를 설정하거나 가져옵니다.
/// </summary>
public override SystemOfMeasurementForEditionDTO Data { get; set; }
}

#endregion

#region Response
/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class SaveSystemOfMeasurementResponse : SaveResponse<SystemOfMeasurementForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public SaveSystemOfMeasurementResponse() : base()
{
}
}

#endregion
