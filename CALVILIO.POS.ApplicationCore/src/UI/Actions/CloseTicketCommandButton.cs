/*
 * Action button that closes the current ticket through MainViewModel.CloseTicket. It is offered to
 * the Autoservicio, Tactil and Administracion POS types.
 */
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{E23C572D-E8CD-40af-8B17-FAA492B11C87}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion })]
    public class CloseTicketCommandButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CLOSE_TICKET_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CloseTicket;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.CloseTicket();
        }

        // Throws InvalidOperationException, which refuses to close a ticket from the sale-location
        // selection screen.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
