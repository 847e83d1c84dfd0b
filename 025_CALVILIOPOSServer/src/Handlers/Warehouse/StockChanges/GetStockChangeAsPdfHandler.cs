using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.StockChanges;

/// <summary>
/// Holds the localizer and user repository for building the stock change report; no Process is
/// shown on it.
/// </summary>
public class GetStockChangeAsPdfHandler : AutoCommitMessageHandler<GetStockChangeAsPdfRequest>
{
    private readonly IReportLocalizer localizer;
    private readonly IUserRepository userRepository;

    public GetStockChangeAsPdfHandler(IReportLocalizer localizer, IUserRepository userRepository)
    {
        this.localizer = localizer;
        this.userRepository = userRepository;
    }
}
