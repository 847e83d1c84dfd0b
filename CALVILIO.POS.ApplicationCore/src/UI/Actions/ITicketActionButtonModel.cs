/*
 * Ticket operations that action buttons invoke, together with the state that buttons read.
 * SelectedLine, IntroducedValue, Ticket, WhenPrint and PreparationOrder expose the current ticket
 * context, and the Changed event signals that this context has changed. Operations on a single
 * line take a TicketLineDTO argument, so the caller decides which line they act on.
 */
using System;
using CALVILIO.POS.Bus.Sales.Restaurant.DTOs;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    public interface ITicketActionButtonModel
    {
        /// <summary>
        /// Carries no arguments, so subscribers must re-read the properties below to learn the new
        /// state.
        /// </summary>
        event Action Changed;
        void ShowProductDetails(int saleFormatId, TicketLocationDTO location);

        TicketLineDTO SelectedLine { get; }
        /// <summary>
        /// Value typed by the user, available to any action that needs input along with the ticket.
        /// </summary>
        string IntroducedValue { get; }
        TicketDTO Ticket { get; }
        WhenPrint WhenPrint { get; }
        PreparationOrderDTO PreparationOrder { get; }

        void AddTicketLineNotes(TicketLineDTO line);
        void SplitTicket();
        void SetTableCompanions();
        void ComposeUnusualProduct();
        void MoveTicket();
        void CancelTicket();
        void PrepareTicket();
        void PrepareTicketLine(TicketLineDTO line);
        /// <summary>
        /// Kept separate from PrepareTicketLine; this one sends an already prepared line for
        /// preparation again.
        /// </summary>
        void PrepareTicketLineAgain(TicketLineDTO line);
        void RemoveTicketLine(TicketLineDTO line);
        void SetTicketLinePreparationOrder(TicketLineDTO line);
        void RequestCourses();
        void SelectSaleCenter();
        void PrintTicketCopy();
        void PrintLastInvoice();
        void CloseTicket();
        void CancelTicketLine(TicketLineDTO line);
        void SetBuyerCustomer();
        /// <summary>
        /// Printed lines have their own remove and cancel operations, separate from
        /// RemoveTicketLine and CancelTicketLine.
        /// </summary>
        void RemovePrintedTicketLine(TicketLineDTO line);
        void CancelPrintedTicketLine(TicketLineDTO line);
        void SetTicketDiscounts();
        void ComposeProductByPriceLookUpCode();
        void InviteTicketLine(TicketLineDTO selectedLine);
        void RefundTicket();
        void EditMenu(TicketLineDTO line);
        /// <summary>
        /// Repeats preparation for the whole ticket, the ticket-level counterpart of
        /// PrepareTicketLineAgain.
        /// </summary>
        void PrepareTicketAgain();
        void ChangeDefaultPreparationOrder();
        void CreateSalesOrder();
        void ChangePrintMode();
        void ShowRecentSalesByCustomer();
        void CreateLoss();
        void SetTicketLineCreator(TicketLineDTO line);
        void ChangeTicketOpenerUser();
        void ShowCourses();
        void SetTicketLineDiscount(TicketLineDTO line);
        void CreateDeliveryNote();
        void ShowTicketPayments();
        void SetTicketOffers();
        void SetTicketInLocation();
        void SetTicketFriendlyName();
        void SellProductsByManualBarcode();
        void EditTicketTip();
        void EditTicketServiceCharge();
        void SetTicketPriceList();
        void SetTicketLineAddins(TicketLineDTO line);
        void ShowTicketAuditory();
        void ManageOnlineReservation();
        void ExtractPendingTip();
        void AddLoyaltyInfo();
        void RemoveLoyaltyInfo();
        void RequestOrderedTicketLine(TicketLineDTO line);
        void CompleteMenu();
        void StartTakeOutOrder();
        void EndTakeOutOrder();
        void ShowScaleTickets();
        void SetNextSeatNumber();
        void EditLineSeatNumber();
        void PrintPreviousTicketAsGift();
    }
}
