/*
 * Action that sends the selected ticket line to preparation, or to preparation again once the line
 * has left the New status. It is tagged for the Manager PosType only. The click handler and
 * OnMainViewModelChanged branch on the same status test, so the label and icon show which of the
 * two view-model calls a click will make.
 */
using CALVILIO.POS.Bus.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Common.Ordering;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.UI.SkinnableControls;
using System;
using System.Drawing;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    [ActionButton("{F3AF946D-3941-4E38-8FBE-5BE2C2C6FCE4}", PosType.Manager)]
    public class PrepareTicketLineButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.PREPARE_TICKET_LINE_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.PrepareTicketLine;

        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            var selectedLine = MainViewModel.SelectedLine;
            // With nothing selected, the click does nothing.
            if (selectedLine == null)
            {
                return;
            }

            // Only a New line takes the first-time path; every other status, for example Cooking,
            // goes to PrepareTicketLineAgain.
            if (MainViewModel.SelectedLine.Status == TicketLineStatus.New)
            {
                MainViewModel.PrepareTicketLine(selectedLine);
            }
            else
            {
                MainViewModel.PrepareTicketLineAgain(selectedLine);
            }
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");

        protected override void OnMainViewModelChanged()
        {
            // With no selection, the default prepare label and icon are shown, matching what a New
            // line would get.
            if (MainViewModel.SelectedLine == null || MainViewModel.SelectedLine.Status == TicketLineStatus.New)
            {
                Image = SkinManager.CurrentSkin.Icons.PrepareTicketLine;
                Text = Localize.Text(Res.Web.PREPARE_TICKET_LINE_BTN);
            }
            else
            {
                Image = SkinManager.CurrentSkin.Icons.PrepareTicketLineAgain;
                Text = Localize.Text(Res.Web.PREPARE_TICKET_LINE_AGAIN_BTN);
            }
        }
    }
}
