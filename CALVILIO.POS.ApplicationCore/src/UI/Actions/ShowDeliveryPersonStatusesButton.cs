/*
 * A Cashier button for delivery person statuses that works on both screens. Each handler calls
 * ShowDeliveryPersonBalances on its own view model, and the icon is the skin's
 * DeliveryPersonBalance image.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Module is Delivery and ShowInSelectSaleLocation is set.
    /// </summary>
    [ActionButton("{E9787D07-31B9-48B1-986F-181D1912FD5B}", new[] { PosType.Cashier }, ShowInSelectSaleLocation = true, Module = "Delivery")]
    public class ShowDeliveryPersonStatusesButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_DELIVERY_PERSON_STATUSES_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.DeliveryPersonBalance;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ShowDeliveryPersonBalances();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ShowDeliveryPersonBalances();
        }
    }
}
