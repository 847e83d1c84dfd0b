/*
 * Action button for the Restaurant, Retail and JunketPhone POS types that splits the current
 * ticket through the main view model. A click from sale-location selection throws
 * InvalidOperationException.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;
using SkinnableControls = CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{7A96A1ED-2331-4d22-942C-1BD083B6816D}", PosType.Restaurant, PosType.Retail, PosType.JunketPhone)]
    public class SplitTicketButton : ActionButton
    {
        protected override string GetText()
        {
            return Res.Web.SPLIT_TICKET_BTN.Localize();
        }

        protected override Image? GetImage()
        {
            return SkinnableControls.SkinManager.CurrentSkin.Icons.SplitTicket;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            this.MainViewModel!.SplitTicket();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
