using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Common.Warehouse;

namespace CALVILIO.POS.Server.Services;

/// <summary>
/// This interface will be used for warehouse operations that are used by AgoraServer only.
/// </summary>
/// <remarks>
/// If it's something only for AgoraServer but it can't be done by one of the controllers (under src/AgoraServer/Controllers) then this service should be used.
/// </remarks>
public interface IWarehouseDocumentService
{
    /// <summary>
    /// Every finder takes a userId, so document lists are always requested on behalf of one user.
    /// </summary>
    PurchaseInvoiceInListDTO[] FindPurchaseInvoices(int userId);
    /// <summary>
    /// maxNotes and maxOrders are nullable, so a caller can leave the cap out.
    /// </summary>
    IncomingDeliveryNoteInListDTO[] FindIncomingDeliveryNotes(int userId, bool includeOnlyDrafts, int? maxNotes);
    PurchaseOrderInListDTO[] FindPurchaseOrders(int userId, bool ignoreDeliveredOrders, int? maxOrders);
    InventoryInListDTO[] FindInventories(int userId, bool includeOnlyDraftInventories);
    /// <summary>
    /// types defaults to null, so callers can omit the stock change type filter.
    /// </summary>
    StockChangeInListDTO[] FindStockChanges(int userId, StockChangeType[] types = null);
    ProductionInListDTO[] FindProductions(int userId);
    WarehouseCloseOutInListDTO[] FindWarehousesCloseOuts(int userId);

    /// <summary>
    /// Each check takes the user and one document id and returns nothing, so it is called before
    /// acting on that document.
    /// </summary>
    void AssertUserCanHandleIncomingDeliveryNote(int userId, int deliveryNoteId);
    void AssertUserCanHandlePurchaseOrder(int userId, int orderId);
    void AssertUserCanHandleInventory(int userId, int inventoryId);
    void AssertUserCanHandlePurchaseInvoice(int userId, int invoiceId);
    void AsserUserCanHandleProduction(int userId, int productionId);
    /// <summary>
    /// Stock changes have a separate check per action: edit, duplicate, delete, send, undo send and
    /// receive.
    /// </summary>
    void AssertUserCanEditStockChange(int userId, int stockChangeId);
    void AssertUserCanDuplicateStockChange(int userId, int stockChangeId);
    void AssertUserCanDeleteStockChange(int userId, int stockChangeId);
    void AssertUserCanSendStockChange(int userId, int stockChangeId);
    void AssertUserCanUndoSendStockChange(int userId, int stockChangeId);
    void AssertUserCanReceiveStockChange(int userId, int stockChangeId);
}
