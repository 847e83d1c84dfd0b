/*
 * Category get-all request with no members; its generic argument matches the CategoryInListDTO
 * array returned in GetAllCategoriesResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class GetAllCategoriesRequest : GetAllRequest<CategoryInListDTO>
{
    public GetAllCategoriesRequest() { }
}
