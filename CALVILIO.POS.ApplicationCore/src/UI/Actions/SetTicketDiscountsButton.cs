/*
 * Applies discounts to the whole ticket. The caption is localized and the icon is the skin's
 * SetTicketDiscounts image. A main-screen click calls SetTicketDiscounts with no line argument,
 * unlike SetTicketLineDiscountButton, which passes the selected line.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{1B4B4F43-2FB1-4209-84C2-1FB30BA5A3A8}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SetTicketDiscountsButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_TICKET_DISCOUNTS_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SetTicketDiscounts;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SetTicketDiscounts();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            // The selection-screen handler throws InvalidOperationException instead of acting.
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
