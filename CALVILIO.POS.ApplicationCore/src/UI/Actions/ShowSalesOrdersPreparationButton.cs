/*
 * Works on both screens and forwards each click to ShowProductsInPendingSalesOrders on the
 * relevant view model. It has a localized caption and the skin's ShowSalesOrdersPreparation icon.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Tagged for Cashier and BarRestaurant only, with FastFood excluded, and
    /// ShowInSelectSaleLocation set.
    /// </summary>
    [ActionButton("{243506DB-BAEA-447D-A8A7-69B59159940C}", new[] { PosType.Cashier, PosType.BarRestaurant }, ShowInSelectSaleLocation = true)]
    public class ShowSalesOrdersPreparationButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_SALES_ORDERS_PREPARATION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ShowSalesOrdersPreparation;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ShowProductsInPendingSalesOrders();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ShowProductsInPendingSalesOrders();
        }
    }
}
