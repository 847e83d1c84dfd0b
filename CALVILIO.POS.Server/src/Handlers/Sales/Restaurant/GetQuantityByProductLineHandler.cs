/*
 * Loads the requested sales orders and flattens every line of each order's ticket into one
 * quantity record. Each record carries the order id, the line id, the quantity and, when the
 * product has a real lot, that lot's details. Nothing is written back; the handler only reads the
 * orders.
 */
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.Common.Messages;

using System.Linq;
using CALVILIO.POS.Bus.Sales.Tickets.DTOs;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant
{
    public class GetQuantityByProductLineHandler : AutoCommitMessageHandler<GetQuantityByProductLineRequest>
    {
        private readonly ISalesOrderRepository repository;

        public GetQuantityByProductLineHandler(ISalesOrderRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetQuantityByProductLineRequest request)
        {
            // The response holds one entry per ticket line of each order returned here, in the
            // order the orders and lines are enumerated.
            var salesOrders = repository.FindByIds(request.OrderIds);
            return new GetQuantityByProductLineResponse
            {
                QuantityLines = salesOrders.SelectMany(order => 
                    order.Ticket.Lines.Select(line => new QuantityLineDTO
                    {
                        OrderId = order.Id,
                        Quantity = line.Quantity,
                        TicketLineId = line.Id,
                        SoldLotByProduct = line.Product.Lot.Equals(Domain.Ordering.SoldLot.Null) 
                                ? null 
                                : new Bus.Sales.Catalogue.DTOs.SoldLotBySoldProductDTO
                                    {
                                        LotId = line.Product.Lot.Id,
                                        LotNumber = line.Product.Lot.Number,
                                        SaleFormatId = line.Product.SaleFormatId
                                    }
                    })
                ).ToArray()
            };
        }
    }
}
