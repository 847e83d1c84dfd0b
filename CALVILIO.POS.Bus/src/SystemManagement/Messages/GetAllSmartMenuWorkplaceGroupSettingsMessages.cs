using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request

/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllSmartMenuWorkplaceGroupSettingsRequest : GetAllRequest<SmartMenuWorkplaceGroupSettingsInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllSmartMenuWorkplaceGroupSettingsRequest() : base()
    {
    }
}

#endregion

#region Response

/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class GetAllSmartMenuWorkplaceGroupSettingsResponse : GetAllResponse<SmartMenuWorkplaceGroupSettingsInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllSmartMenuWorkplaceGroupSettingsResponse() : base()
    {
        // All starts as an empty array, not null, so a list with no workplace group settings reads
        // as zero items and loops over it need no null check.
        All = new SmartMenuWorkplaceGroupSettingsInListDTO[] { };
    }

    /// <summary>
    /// 모든 데이터의 정보를 설정하거나 가져옵니다.
    /// </summary>
    public override SmartMenuWorkplaceGroupSettingsInListDTO[] All { get; set; }
}

#endregion
