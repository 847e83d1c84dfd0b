/*
 * Category delete response that declares no members, and its DeleteResponse base declares none
 * either.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DeleteCategoryResponse : DeleteResponse<CategoryInListDTO>
{
    public DeleteCategoryResponse() { }
}
