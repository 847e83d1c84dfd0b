/*
 * A Cashier-only button that shows the data sheet of the product on the selected ticket line. It
 * passes that product's SaleFormatId and the current ticket's Location to ShowProductDetails. The
 * selection-screen handler throws InvalidOperationException.
 */
using System;
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{F87600DF-2224-448D-9E5F-0630B1CE2B2C}", new[] { PosType.Cashier })]
    public class ShowProductDetailsBySaleFormatIdButton : ActionButton
    {
        protected override string GetText()
        {
            return Localize.Text(Res.Web.SHOW_PRODUCT_DETAILS_BY_SALEFORMAT_ID_BTN);
        }

        protected override System.Drawing.Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.ProductDataSheet;
        }

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            TicketLineDTO line = MainViewModel.SelectedLine;
            // With no selected line, no details are shown and nothing else happens.
            if (line == null)
                return;
            // line.Product and MainViewModel.Ticket are dereferenced without checks, so both must
            // be non-null once a line is selected.
            MainViewModel.ShowProductDetails(line.Product.SaleFormatId, MainViewModel.Ticket.Location);
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
    }
}
