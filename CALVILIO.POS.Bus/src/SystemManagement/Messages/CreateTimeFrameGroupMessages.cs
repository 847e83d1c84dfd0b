using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class CreateTimeFrameGroupRequest : CreateRequest<TimeFrameGroupForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public CreateTimeFrameGroupRequest() : base()
{
}
}

#endregion

#region Response
/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class CreateTimeFrameGroupResponse : CreateResponse<TimeFrameGroupForEditionDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public CreateTimeFrameGroupResponse() : base()
{
// Data starts as an empty DTO so readers never meet null; the create handler replaces it with the
// new time-frame group.
Data = new TimeFrameGroupForEditionDTO();
}
/// <summary>
/// 생성하려는 데이터의 정보를 설정하거나 가져옵니다.
/// </summary>
public override TimeFrameGroupForEditionDTO Data { get; set; }
}

#endregion
