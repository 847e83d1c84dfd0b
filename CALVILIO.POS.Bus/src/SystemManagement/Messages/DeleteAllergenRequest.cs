/*
 * Allergen delete request that names its target only by the Id it overrides from DeleteRequest; Id
 * starts at 0.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage(IsBlocking = true)]
public class DeleteAllergenRequest : DeleteRequest<AllergenInListDTO>
{
    public DeleteAllergenRequest()
    {
        Id = 0;
    }

    public override int Id { get; set; }
}
