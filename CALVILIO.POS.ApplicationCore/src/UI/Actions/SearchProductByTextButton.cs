/*
 * A product text-search button with a localized caption and a skin icon. Neither click handler
 * calls a view-model method: both throw InvalidOperationException, so a click routed through
 * either override ends in an exception.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{035D009E-9C93-41EC-A3EC-CE72D615A98B}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SearchProductByTextButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SEARCH_PRODUCT_BY_TEXT_ACTION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SearchProductByText;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // The main-screen and selection-screen handlers throw the same exception with the same
            // message. Code that reaches either path must be ready to handle
            // InvalidOperationException.
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
