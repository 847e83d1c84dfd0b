/*
 * A Cashier-only button that applies a discount to the single selected ticket line by passing
 * MainViewModel.SelectedLine to SetTicketLineDiscount. The selection-screen handler throws
 * InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{37760ED5-D867-4B34-AC4B-655C27D9191B}", new[] { PosType.Cashier })]
    public class SetTicketLineDiscountButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_TICKET_LINE_DISCOUNT_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SetTicketLineDiscount;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            // A click with nothing selected returns early, so SetTicketLineDiscount never receives
            // null from this button.
            if (MainViewModel.SelectedLine == null)
                return;
            MainViewModel.SetTicketLineDiscount(MainViewModel.SelectedLine);
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
