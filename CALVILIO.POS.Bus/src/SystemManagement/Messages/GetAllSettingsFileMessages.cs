using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllTablePaymentSettingsRequest : GetAllRequest<SettingsFileInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllTablePaymentSettingsRequest() : base()
    {
    }
}

#endregion

#region Response

/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class GetAllTablePaymentSettingsResponse : GetAllResponse<SettingsFileInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllTablePaymentSettingsResponse() : base()
    {
        // Table-payment settings travel as SettingsFile DTOs; All starts empty, not null, so no
        // settings reads as zero items.
        All = new SettingsFileInListDTO[] { };
    }

    /// <summary>
    /// 모든 데이터의 정보를 설정하거나 가져옵니다.
    /// </summary>
    public override SettingsFileInListDTO[] All { get; set; }
}

#endregion
