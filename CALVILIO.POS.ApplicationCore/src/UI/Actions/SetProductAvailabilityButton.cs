/*
 * A Cashier button for product availability that works on both screens. The caption is localized,
 * the icon is the skin's ProductAvailability image, and each click handler calls
 * SetProductAvailability on its own view model.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// ShowInSelectSaleLocation is set, consistent with the selection-screen handler doing real
    /// work.
    /// </summary>
    [ActionButton("{13BF4579-2370-4448-A0C6-3F867E0BE0A3}", new[] { PosType.Cashier }, ShowInSelectSaleLocation = true)]
    public class SetProductAvailabilityButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_PRODUCT_AVAILABILITY_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ProductAvailability;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SetProductAvailability();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.SetProductAvailability();
        }
    }
}
