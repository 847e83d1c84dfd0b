/*
 * Category create response that overrides the abstract Data of CreateResponse and sets it to a new
 * CategoryForEditionDTO, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateCategoryResponse : CreateResponse<CategoryForEditionDTO>
{
    public CreateCategoryResponse()
    {
        Data = new CategoryForEditionDTO();
    }

    public override CategoryForEditionDTO Data { get; set; }
}
