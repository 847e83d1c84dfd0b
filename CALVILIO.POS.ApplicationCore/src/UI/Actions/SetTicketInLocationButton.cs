/*
 * Its main-screen click calls SetTicketInLocation. The caption is the localized
 * SELECT_TICKET_IN_LOCATION_BTN text and the icon is the skin's SelectTicketInLocation image. The
 * selection-screen handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{C707EF14-BB93-46DC-9163-701494C156E1}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant })]
    public class SetTicketInLocationButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SELECT_TICKET_IN_LOCATION_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SelectTicketInLocation;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // The button passes no line or ticket argument to the view model.
            MainViewModel.SetTicketInLocation();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
