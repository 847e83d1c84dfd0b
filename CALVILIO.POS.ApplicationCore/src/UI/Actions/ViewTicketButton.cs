/*
 * Action button for the Retail, JunketPhone and Restaurant POS types. Both of its click handlers
 * throw InvalidOperationException, so a click routed to them from either the main view or
 * sale-location selection raises an exception.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;
using SkinnableControls = CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{FC577191-A91E-42AB-B356-6FABFE67936E}", PosType.Retail, PosType.JunketPhone, PosType.Restaurant)]
    public class ViewTicketButton : ActionButton
    {
        protected override string GetText()
        {
            return Res.Web.VIEW_TICKET_BTN.Localize();
        }

        protected override Image? GetImage()
        {
            return SkinnableControls.SkinManager.CurrentSkin.Icons.ViewTicket;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
