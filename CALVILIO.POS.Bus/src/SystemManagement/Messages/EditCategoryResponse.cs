/*
 * Category edit response that overrides the abstract Data of EditResponse and sets it to a new
 * CategoryForEditionDTO, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditCategoryResponse : EditResponse<CategoryForEditionDTO>
{
    public EditCategoryResponse()
    {
        Data = new CategoryForEditionDTO();
    }

    public override CategoryForEditionDTO Data { get; set; }
}
