/*
 * Point-of-sale operations that action buttons invoke without a ticket. They cover cash drawer and
 * cash transactions, balances and day closing, lookups of closed tickets, delivery notes and sales
 * orders, configuration screens, clocking and take-out orders. No method takes arguments, so any
 * input they need must come from the implementation itself.
 */
namespace CALVILIO.POS.ApplicationCore.UI.Actions
{
    public interface IPosActionButtonModel
    {
        void SetProductAvailability();
        void RegisterOutputCashTransaction();
        void RegisterInputCashTransaction();
        void OpenCashdrawer();
        void PrintPartialBalance();
        void PrintTotalBalance();
        void CloseDay();
        void FindClosedTicket();
        void ConfigurePriceLists();
        void FindPendingDeliveryNote();
        void ShowProductsInPendingSalesOrders();
        void ShowCashControlStatus();
        void GiveChangeFromCashControl();
        void ShowSystemStatus();
        void ConfigureMenu();
        void ShowAppointments();
        void FindPendingSalesOrders();
        void PrintTrainingSession();
        void RunAdmin();
        void ResetPreparationCounter();
        void SelectOpenTicket();
        void MinimizeScreen();
        void RegisterClocking();
        void ShowTakeOutOrders();
        void ConfigureSmartMenuOrderComms();
        void ShowDeliveryPersonBalances();
    }
}
