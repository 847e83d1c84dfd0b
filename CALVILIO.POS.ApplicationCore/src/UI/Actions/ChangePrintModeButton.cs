/*
 * Changes the ticket print mode through MainViewModel.ChangePrintMode. Only the Autoservicio POS
 * type lists this button. Its icon and caption mirror MainViewModel.WhenPrint each time the view
 * model change hook runs.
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
    [ActionButton("{97CAA18E-85F9-4297-987A-3A9C2C787F81}", new[] { PosType.Autoservicio })]
    public class ChangePrintModeButton : ActionButton
    {
        // The starting caption and icon are those of the Always mode, so the button reads as
        // Always until the hook sets another state.
        protected override String GetText()
        {
            return Localize.Text(Res.Web.PRINT_ALWAYS_ACTION_BTN);
        }
        protected override Image GetImage()
        {
            return SkinManager.CurrentSkin.Icons.PrintTicketAlways;
        }
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            MainViewModel.ChangePrintMode();
        }
        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
        {
            throw new InvalidOperationException("Operación no permitida desde esta pantalla");
        }
        protected override void OnMainViewModelChanged()
        {
            // Each handled value sets Image and Text together, so the two stay in step. Any
            // WhenPrint value other than Always, Never or AskUser matches no case and leaves the
            // previous icon and caption in place.
            switch (MainViewModel.WhenPrint)
            {
                case WhenPrint.Always:
                    Image = SkinManager.CurrentSkin.Icons.PrintTicketAlways;
                    Text = Localize.Text(Res.Web.PRINT_ALWAYS_ACTION_BTN);
                    break;
                case WhenPrint.Never:
                    Image = SkinManager.CurrentSkin.Icons.PrintTicketNever;
                    Text = Localize.Text(Res.Web.PRINT_NEVER_ACTION_BTN);
                    break;
                case WhenPrint.AskUser:
                    Image = SkinManager.CurrentSkin.Icons.PrintTicketAsk;
                    Text = Localize.Text(Res.Web.PRINT_ASK_ACTION_BTN);
                    break;
            }
        }
    }
}
