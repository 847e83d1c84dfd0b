/*
 * A take-out order button tagged for the FastFood POS type only, with a localized caption and a
 * skin icon. Both click handlers throw InvalidOperationException, so no view-model method is
 * invoked from it.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{0661116C-BA13-4063-ACF6-73F76F6B31E0}", new[] { PosType.FastFood })]
    public class SearchTakeOutOrderButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_TAKE_OUT_ORDERS_ACTION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SearchTakeOutOrder;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // This handler matches the selection-screen handler below: any click that reaches
            // either override raises the exception.
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
