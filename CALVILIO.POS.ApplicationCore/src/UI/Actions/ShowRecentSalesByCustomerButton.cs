/*
 * Shows recent sales by customer. It has a localized caption and the skin's
 * ShowRecentSalesByCustomer icon. A main-screen click calls ShowRecentSalesByCustomer with no
 * arguments, and the selection-screen handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Listed for Cashier, FastFood and BarRestaurant, without the selection-screen flag.
    /// </summary>
    [ActionButton("{5989BD8E-3B73-461B-B56B-442AB021196D}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class ShowRecentSalesByCustomerButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_RECENT_SALES_BY_CUSTOMER_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ShowRecentSalesByCustomer;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ShowRecentSalesByCustomer();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
