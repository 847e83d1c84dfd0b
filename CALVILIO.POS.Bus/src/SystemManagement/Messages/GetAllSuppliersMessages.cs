using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class GetAllSuppliersRequest : GetAllRequest<SupplierInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllSuppliersRequest() : base()
    {
    }
}

#endregion

#region Response

/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class GetAllSuppliersResponse : GetAllResponse<SupplierInListDTO>
{
    /// <summary>
    /// 생성자.
    /// </summary>
    public GetAllSuppliersResponse() : base()
    {
        // All starts as an empty array, not null, so having no suppliers reads as zero items and
        // needs no null check.
        All = new SupplierInListDTO[] { };
    }

    /// <summary>
    /// 모든 데이터의 정보를 설정하거나 가져옵니다.
    /// </summary>
    public override SupplierInListDTO[] All { get; set; }
}

#endregion
