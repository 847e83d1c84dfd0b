/*
 * Applies offers to the ticket. The caption comes from OFFER_BTN and the icon from the skin's
 * Offer image. A main-screen click calls SetTicketOffers with no arguments, and the
 * selection-screen handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Available to Cashier, FastFood and BarRestaurant, without the selection-screen flag.
    /// </summary>
    [ActionButton("{5F3E22CB-2B4E-46E6-BF05-168437E35183}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SetTicketOffersButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.OFFER_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.Offer;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SetTicketOffers();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
