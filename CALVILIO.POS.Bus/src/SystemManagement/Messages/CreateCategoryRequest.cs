/*
 * Category create request with no members; its generic argument ties it to the category edition
 * DTO that CreateCategoryResponse returns.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateCategoryRequest : CreateRequest<CategoryForEditionDTO>
{
    public CreateCategoryRequest() { }
}
