/*
 * Action labelled and given an icon for parking a ticket, tagged for the Cashier, Manager and
 * Table PosType values. It supplies its localized text and its skin icon, and it sets neither a
 * ShowInSelectSaleLocation flag nor a Module.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{763C4F6E-3BC3-4BE5-A94F-7B1F355D0260}", PosType.Cashier, PosType.Manager, PosType.Table)]
    public class ParkTicketButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PARK_TICKET_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.ParkTicket;


        protected override void OnClickWhenMainViewModelIsNotNull()
        {
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
        }
    }
}
