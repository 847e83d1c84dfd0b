/*
 * Sets the next seat number. It has a localized caption and the skin's NextSeatNumber icon. A
 * main-screen click calls SetNextSeatNumber on the main view model, and the selection-screen
 * handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Available to Cashier, BarRestaurant and FastFood, but not flagged for the selection screen.
    /// </summary>
    [ActionButton("{5B2F43B0-447E-41EB-B651-937557D7101C}", new[] { PosType.Cashier, PosType.BarRestaurant, PosType.FastFood })]
    public class SetNextSeatNumberButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_NEXT_SEAT_NUMBER_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.NextSeatNumber;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SetNextSeatNumber();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
