/*
 * Declares the reply listing related recipe items, addins and menus, derived from AbstractMessage;
 * its constructor starts all three arrays empty, so an unfilled reply reports none of each rather
 * than null.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Common;

namespace CALVILIO.POS.Bus.SystemManagement.Messages;

[TypeScriptMessage]
public class GetRelatedProductsResponse : AbstractMessage
{
  public GetRelatedProductsResponse()
  {
    RecipeItems = [];
    Addins = [];
    Menus = [];
  }

  public RelatedRecipeItemDTO[] RecipeItems { get; set; }
  public RelatedAddinDTO[] Addins { get; set; }
  public RelatedMenuDTO[] Menus { get; set; }
}
