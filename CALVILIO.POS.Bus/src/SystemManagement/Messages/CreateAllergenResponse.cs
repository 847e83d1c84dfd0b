/*
 * Allergen create response that overrides the abstract Data declared by CreateResponse and sets it
 * to a new AllergenForEditionDTO, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class CreateAllergenResponse : CreateResponse<AllergenForEditionDTO>
{
    public CreateAllergenResponse()
    {
        Data = new AllergenForEditionDTO();
    }

    public override AllergenForEditionDTO Data { get; set; }
}
