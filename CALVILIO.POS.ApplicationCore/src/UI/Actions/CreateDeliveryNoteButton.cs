/*
 * Action button that creates a delivery note through MainViewModel.CreateDeliveryNote. It is
 * available to the Autoservicio, Tactil and Administracion POS types.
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
    [ActionButton("{EC8B52B8-28B9-4220-AB20-541BDA2E3F67}", new[] { PosType.Autoservicio, PosType.Tactil, PosType.Administracion })]
    public class CreateDeliveryNoteButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.CREATE_DELIVERY_NOTE_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.CreateDeliveryNote;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.CreateDeliveryNote();
        }

        // Throws InvalidOperationException, so a delivery note cannot be started when the click
        // comes through the sale-location selection path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
