/*
 * Searches for a closed ticket from either the main screen or the sale-location selection screen.
 * Each click path calls FindClosedTicket on its own view model.
 */
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Shown on the Autoservicio, Tactil and Administracion POS types. ShowInSelectSaleLocation is
    /// set, matching the forwarding second handler.
    /// </summary>
    [ActionButton("{2F7AE16D-12D0-4a39-8896-F6EC6F8D2564}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion }, ShowInSelectSaleLocation = true)]
    public class FindClosedTicketButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.FIND_TICKET_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.FindTicket;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.FindClosedTicket();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            SelectSaleLocationViewModel.FindClosedTicket();
        }
    }
}
