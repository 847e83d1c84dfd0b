/*
 * Returns a blank stock-change form for the sending user. A variation on the Null warehouse, dated
 * today and with empty text, is built and mapped to an edition DTO inside an explicitly opened
 * transaction. The transaction is rolled back before replying.
 */
using CALVILIO.Common.System;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class CreateStockChangeHandler : AbstractMessageHandler<CreateStockChangeRequest>
{
    private readonly IStockChangeForEditionMapper mapper;

    public CreateStockChangeHandler(IStockChangeForEditionMapper mapper)
    {
        this.mapper = mapper;
    }

    public override CALVILIO.POS.Bus.Common.Messages.AbstractMessage Handle(CreateStockChangeRequest message)
    {
        using (var trans = UnitOfWork.Current.BeginTransaction())
        {
            var dto = mapper.Map(
                StockChange.Variation(Domain.Warehouse.Warehouse.Null, SystemTime.Today(), string.Empty),
                message.Sender.UserId!.Value
            );

            // The rollback discards anything written while building the template; the DTO has
            // already been mapped, so the reply is unaffected.
            trans.Rollback();

            return new CreateStockChangeResponse
            {
                Data = dto
            };
        }
    }
}
