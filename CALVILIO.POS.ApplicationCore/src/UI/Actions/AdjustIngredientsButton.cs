/*
 * Action button for adjusting ingredients, offered on both Computer and TouchScreen POS types. Its
 * text is localized and its icon comes from the current skin.
 */
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Display;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions;

[ActionButton("{3C3DAD56-0EA8-4D6D-B0EA-ABCCD1232D51}", PosType.Computer, PosType.TouchScreen)]
public class AdjustIngredientsButton : ActionButton
{
    protected override string GetText()
    {
        return Localize.Text(Res.Web.ADJUST_INGREDIENTS_BTN);
    }

    protected override Image GetImage()
    {
        return SkinManager.CurrentSkin.Icons.AdjustIngredients;
    }

    /// <summary>
    /// Both hooks are empty, so a click only raises the base Click event to its subscribers,
    /// whichever model is attached.
    /// </summary>
    protected override void OnClickWhenMainViewModelIsNotNull()
    {
    }

    protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
    {

    }
}
