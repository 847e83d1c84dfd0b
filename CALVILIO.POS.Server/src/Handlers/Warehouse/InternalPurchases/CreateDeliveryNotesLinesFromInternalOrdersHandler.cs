/*
 * Builds the starting content for delivery note lines created from a set of internal sales orders.
 * Process loads the orders by id and requires that they all share one customer and one point of
 * sale. It returns a DTO with that point of sale, the available serve modes, a reference to each
 * order and one quantity line per ticket line of every order. Each quantity line is resolved
 * through its sale format to a product, which fills in lot control and the product id.
 */
using System;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Catalogue.DTOs;
using CALVILIO.POS.Bus.Warehouse.DTOs;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Domain.Catalogue;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using CALVILIO.Common.DBC;

namespace CALVILIO.POS.Server.Handlers.Warehouse.InternalPurchases
{
    /// <summary>
    /// Handler para crear lineas de albaran de entrada a partir de pedidos internos
    /// </summary>
    public class CreateDeliveryNotesLinesFromInternalOrdersHandler : AutoCommitMessageHandler<CreateDeliveryNotesLinesFromInternalOrdersRequest>
    {
        private readonly ISalesOrderRepository salesOrderRepository;
        private readonly IMapper<SoldProduct, SoldProductDTO> soldProductMapper;
        private readonly ISaleFormatRepository saleFormatRepository;

        public CreateDeliveryNotesLinesFromInternalOrdersHandler(ISalesOrderRepository salesOrderRepository, IMapper<SoldProduct, SoldProductDTO> soldProductMapper, ISaleFormatRepository saleFormatRepository)
        {
            this.salesOrderRepository = salesOrderRepository;
            this.soldProductMapper = soldProductMapper;
            this.saleFormatRepository = saleFormatRepository;
        }

        protected override AbstractMessage Process(CreateDeliveryNotesLinesFromInternalOrdersRequest request)
        {
            // Every order is checked against the first one returned here, and that first order
            // also supplies PosId in the response.
            var salesOrders = salesOrderRepository.FindByIds(request.SalesOrderIds);
            // Every order must share the first order's customer and point of sale; an empty id
            // list makes First throw here.
            Check.Require(salesOrders.All(x => x.Customer.Id == salesOrders.First().Customer.Id), "Todos los pedidos deben tener el mismo Cliente");
            // Checked separately from the customer, so the failure message names the broken rule;
            // for example, two orders of one customer at two points of sale fail here.
            Check.Require(salesOrders.All(x => x.Pos.Id == salesOrders.First().Pos.Id), "Todos los pedidos deben ser del mismo Punto de Venta");

            // ExistingServeModes lists every value of InternalOrderServeMode, with CreateNewOrder
            // preselected; SalesOrders keeps only each order's id and business day.
            return new CreateDeliveryNotesLinesFromInternalOrdersResponse
            {
                DeliveryNoteFromInternalOrders = new DeliveryNoteFromInternalOrdersDTO
                {
                    PosId = salesOrders.First().Pos.Id,
                    ExistingServeModes = Enum.GetValues(typeof(InternalOrderServeMode)).Cast<InternalOrderServeMode>().ToArray(),
                    InternalOrderServeMode = InternalOrderServeMode.CreateNewOrder,
                    SalesOrders = salesOrders.Select(o => new RelatedOrderDTO
                    {
                        Id = o.Id,
                        BusinessDay = o.BusinessDay
                    }).ToArray(),
                    QuantityByProductLine = salesOrders
                        .SelectMany(o => o.Ticket.Lines
                            .Select(l =>
                            {
                                // Each ticket line costs one sale-format lookup; a missing format
                                // or a format whose product is not a Product stops the whole
                                // request.
                                SaleFormat saleFormat = saleFormatRepository.FindById(l.Product.SaleFormatId);
                                Check.Require(saleFormat != null, $"No existe un formato de venta con Id {l.Product.SaleFormatId}");
                                // As returns null when the sold item is not a Product, which the
                                // next check rejects.
                                Product product = saleFormat.Product.As<Product>();
                                Check.Require(product != null, $"El producto vendido con Id {l.Product.SaleFormatId} no es un producto válido (puede que sea un menú)");
                                // Lines are not merged: two ticket lines for the same product, in
                                // one order or across orders, give two entries, each keeping its
                                // own OrderId and TicketLineId. For example, orders with three and
                                // two ticket lines yield five entries. Product is mapped from the
                                // ticket line's sold product, while ProductId and HasLotControl
                                // come from the sale format's product.
                                return new QuantityByProductLineDTO
                                {
                                    Quantity = l.Quantity,
                                    Notes = l.Notes,
                                    HasLotControl = product.HasLotControl,
                                    Product = soldProductMapper.Map(l.Product),
                                    OrderId = o.Id,
                                    TicketLineId = l.Id,
                                    ProductId = product.Id
                                };
                            })).ToArray()
                }
            };
        }
    }
}
