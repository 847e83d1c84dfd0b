using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Warehouse.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Infrastructure.Localization;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.Warehouse.Inventories;

public class GetInventoryAsPdfHandler(IReportLocalizer localizer, IUserRepository userRepository)
    : AutoCommitMessageHandler<GetInventoryAsPdfRequest>
{
}
