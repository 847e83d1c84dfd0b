/*
 * Action that takes the selected ticket line off the ticket, tagged for the Manager and Cashier
 * PosType values. It chooses between removing and cancelling the line by its status, and between
 * printed and unprinted variants by HasBeenPrinted. The click routes through RemoveLine or
 * CancelLine, and OnMainViewModelChanged switches the button between a remove and a cancel label
 * using the same status test.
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
    [ActionButton("{4B5FD1D9-B86B-4954-8C80-2FD612E4EEF1}", PosType.Manager, PosType.Cashier)]
    public class RemoveTicketLineButton : ActionButton
    {
        protected override string GetText()
            => Localize.Text(Res.Web.REMOVE_TICKET_LINE_ACTION_BTN);

        protected override Image GetImage()
            => SkinManager.CurrentSkin.Icons.DeleteTicketLine;
        protected override void OnClickWhenMainViewModelIsNotNull()
        {
            var selectedLine = MainViewModel.SelectedLine;
            // With nothing selected, the click does nothing.
            if (selectedLine == null)
            {
                return;
            }

            // A New line is removed; a line that is pending preparation, cooking, ready to serve
            // or served is cancelled instead. Any other status value throws
            // ArgumentOutOfRangeException.
            switch (selectedLine.Status)
            {
                case TicketLineStatus.New:
                    RemoveLine(selectedLine);
                    break;
                case TicketLineStatus.PendingPreparation:
                case TicketLineStatus.Cooking:
                case TicketLineStatus.ReadyToServe:
                case TicketLineStatus.Served:
                    CancelLine(selectedLine);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        protected override void OnClickWhenSelectSaleLocationModelIsNotNull()
            => throw new InvalidOperationException("Operación no permitida desde esta pantalla");

        /// <summary>
        /// For example, a New line with HasBeenPrinted true goes to RemovePrintedTicketLine, while
        /// an unprinted one goes to RemoveTicketLine.
        /// </summary>
        private void RemoveLine(Bus.Sales.Tickets.DTOs.TicketLineDTO line)
        {
            if (line.HasBeenPrinted)
            {
                MainViewModel.RemovePrintedTicketLine(line);
            }
            else
            {
                MainViewModel.RemoveTicketLine(line);
            }
        }

        /// <summary>
        /// Uses the same printed split as RemoveLine: a Served line that was printed goes to
        /// CancelPrintedTicketLine, and an unprinted one goes to CancelTicketLine.
        /// </summary>
        private void CancelLine(Bus.Sales.Tickets.DTOs.TicketLineDTO line)
        {
            if (line.HasBeenPrinted)
            {
                MainViewModel.CancelPrintedTicketLine(line);
            }
            else
            {
                MainViewModel.CancelTicketLine(line);
            }
        }

        protected override void OnMainViewModelChanged()
        {
            var selectedLine = MainViewModel.SelectedLine;
            // With no selection, the button falls back to the remove label and icon and returns
            // early.
            if (selectedLine == null)
            {
                Text = Localize.Text(Res.Web.REMOVE_TICKET_LINE_ACTION_BTN);
                Image = SkinManager.CurrentSkin.Icons.DeleteTicketLine;
                return;
            }

            // Only New shows remove; every other status shows cancel, including any status the
            // click handler would reject.
            Text = selectedLine.Status == TicketLineStatus.New ?
                Localize.Text(Res.Web.REMOVE_TICKET_LINE_ACTION_BTN) :
                Localize.Text(Res.Web.CANCEL_TICKET_LINE_ACTION_BTN);

            Image = selectedLine.Status == TicketLineStatus.New ?
                SkinManager.CurrentSkin.Icons.DeleteTicketLine :
                SkinManager.CurrentSkin.Icons.CancelTicketLine;
        }
    }
}
