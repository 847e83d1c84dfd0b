/*
 * Allergen validation request that carries the allergen in Data, which overrides the abstract
 * ValidateRequest member and starts as a new AllergenForEditionDTO.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class ValidateAllergenRequest : ValidateRequest<AllergenForEditionDTO>
{
    public ValidateAllergenRequest()
    {
        Data = new AllergenForEditionDTO();
    }

    public override AllergenForEditionDTO Data { get; set; }
}
