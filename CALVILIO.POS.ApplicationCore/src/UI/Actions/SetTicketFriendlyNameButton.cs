/*
 * Sets a ticket's friendly name. The caption comes from the TICKET_FRIENDLY_NAME_BTN resource and
 * the icon from the skin. A main-screen click calls SetTicketFriendlyName, and the
 * selection-screen handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{3208E642-C860-4241-8F84-08CABB99C3E2}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SetTicketFriendlyNameButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.TICKET_FRIENDLY_NAME_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.TicketFriendlyName;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // No ticket is passed, so the call depends only on the state the main view model
            // already holds.
            MainViewModel.SetTicketFriendlyName();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
