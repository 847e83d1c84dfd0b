/*
 * Lets the user pick an open ticket from either screen. The caption is localized, the icon is
 * taken from the current skin, and each click handler forwards to SelectOpenTicket on its own view
 * model.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Offered to all three listed POS types and flagged ShowInSelectSaleLocation.
    /// </summary>
    [ActionButton("{8B31410E-DC74-4253-A362-F90998EAD22C}", new[] { PosType.Cashier, PosType.BarRestaurant, PosType.FastFood }, ShowInSelectSaleLocation = true)]
    public class SelectOpenTicketButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SELECT_OPEN_TICKET_ACTION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SelectOpenTicket;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SelectOpenTicket();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.SelectOpenTicket();
        }
    }
}
