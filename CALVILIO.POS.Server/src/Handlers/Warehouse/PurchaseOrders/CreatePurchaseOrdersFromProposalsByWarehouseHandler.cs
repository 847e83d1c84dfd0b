/*
 * Turns a warehouse restock proposal into saved purchase orders, with one order for each distinct
 * regular supplier among the proposed lines. Handle opens a transaction and loads the warehouse,
 * every size and every colour. It then passes the supplier lookup and a product builder into the
 * static CreatePurchaseOrders, which groups the lines and builds each order with CreateOrder.
 * SaveAndAudit persists and audits each order. Only after that is the transaction committed and
 * the orders mapped to list DTOs. Because the lookups come in as delegates, CreatePurchaseOrders
 * and CreateOrder need no repository of their own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Security.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.PurchaseOrders
{
    public class CreatePurchaseOrdersFromProposalsByWarehouseHandler : AbstractMessageHandler<CreatePurchaseOrdersFromProposalsByWarehouseRequest>
    {
        private readonly IPurchaseOrderRepository purchaseOrderRepository;
        private readonly ISupplierRepository supplierRepository;
        private readonly IWarehouseRepository warehouseRepository;
        /// <summary>
        /// Used only by BuildProduct to resolve each line's unit of measure.
        /// </summary>
        private readonly ISystemOfMeasurementRepository systemUnitsRepository;
        private readonly IAuditEventDAO auditory;
        private readonly ISizeRepository sizeRepository;
        private readonly IColorRepository colorRepository;
        private readonly IMapper<PurchaseOrder, PurchaseOrderInListDTO> purchaseOrderMapper;

        public CreatePurchaseOrdersFromProposalsByWarehouseHandler(IPurchaseOrderRepository purchaseOrderRepository,
            ISupplierRepository supplierRepository, ISystemOfMeasurementRepository systemUnitsRepository,
            IWarehouseRepository warehouseRepository, IAuditEventDAO auditory, IMapper<PurchaseOrder, PurchaseOrderInListDTO> purchaseOrderMapper,
            ISizeRepository sizeRepository, IColorRepository colorRepository)
        {
            this.purchaseOrderRepository = purchaseOrderRepository;
            this.supplierRepository = supplierRepository;
            this.systemUnitsRepository = systemUnitsRepository;
            this.warehouseRepository = warehouseRepository;
            this.auditory = auditory;
            this.purchaseOrderMapper = purchaseOrderMapper;
            this.sizeRepository = sizeRepository;
            this.colorRepository = colorRepository;
        }

        /// <summary>
        /// One purchase order per regular supplier of the proposed lines, saved and audited in one
        /// transaction.
        /// </summary>
        public override AbstractMessage Handle(CreatePurchaseOrdersFromProposalsByWarehouseRequest request)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                // The warehouse is shared by every order built here, and its purchase order series
                // supplies each order's serial number.
                var warehouse = warehouseRepository.FindById(request.WarehouseId);
                // Sizes and colors are loaded once and looked up for every proposed line.
                var sizes = sizeRepository.FindAll().ToArray();
                var colors = colorRepository.FindAll().ToArray();
                // The lambda captures the preloaded arrays, so building a product does not query
                // sizes or colours again.
                var orders = CreatePurchaseOrders(request.Proposal, request.Date, warehouse, supplierRepository.FindById, product => BuildProduct(product, sizes, colors));
                SaveAndAudit(orders, request);
                // The commit comes after every order is saved and audited, so a failure on any
                // order leaves none of them committed.
                transaction.Commit();

                // The response lists the orders in the same order that CreatePurchaseOrders
                // produced them.
                return new CreatePurchaseOrdersFromProposalsByWarehouseResponse { CreatedOrders = orders.Select(purchaseOrderMapper.Map).ToArray() };
            }
        }

        private void SaveAndAudit(PurchaseOrder[] orders, AbstractMessage request)
        {
            orders.Each(purchaseOrder =>
            {
                purchaseOrderRepository.Save(purchaseOrder);
                // Flushing after each Save writes that order to the database before it is marked
                // updated and before its audit entry is built.
                UnitOfWork.Current.Flush();
                purchaseOrder.Updated();
                auditory.Register(
                    Audit.Event(AuditEventType.PurchaseOrder_Save, request)
                        .Text(Msg.MSG_PURCHASE_ORDER_SAVED, Audit.String(purchaseOrder))
                        .Details(Audit.Details(purchaseOrder))
                );       
            
            });   
        }
        public static PurchaseOrder[] CreatePurchaseOrders(IEnumerable<OrderLineProposalDTO> proposal, DateTime date, Domain.Warehouse.Warehouse warehouse, Func<int,Supplier> FindSupplierById,Func<PurchasedProductDTO, PurchasedProduct> BuildProduct)
        {
            
            // GroupBy keeps the order in which each supplier id first appears. For example, lines
            // for suppliers 3, 7 and 3 give two orders: supplier 3 with two lines first, then
            // supplier 7 with one line. An empty proposal gives an empty array, so nothing is
            // saved or audited.
            return  proposal
               .GroupBy(x =>  x.RegularSupplierId)
               .Select(x => {
                   var supplier = FindSupplierById(x.Key);
                   return CreateOrder(x, date, supplier, warehouse, BuildProduct);
                } ).ToArray();
        }
        private static PurchaseOrder CreateOrder(IEnumerable<OrderLineProposalDTO> itemGroup, DateTime date, Supplier supplier, Domain.Warehouse.Warehouse warehouse, Func<PurchasedProductDTO, PurchasedProduct> BuildProduct)
        {
            // Each call draws a new number from the warehouse's series, so three supplier groups
            // use three consecutive numbers from that one series.
            var serialNumber = warehouse.PurchaseOrderSerie.GenerateSerialNumber();
            var details = supplier.ToSupplierDetails();
            
            // date.Date drops the time of day, so every order created by one request carries the
            // same calendar date.
            var order = new PurchaseOrder(serialNumber, date.Date, details, warehouse, string.Empty) {Supplier =details, Warehouse = warehouse};
            // Lines are added in proposal order, and each line keeps its own quantity, price, cash
            // discount, discount rate, purchase-condition flag and notes.
            itemGroup.Each(item => order.AddLine(BuildProduct(item.Product), item.Qty, item.Price, item.CashDiscount, item.DiscountRate, item.IsFromPurchaseCondition, item.Notes));
            return order;
        }

        private PurchasedProduct BuildProduct(PurchasedProductDTO product, Size[] sizes, Color[] colors)
        {
            // If no loaded size has the id, the size is null. SingleOrDefault throws if more than
            // one loaded size shares the id. Colours work the same way on the next line.
            var size = sizes.SingleOrDefault(s => s.Id == product.Size.Id);
            var color = colors.SingleOrDefault(c => c.Id == product.Color.Id);
            // The unit id first finds its system of measurement, and the same id is then used to
            // get the unit from that system.
            var unit   = systemUnitsRepository.GetSystemByUnit(product.Unit.Id).GetUnit(product.Unit.Id);
            
            return new PurchasedProduct(product.Id, product.Name, product.VatId, product.VatRate, product.SurchargeRate, unit, product.SupplierReference, size, color);
        }
    }
}
