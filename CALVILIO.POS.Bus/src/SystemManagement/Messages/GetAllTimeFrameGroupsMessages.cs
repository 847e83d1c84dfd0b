using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllTimeFrameGroupsRequest : GetAllRequest<TimeFrameGroupInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllTimeFrameGroupsRequest() : base()
    {
    }
}

#endregion

#region Response

/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class GetAllTimeFrameGroupsResponse : GetAllResponse<TimeFrameGroupInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllTimeFrameGroupsResponse() : base()
    {
        // All starts as an empty array, not null, so having no time-frame groups reads as zero
        // items and needs no null check.
        All = new TimeFrameGroupInListDTO[] { };
    }

    /// <summary>
    /// 모든 데이터의 정보를 설정하거나 가져옵니다.
    /// </summary>
    public override TimeFrameGroupInListDTO[] All { get; set; }
}

#endregion
