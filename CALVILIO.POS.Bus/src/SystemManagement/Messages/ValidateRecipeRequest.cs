/*
 * Request message built on the generic ValidateRequest base and typed for RecipeForEditionDTO; it
 * overrides Data, fills it with a new recipe, and is flagged IsBlocking.
 */
using PosDTO = CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages
{
    [TypeScriptMessage(IsBlocking = true)]
    public class ValidateRecipeRequest : ValidateRequest<PosDTO.RecipeForEditionDTO>
    {
        public ValidateRecipeRequest()
        {
            // default values            
            Data = new PosDTO.RecipeForEditionDTO();
        }

        public override PosDTO.RecipeForEditionDTO Data { get; set; }
    }
}
