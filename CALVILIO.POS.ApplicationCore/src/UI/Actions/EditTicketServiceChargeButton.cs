/*
 * Autoservicio-only action button that opens editing of the ticket's service charge through
 * MainViewModel.EditTicketServiceCharge. It shows the skin's ServiceCharge icon.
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
    [ActionButton("{E920F2EB-848E-4BA1-8C5D-67C1EC239F49}", new[] { PosType.Autoservicio })]
    public class EditTicketServiceChargeButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.EDIT_TICKET_SERVICE_CHARGE);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ServiceCharge;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.EditTicketServiceCharge();
        }

        // Throws InvalidOperationException, so the service charge is only editable through the
        // main view model path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
