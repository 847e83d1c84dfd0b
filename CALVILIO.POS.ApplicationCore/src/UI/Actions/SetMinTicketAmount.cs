/*
 * A minimum-ticket-amount button with a localized caption and a skin icon. Both click handlers
 * throw InvalidOperationException, so a click reaches no view-model method.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{926568E6-AC18-4831-837F-11E983035389}", new[] { PosType.Cashier, PosType.BarRestaurant, PosType.FastFood })]
    public class SetMinTicketAmount : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_MIN_TICKET_AMOUNT_ACTION_BUTTON);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SetMinTicketAmount;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // The message here reads "en esta pantalla" where the other buttons say "desde esta
            // pantalla". Code that matches on the exact text will therefore see two variants.
            throw new InvalidOperationException("Operación no permitida en esta pantalla");
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida en esta pantalla");
        }
    }
}
