/*
 * Shows which preparation order is the current default and lets the user change it. The caption is
 * a format resource filled with either the current order's name or a localized message about using
 * the default.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{13950A43-E575-44B8-ACA4-B3006A4ED02F}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion })]
    public class ChangeDefaultPreparationOrderButton : ActionButton
    {
        // GetText has no view model to read, so it always fills the format argument with the
        // use-default message.
        protected override String GetText()
        {
            var noDefinedText = Localize.Text(Res.Msg.MSG_USE_DEFAULT_PREPARATION_ORDER);
            return Localize.Text(Res.Web.CHANGE_DEFAULT_PREPARATION_ORDER_ACTION_BTN, noDefinedText);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.PreparationOrder;
        }

        // Throws InvalidOperationException, so the default order can only be changed through the
        // main view model path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }

        // Rebuilds the caption from MainViewModel.PreparationOrder. For example, an order named
        // Grill gives the format text with Grill, and a null order falls back to the use-default
        // message.
        protected override void OnMainViewModelChanged()
        {
            var preparationOrder = MainViewModel.PreparationOrder;
            var text = preparationOrder != null
                ? preparationOrder.Name
                : Localize.Text(Res.Msg.MSG_USE_DEFAULT_PREPARATION_ORDER);
            Text = Localize.Text(Res.Web.CHANGE_DEFAULT_PREPARATION_ORDER_ACTION_BTN, text);
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ChangeDefaultPreparationOrder();
        }
    }
}
