/*
 * Changes the ticket's price list. It uses the localized SET_TICKET_PRICELIST_BTN caption and a
 * skin icon, and a main-screen click calls SetTicketPriceList. The selection-screen handler throws
 * InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    /// <summary>
    /// Offered to the three listed POS types but not flagged ShowInSelectSaleLocation.
    /// </summary>
    [ActionButton("{109D1A70-2C7A-45C3-8124-CC3DE67DA464}", new[] { PosType.Cashier, PosType.FastFood, PosType.BarRestaurant})]
    public class SetTicketPriceListButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SET_TICKET_PRICELIST_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.SetTicketPriceList;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.SetTicketPriceList();
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
