/*
 * Assigns the buyer customer. The caption comes from the localized SET_BUYER_CUSTOMER resource and
 * the icon from the skin's Customer image. A main-screen click calls SetBuyerCustomer with no
 * arguments.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{39AE7B3C-83BD-4904-8FA7-8E12A8FF2DDF}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SetBuyerCustomerButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_BUYER_CUSTOMER);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.Customer;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SetBuyerCustomer();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            // Selection-screen clicks throw InvalidOperationException, so this action only works
            // through the main-screen handler.
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
