/*
 * Restaurant action button that shows take-out orders from the main view or from sale-location
 * selection. Because Module is "Delivery", the factory only offers this button when that module is
 * enabled.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;
using SkinnableControls = CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{40B42EB9-FDA8-4A01-BBA0-87CD8649D877}", PosType.Restaurant, ShowInSelectSaleLocation = true, Module = "Delivery")]
    public class ShowTakeOutOrdersButton : ActionButton
    {
        protected override string GetText()
        {
            return Res.Web.SHOW_TAKE_OUT_ORDERS_ACTION_BTN.Localize();
        }

        protected override Image? GetImage()
        {
            return SkinnableControls.SkinManager.CurrentSkin.Icons.ShowTakeOutOrders;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            this.MainViewModel!.ShowTakeOutOrders();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            this.SelectSaleLocationViewModel!.ShowTakeOutOrders();
        }

        /// <summary>
        /// Swaps to the "new orders" icon. The icon stays until HideNotification restores the
        /// normal one.
        /// </summary>
        public void ShowNotification()
        {
            base.Image = SkinnableControls.SkinManager.CurrentSkin.Icons.ShowTakeOutOrders_New;
        }

        public void HideNotification()
        {
            base.Image = SkinnableControls.SkinManager.CurrentSkin.Icons.ShowTakeOutOrders;
        }
    }
}
