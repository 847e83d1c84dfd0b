using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllSystemOfMeasurementsRequest : GetAllRequest<SystemOfMeasurementInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllSystemOfMeasurementsRequest() : base()
    {
    }
}

#endregion

#region Response

/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class GetAllSystemOfMeasurementsResponse : GetAllResponse<SystemOfMeasurementInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllSystemOfMeasurementsResponse() : base()
    {
        // All starts as an empty array, not null, so having no measurement systems reads as zero
        // items and needs no null check.
        All = new SystemOfMeasurementInListDTO[] { };
    }

    /// <summary>
    /// 모든 데이터의 정보를 설정하거나 가져옵니다.
    /// </summary>
    public override SystemOfMeasurementInListDTO[] All { get; set; }
}

#endregion
