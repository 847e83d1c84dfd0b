using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request

/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class DuplicateSmartMenuWorkplaceGroupSettingsRequest :
DuplicateRequest<SmartMenuWorkplaceGroupSettingsForEditionDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public DuplicateSmartMenuWorkplaceGroupSettingsRequest() : base()
    {
        // Id 0 is the unset default, since int cannot be null; the caller must set the id of the
        // settings to copy before sending.
        Id = 0;
    }

    /// <summary>
    /// 참조하려는 데이터의 식별자 정보를 설정하거나 가져옵니다.
    /// </summary>
    public override int Id { get; set; }
}

#endregion

#region Response

/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class DuplicateSmartMenuWorkplaceGroupSettingsResponse :
DuplicateResponse<SmartMenuWorkplaceGroupSettingsForEditionDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public DuplicateSmartMenuWorkplaceGroupSettingsResponse() : base()
    {
        // Data starts as an empty DTO so the response never carries null; it is replaced with the
        // copied settings.
        Data = new SmartMenuWorkplaceGroupSettingsForEditionDTO();
    }

    /// <summary>
    /// 참조하려는 데이터의 정보를 설정하거나 가져옵니다.
    /// </summary>
    public override SmartMenuWorkplaceGroupSettingsForEditionDTO Data { get; set; }
}

#endregion
