/*
 * Reports whether the sending user may duplicate a stock change. The service's permission
 * assertion is run: returning normally yields true, a SecurityException yields false, and other
 * exceptions propagate. The sender must carry a user id.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;
using System.Security;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

public class CanDuplicateStockChangeHandler : AutoCommitMessageHandler<CanDuplicateStockChangeRequest>
{
    private readonly IWarehouseDocumentService service;

    public CanDuplicateStockChangeHandler(IWarehouseDocumentService service)
    {
        this.service = service;
    }

    protected override AbstractMessage Process(CanDuplicateStockChangeRequest message)
    {
        try
        {
            service.AssertUserCanDuplicateStockChange(message.Sender.UserId!.Value, message.StockChangeId);

            return new CanDuplicateStockChangeResponse
            {
                CanBeDuplicated = true
            };
        }
        catch (SecurityException)
        {
            return new CanDuplicateStockChangeResponse
            {
                CanBeDuplicated = false
            };
        }
    }
}
