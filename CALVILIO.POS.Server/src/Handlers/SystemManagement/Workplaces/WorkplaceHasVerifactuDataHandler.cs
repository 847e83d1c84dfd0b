/*
 * Answers whether Verifactu data is stored for the given workplace id, delegating to the
 * repository and wrapping the boolean in a response.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Workplaces;

public class WorkplaceHasVerifactuDataHandler : AutoCommitMessageHandler<WorkplaceHasVerifactuDataRequest>
{
    private readonly IVerifactuDataRepository verifactuDataRepository;

    public WorkplaceHasVerifactuDataHandler(IVerifactuDataRepository verifactuDataRepository)
    {
        this.verifactuDataRepository = verifactuDataRepository;
    }

    protected override AbstractMessage Process(WorkplaceHasVerifactuDataRequest request)
    {
        // Nothing is loaded or mapped here; only the yes or no answer goes back to the client.
        bool hasData = verifactuDataRepository.HasVerifactuData(request.WorkplaceId);
        return new WorkplaceHasVerifactuDataResponse { HasVerifactuData = hasData };
    }
}
