/*
 * Allergen edit request that names the allergen only by the Id it overrides from EditRequest; Id
 * starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class EditAllergenRequest : EditRequest<AllergenForEditionDTO>
{
    public EditAllergenRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
