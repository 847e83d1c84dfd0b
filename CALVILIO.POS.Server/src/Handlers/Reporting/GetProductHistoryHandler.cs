/*
 * Reads one product's history in one warehouse between two dates from the report data access
 * object and returns it as an array. It overrides Handle directly instead of the auto-commit
 * Process.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Reporting.DTOs;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.Reporting;

public class GetProductHistoryHandler(IReportDAO dao) : AbstractMessageHandler<GetProductHistoryRequest>
{
    public override AbstractMessage Handle(GetProductHistoryRequest message)
    {
        var history = dao.GetProductHistory(message.WarehouseId, message.ProductId, message.From, message.To);

        return new GetProductHistoryResponse() { History = history.ToArray() };
    }
}
