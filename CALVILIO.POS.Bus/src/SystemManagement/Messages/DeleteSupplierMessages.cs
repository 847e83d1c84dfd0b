using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

#region Request
/// <summary>
/// 요청을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage(IsBlocking = true)]
public class DeleteSupplierRequest : DeleteRequest<SupplierInListDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public DeleteSupplierRequest() : base()
{
// Id 0 is the unset default; the caller must set the id of the supplier to delete before sending.
Id = 0;
}
/// <summary>
/// 삭제하려는 데이터의 식별자 정보를 설정하거나 가져옵니다.
/// </summary>
public override int Id { get; set; }
}
#endregion

#region Response
/// <summary>
/// 응답을 처리하기 위한 클래스.
/// </summary>
[TypeScriptMessage]
public class DeleteSupplierResponse
: DeleteResponse<SupplierInListDTO>
{
/// <summary>
/// 생성자.
/// </summary>
public DeleteSupplierResponse()
{
}
}
#endregion
