/*
 * Declares a request carrying ingredient ids, derived directly from AbstractMessage; IngredientIds
 * starts as an empty array, not null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetRecipeItemCostPricesRequest : AbstractMessage
{
  public GetRecipeItemCostPricesRequest()
  {
    IngredientIds = [];
  }

  public int[] IngredientIds { get; set; }
}
