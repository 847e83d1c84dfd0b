/*
 * Declares the model behind the sales screen's action buttons. Read-only state covers the selected
 * ticket line, the typed value, the search mode, the ticket and when to print. Each button action
 * is a command with no argument or a single argument. Changed signals that this state has moved.
 */
using System;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;
using CALVILIO.POS.Common.Restaurant;

namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
  public interface IActionButtonModel
  {
    /// <summary>
    /// The event carries no arguments, so subscribers must reread the properties to learn what
    /// changed.
    /// </summary>
    event Action Changed;

    TicketLineDTO SelectedLine { get; }

    string IntroducedValue { get; }

    SearchMode SearchMode { get; }

    TicketDTO Ticket { get; }

    WhenPrint WhenPrint { get; }

    void RegisterOutputCashTransaction();

    void RegisterInputCashTransaction();

    void OpenCashdrawer();

    void PrintPartialBalance();

    void PrintTotalBalance();

    void CloseDay();

    void FindClosedTicket();

    void SellUnusualProduct();

    void CancelTicket();

    /// <summary>
    /// The amount is nullable, so a quick payment can be requested without one.
    /// </summary>
    void DoQuickPayment(decimal? paidAmount);

    /// <summary>
    /// The line is passed explicitly rather than read from SelectedLine, so the caller picks which
    /// line is affected.
    /// </summary>
    void RemoveTicketLine(TicketLineDTO line);

    void SelectOpenTicket();

    void PrintTicketCopy();

    void CloseTicket();

    void SetBuyerCustomer();

    void FindPendingDeliveryNote();

    /// <summary>
    /// This also takes its line as an argument, apart from RemoveTicketLine.
    /// </summary>
    void RemovePrintedTicketLine(TicketLineDTO line);

    void ChangeSearchMode();

    void LeaveTicketPending();

    void ChangePriceList();

    void RefundTicket();

    void MinimizeScreen();

    void ShowCashControlStatus();

    void GiveChangeFromCashControl();

    void SetTicketDiscounts();

    void SellProductByPriceLookUpCode();

    void ShowSystemStatus();

    void InviteTicketLine(TicketLineDTO selectedLine);

    void CreateSalesOrder();

    void FindPendingSalesOrders();

    void PrintPreviousTicketAsGift();

    void ChangePrintMode();

    void ShowAppointments();

    void ShowRecentSalesByCustomer();

    void PrintLastInvoice();

    void CreateLoss();

    void SetTicketLineCreator(TicketLineDTO line);

    void SetTicketLineDiscount(TicketLineDTO line);

    void CreateDeliveryNote();

    void ShowTicketPayments();

    void PrintTrainingSession();

    void SetTicketOffers();
  }
}
