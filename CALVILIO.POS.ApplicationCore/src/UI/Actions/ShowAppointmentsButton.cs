/*
 * Shows appointments from either screen. The caption is localized, the icon is the skin's
 * ShowAppointments image, and both handlers forward to a ShowAppointments method on their own view
 * model.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Covers all three POS types and sets ShowInSelectSaleLocation, matching the two working
    /// handlers.
    /// </summary>
    [ActionButton("{55956D5D-BA8D-4B16-927A-2EE915FFF4DE}", new[] { PosType.Cashier, PosType.BarRestaurant, PosType.FastFood }, ShowInSelectSaleLocation = true)]
    public class ShowAppointmentsButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_APPOINTMENTS_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ShowAppointments;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ShowAppointments();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.ShowAppointments();
        }
    }
}
