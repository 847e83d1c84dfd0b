using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request

/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class EditTimeFrameGroupRequest : EditRequest<TimeFrameGroupForEditionDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public EditTimeFrameGroupRequest() : base()
    {
        // Id 0 is the unset default; the caller must set the id of the time-frame group to load
        // for editing.
        Id = 0;
    }

    /// <summary>
    /// 조회하고자 하는 원하는 대상의 Id를 설정하거나 가져옵니다.
    /// </summary>
    public override int Id { get; set; }
}
#endregion
