/*
 * Defines an action button that cancels the current ticket. It takes a localized caption and the
 * current skin's icon, and forwards the click to the main view model. It refuses the action when
 * the click comes through the sale-location selection path.
 */
using System;
using System.Drawing;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Offered to the Autoservicio, Tactil and Administracion POS types, and it sets no
    /// ShowInSelectSaleLocation flag.
    /// </summary>
    [ActionButton("{F074F325-4522-4c93-95EA-316F09724CEB}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion })]
    public class CancelTicketButton : ActionButton
    {
        protected override String GetText()
        {
            return Localize.Text(Res.Web.CANCEL_TICKET_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CancelTicket;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.CancelTicket();
        }

        // Throws InvalidOperationException, so a cancel request from the sale-location screen
        // fails loudly rather than doing nothing.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
