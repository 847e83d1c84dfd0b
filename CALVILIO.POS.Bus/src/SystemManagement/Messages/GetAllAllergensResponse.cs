/*
 * Allergen get-all response; All overrides the abstract array of GetAllResponse and starts as
 * Array.Empty, a shared zero-length array, so an unfilled reply lists nothing.
 */
using System;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetAllAllergensResponse : GetAllResponse<AllergenInListDTO>
{
    public GetAllAllergensResponse()
    {
        All = Array.Empty<AllergenInListDTO>();
    }

    public override AllergenInListDTO[] All { get; set; }
}
