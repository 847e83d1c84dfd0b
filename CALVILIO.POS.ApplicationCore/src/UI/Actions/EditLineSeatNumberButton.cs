/*
 * Action button that edits the seat number of a ticket line through
 * MainViewModel.EditLineSeatNumber. It is offered to the Autoservicio, Administracion and Tactil
 * POS types.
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
    [ActionButton("{AD91CF02-260C-4BBF-997B-B41D08214370}", new[] { PosType.Autoservicio, PosType.Administracion, PosType.Tactil })]
    public class EditLineSeatNumberButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.EDIT_LINE_SET_NUMBER_BTN);
        }

        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.EditLineSeatNumber;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.EditLineSeatNumber();
        }

        // Throws InvalidOperationException, so the seat number cannot be edited when the click
        // comes through the sale-location selection path.
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
