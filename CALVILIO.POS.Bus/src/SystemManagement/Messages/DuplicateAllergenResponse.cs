/*
 * Allergen duplicate response that overrides the abstract Data of DuplicateResponse and sets it to
 * a new AllergenForEditionDTO, so Data starts non-null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class DuplicateAllergenResponse : DuplicateResponse<AllergenForEditionDTO>
{
    public DuplicateAllergenResponse()
    {
        Data = new AllergenForEditionDTO();
    }

    public override AllergenForEditionDTO Data { get; set; }
}
