using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request

/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class EditSystemOfMeasurementRequest : EditRequest<SystemOfMeasurementForEditionDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public EditSystemOfMeasurementRequest() : base()
    {
        // Id 0 is the unset default; the caller must set the id of the measurement system to load
        // for editing.
        Id = 0;
    }

    /// <summary>
    /// 조회하고자 하는 원하는 대상의 Id를 설정하거나 가져옵니다.
    /// </summary>
    public override int Id { get; set; }
}
#endregion

#region Response
/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class EditSystemOfMeasurementResponse :
EditResponse<SystemOfMeasurementForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public EditSystemOfMeasurementResponse() : base()
{
// Data starts as an empty DTO so the response never carries null; it is replaced with the
// measurement system loaded for editing.
Data = new SystemOfMeasurementForEditionDTO();
}
/// <summary>
/// 편집할 데이터의 정보를 설정하거나 가져옵니다.
/// </summary>
public override SystemOfMeasurementForEditionDTO Data { get; set; }
}
#endregion
