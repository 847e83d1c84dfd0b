/*
 * Declares the reply holding RecipeItemCostPricesDTO entries, derived from AbstractMessage; Items
 * starts as an empty array, so an unfilled reply has zero entries.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetRecipeItemCostPricesResponse : AbstractMessage
{
  public GetRecipeItemCostPricesResponse()
  {
    Items = [];
  }

  public RecipeItemCostPricesDTO[] Items { get; set; }
}
