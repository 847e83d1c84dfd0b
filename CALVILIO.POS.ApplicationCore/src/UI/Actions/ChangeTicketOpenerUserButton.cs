/*
 * Autoservicio-only action button that forwards clicks to MainViewModel.ChangeTicketOpenerUser. It
 * shows a localized caption and the skin's ChangeTicketOpenerUser icon.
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
    [ActionButton("{CE626EC3-8F35-4572-9C29-F0A08B04DEF4}", new[] { PosType.Autoservicio })]
    public class ChangeTicketOpenerUserButton : ActionButton
    {
        protected override String GetText()
        {
            return Localize.Text(Res.Web.CHANGE_TICKET_OPENER_USER_ACTION_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ChangeTicketOpenerUser;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ChangeTicketOpenerUser();
        }

        // Throws InvalidOperationException, so the opener user can only be changed through the
        // main view model path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
