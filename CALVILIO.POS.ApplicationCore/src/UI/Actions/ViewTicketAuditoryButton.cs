/*
 * Action button for the Restaurant, Retail and JunketPhone POS types that opens the current
 * ticket's audit view from the main view. A click from sale-location selection throws
 * NotSupportedException.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using System.Drawing;
using SkinnableControls = CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{9DD6685F-846C-442C-A287-E71CDC9A4EFD}", PosType.Restaurant, PosType.Retail, PosType.JunketPhone)]
    public class ViewTicketAuditoryButton : ActionButton
    {
        protected override string GetText()
        {
            return Res.Web.VIEW_TICKET_AUDITORY_BTN.Localize();
        }

        protected override Image? GetImage()
        {
            return SkinnableControls.SkinManager.CurrentSkin.Icons.ViewTicketAuditory;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            this.MainViewModel!.ShowTicketAuditory();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new NotSupportedException();
        }
    }
}
