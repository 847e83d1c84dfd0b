/*
 * Autoservicio-only action button that opens editing of the ticket tip through
 * MainViewModel.EditTicketTip. It is shown with the skin's TipSettings icon.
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
    [ActionButton("{00C659B0-5235-47A3-ACE8-3F323EA244F2}", new[] { PosType.Autoservicio })]
    public class EditTicketTipButton : ActionButton
    {
        protected override String GetText()
        {
            return Localize.Text(Res.Web.EDIT_TICKET_TIP);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.TipSettings;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.EditTicketTip();
        }

        // Throws InvalidOperationException, so the tip can only be edited through the main view
        // model path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
