/*
 * Response message built on the generic ValidateResponse base for recipes; it overrides
 * Notification and creates a NotificationDTO, so it starts non-null.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage]
    public class ValidateRecipeResponse : ValidateResponse<PosDTO.RecipeForEditionDTO>
    {
        public ValidateRecipeResponse()
        {
            // Default values
            Notification = new PosDTO.NotificationDTO();
        }   

        public override PosDTO.NotificationDTO Notification { get; set; }
    }
}
