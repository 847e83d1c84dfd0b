/*
 * Autoservicio-only action button that searches pending sales orders. It uses the skin's
 * ShowSaleOrders icon and works from both the main screen and the sale-location screen.
 */
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{7EA2E353-67FA-481A-AEB3-1B702B3305A1}", new[] { PosType.Autoservicio }, ShowInSelectSaleLocation = true)]
    public class FindPendingSaleOrdersButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SEARCH_SALE_ORDERS_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ShowSaleOrders;
        }

        // Both handlers call FindPendingSalesOrders, with a plural Sales that differs from the
        // class name.
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.FindPendingSalesOrders();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.FindPendingSalesOrders();
        }
    }
}
