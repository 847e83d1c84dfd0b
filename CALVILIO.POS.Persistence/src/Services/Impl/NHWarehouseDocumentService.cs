/*
 * Builds the lists of warehouse documents a user may edit, and runs the permission checks that go
 * with them. Each list method runs one named query with the user's id and any filters, maps each
 * row onto a list DTO by column alias and returns an array. Each check method loads the document
 * and the user by id. It then passes the warehouses, and for purchase documents the supplier, to
 * the user's AssertCanHandle or AssertCanHandleAny, so the result of a check is whatever those
 * user methods do. All state is the injected dependencies, set once in the constructor, so the
 * methods can be called in any order.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Common.Warehouse;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Services;
using NHibernate;
using NHibernate.Transform;

namespace CALVILIO.POS.Persistence.Services.Impl
{
    /// <summary>
    /// Lists the warehouse documents a user may edit, and checks that a user may handle a
    /// document's warehouses and suppliers.
    /// </summary>
    public class NHWarehouseDocumentService : IWarehouseDocumentService
    {
        /// <summary>
        /// Used only by the list methods; the check methods never touch it.
        /// </summary>
        private readonly IQueryProvider queryProvider;

        /// <summary>
        /// These repositories are used only by the check methods, and each one loads a single
        /// document by its id.
        /// </summary>
        private readonly IIncomingDeliveryNoteRepository deliveryNoteRepository;
        private readonly IStockChangeRepository stockChangeRepository;
        private readonly IPurchaseOrderRepository purchaseOrderRepository;
        private readonly IInventoryRepository inventoryRepository;
        private readonly ISupplierRepository supplierRepository;
        private readonly IUserRepository userRepository;
		private readonly IPurchaseInvoiceRepository invoiceRepository;
        private readonly IProductionRepository productionRepository;

		/// <summary>
		/// Stores every dependency as given. A null one fails with a NullReferenceException only
		/// when a method first uses it.
		/// </summary>
		public NHWarehouseDocumentService(
            IIncomingDeliveryNoteRepository deliveryNoteRepository,
            IStockChangeRepository stockChangeRepository,
            IPurchaseOrderRepository purchaseOrderRepository,
            IInventoryRepository inventoryRepository,
            ISupplierRepository supplierRepository,
            IUserRepository userRepository,
            IQueryProvider queryProvider,
			IPurchaseInvoiceRepository invoiceRepository,
			IProductionRepository productionRepository
            )
        {
            this.deliveryNoteRepository = deliveryNoteRepository;
            this.stockChangeRepository = stockChangeRepository;
            this.purchaseOrderRepository = purchaseOrderRepository;
            this.inventoryRepository = inventoryRepository;
            this.supplierRepository = supplierRepository;
            this.userRepository = userRepository;
            this.queryProvider = queryProvider;
			this.invoiceRepository = invoiceRepository;
			this.productionRepository = productionRepository;
		}

		/// <summary>
		/// Every list method follows this pattern. The strings passed to SetParameter must match
		/// the parameter names declared in the named query, and the query's column aliases must
		/// match DTO property names for AliasToBean to fill them. A query with no rows gives an
		/// empty array.
		/// </summary>
		public PurchaseInvoiceInListDTO[] FindPurchaseInvoices(int userId)
		{
			return queryProvider.GetNamedQuery("FindPurchaseInvoicesEditablesByUser")
				.SetParameter("userId", userId)
				.SetResultTransformer(Transformers.AliasToBean<PurchaseInvoiceInListDTO>())
				.List<PurchaseInvoiceInListDTO>()
				.ToArray();
		}
 
        /// <summary>
        /// A non-null maxNotes such as 20 is passed through unchanged, so at most 20 notes come
        /// back if the query applies the limit.
        /// </summary>
        public IncomingDeliveryNoteInListDTO[] FindIncomingDeliveryNotes(int userId, bool includeOnlyDrafts, int? maxNotes)
        {
            // A null maxNotes becomes int.MaxValue, which in effect means no limit.
            return queryProvider.GetNamedQuery("FindIncomingDeliveryNotesEditablesByUser")
                .SetParameter("userId", userId)
                .SetParameter("includeOnlyDrafts", includeOnlyDrafts)
                .SetParameter("maxNotes", maxNotes ?? int.MaxValue)
                .SetResultTransformer(Transformers.AliasToBean<IncomingDeliveryNoteInListDTO>())
                .List<IncomingDeliveryNoteInListDTO>()
                .ToArray();
        }

        public PurchaseOrderInListDTO[] FindPurchaseOrders(int userId, bool ignoreDeliveredOrders, int? maxOrders)
        {
            // A null maxOrders becomes int.MaxValue, so no orders are cut off.
            return queryProvider.GetNamedQuery("FindPurchaseOrdersEditablesByUser")
                .SetParameter("userId", userId)
                .SetParameter("ignoreDeliveredOrders", ignoreDeliveredOrders)
                .SetParameter("maxOrders", maxOrders ?? int.MaxValue)
                .SetResultTransformer(Transformers.AliasToBean<PurchaseOrderInListDTO>())
                .List<PurchaseOrderInListDTO>()
                .ToArray();
        }

        /// <summary>
        /// The query parameter is named "includeOnlyDraft", not after the C# argument, so only the
        /// string has to match the mapping.
        /// </summary>
        public InventoryInListDTO[] FindInventories(int userId, bool includeOnlyDraftInventories)
        {
            return queryProvider.GetNamedQuery("FindInventoriesEditablesByUser")
                .SetParameter("userId", userId)
                .SetParameter("includeOnlyDraft", includeOnlyDraftInventories)
                .SetResultTransformer(Transformers.AliasToBean<InventoryInListDTO>())
                .List<InventoryInListDTO>()
                .ToArray();
        }

        /// <summary>
        /// A non-null array such as { StockChangeType.Transfer } narrows the list to those types.
        /// The full default array is still built on every call.
        /// </summary>
        public StockChangeInListDTO[] FindStockChanges(int userId, StockChangeType[] types = null)
        {
            // When types is null, every StockChangeType is passed, so no type is filtered out.
            var defaultTypes = Enum.GetValues(typeof (StockChangeType))
                .Cast<StockChangeType>()
                .ToArray();

            return queryProvider.GetNamedQuery("FindStockChangesEditablesByUser")
                .SetParameter("userId", userId)
                .SetParameterList("types", types ?? defaultTypes)
                .SetResultTransformer(Transformers.AliasToBean<StockChangeInListDTO>())
                .List<StockChangeInListDTO>()
                .ToArray();
        }

        public ProductionInListDTO[] FindProductions(int userId)
        {
            return queryProvider.GetNamedQuery("FindProductionsEditablesByUser")
                .SetParameter("userId", userId)
                .SetResultTransformer(Transformers.AliasToBean<ProductionInListDTO>())
                .List<ProductionInListDTO>()
                .ToArray();
        }
		
        /// <summary>
        /// Takes only the user id, with no draft or limit filter.
        /// </summary>
        public WarehouseCloseOutInListDTO[] FindWarehousesCloseOuts(int userId)
        {
            return queryProvider.GetNamedQuery("FindWarehouseCloseOutsByUser")
                .SetParameter("userId", userId)
                .SetResultTransformer(Transformers.AliasToBean<WarehouseCloseOutInListDTO>())
                .List<WarehouseCloseOutInListDTO>()
                .ToArray();
        }

        /// <summary>
        /// Transfers read TransferDetails.FromWarehouse, so a transfer is expected to carry
        /// TransferDetails. Example: for a transfer from warehouse A to B, a user who may handle
        /// only B can still edit it.
        /// </summary>
        public void AssertUserCanEditStockChange(int userId, int stockChangeId)
        {
            var stockChange = stockChangeRepository.FindById(stockChangeId);
            var user = userRepository.FindById(userId);

            // Adjustments touch only the destination warehouse. A transfer passes if the user can
            // handle either its source or its destination.
            if (stockChange.Type != StockChangeType.Transfer)
                user.AssertCanHandle(stockChange.ToWarehouse);
            else
                user.AssertCanHandleAny(stockChange.ToWarehouse, stockChange.TransferDetails.FromWarehouse);
        }

        /// <summary>
        /// This differs from editing. For a transfer from A to B, a user who may handle only B can
        /// edit it but fails this check, because only A is passed.
        /// </summary>
        public void AssertUserCanDuplicateStockChange(int userId, int stockChangeId)
        {
            var stockChange = stockChangeRepository.FindById(stockChangeId);
            var user = userRepository.FindById(userId);

            // Duplicating a transfer needs rights on the source warehouse only.
            if (stockChange.Type != StockChangeType.Transfer)
                user.AssertCanHandle(stockChange.ToWarehouse);
            else
                user.AssertCanHandle(stockChange.TransferDetails.FromWarehouse);
        }

        /// <summary>
        /// The rule matches duplication exactly, so a change to one should be weighed against the
        /// other.
        /// </summary>
        public void AssertUserCanDeleteStockChange(int userId, int stockChangeId)
        {
            var stockChange = stockChangeRepository.FindById(stockChangeId);
            var user = userRepository.FindById(userId);

            // Deleting a transfer needs rights on the source warehouse, as duplicating does.
            if (stockChange.Type != StockChangeType.Transfer)
                user.AssertCanHandle(stockChange.ToWarehouse);
            else
                user.AssertCanHandle(stockChange.TransferDetails.FromWarehouse);
        }

        /// <summary>
        /// There is no branch on Type here, so a stock change without TransferDetails would fail on
        /// the null reference before any permission check.
        /// </summary>
        public void AssertUserCanSendStockChange(int userId, int stockChangeId)
        {
            var stockChange = stockChangeRepository.FindById(stockChangeId);
            var user = userRepository.FindById(userId);
            // Sending is checked against the source warehouse only, and assumes TransferDetails is
            // present.
            user.AssertCanHandle(stockChange.TransferDetails.FromWarehouse);
        }

        /// <summary>
        /// Any change to the send rule also changes the undo rule.
        /// </summary>
        public void AssertUserCanUndoSendStockChange(int userId, int stockChangeId)
        {
            // Undoing a send requires the same rights as sending.
            AssertUserCanSendStockChange(userId, stockChangeId);
        }

        /// <summary>
        /// With sending checked on the source, the two ends of a transfer from A to B are split:
        /// A's users send it and B's users receive it.
        /// </summary>
        public void AssertUserCanReceiveStockChange(int userId, int stockChangeId)
        {
            var stockChange = stockChangeRepository.FindById(stockChangeId);
            var user = userRepository.FindById(userId);
            // Receiving is checked against the destination warehouse only.
            user.AssertCanHandle(stockChange.ToWarehouse);
        }

        /// <summary>
        /// Unlike notes and orders, an invoice can hold several warehouses, so they are all
        /// gathered into a single check.
        /// </summary>
        public void AssertUserCanHandlePurchaseInvoice(int userId, int invoiceId)
        {
            var user = userRepository.FindById(userId);
            var invoice = invoiceRepository.FindById(invoiceId);
            // The supplier is loaded through its repository by Id, not used from the invoice's
            // reference.
            var supplier = supplierRepository.FindById(invoice.Supplier.Id);
            var warehouses = invoice.Warehouses;

            // The supplier and all of the invoice's warehouses go together into one
            // AssertCanHandle call.
            var elements = new System.Collections.Generic.List<IAssignableToPosGroups>() { supplier };
            // This compiles only because the warehouse elements are assignable to
            // IAssignableToPosGroups.
            elements.AddRange(warehouses);
            user.AssertCanHandle(elements.ToArray());
        }

        /// <summary>
        /// note.Supplier must not be null, because its Id is read to reload the supplier.
        /// </summary>
        public void AssertUserCanHandleIncomingDeliveryNote(int userId, int deliveryNoteId)
        {
            var note = deliveryNoteRepository.FindById(deliveryNoteId);
            var supplier = supplierRepository.FindById(note.Supplier.Id);
            var user = userRepository.FindById(userId);
            // Both the note's warehouse and its supplier are passed to AssertCanHandle.
            user.AssertCanHandle(note.Warehouse, supplier);
        }

        /// <summary>
        /// Same checks as the delivery note: the order's single warehouse together with its
        /// reloaded supplier.
        /// </summary>
        public void AssertUserCanHandlePurchaseOrder(int userId, int orderId)
        {
            var order = purchaseOrderRepository.FindById(orderId);
            var supplier = supplierRepository.FindById(order.Supplier.Id);
            var user = userRepository.FindById(userId);
            // Both the order's warehouse and its supplier are passed to AssertCanHandle.
            user.AssertCanHandle(order.Warehouse, supplier);
        }

        /// <summary>
        /// No supplier is involved, so the check covers the warehouse alone.
        /// </summary>
        public void AssertUserCanHandleInventory(int userId, int inventoryId)
        {
            // The inventory is loaded through GetForReadonly, and only its warehouse is checked.
            var inventory = inventoryRepository.GetForReadonly(inventoryId);
            var user = userRepository.FindById(userId);
            user.AssertCanHandle(inventory.Warehouse);
        }

        /// <summary>
        /// As with inventories, only the production's warehouse is checked, and no supplier is
        /// involved.
        /// </summary>
        public void AsserUserCanHandleProduction(int userId, int productionId)
        {
            var production = productionRepository.FindById(productionId);
            var user = userRepository.FindById(userId);
            user.AssertCanHandle(production.Warehouse);
        }
    }
}
