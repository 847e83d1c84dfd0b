/*
 * Lists the stored settings files whose type is CashControl, each mapped to a list DTO. The
 * repository returns files of every type, so the type filter is what keeps, for example,
 * card-processor settings out of this list.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.CashControlSettings;

public class GetAllCashControlSettingsHandler : AutoCommitMessageHandler<GetAllCashControlSettingsRequest>
{
    private readonly ISettingsFileRepository repository;
    private readonly IMapper<Domain.Restaurant.SettingsFile, SettingsFileInListDTO> mapper;

    public GetAllCashControlSettingsHandler(ISettingsFileRepository repository, IMapper<Domain.Restaurant.SettingsFile, SettingsFileInListDTO> mapper)
    {
        this.repository = repository;
        this.mapper = mapper;
    }

    protected override AbstractMessage Process(GetAllCashControlSettingsRequest request)
    {
        // Where and Select are deferred here. Mapping happens only for files that pass the type
        // filter, and only when the sequence is enumerated.
        var all = repository.FindAll()
                            .Where(cashControlSettings => cashControlSettings.Type == SettingsFileType.CashControl)
                            .Select(cashControlSettings => mapper.Map(cashControlSettings));

        // ToArray enumerates the query and runs the mapper inside the handler, so the response
        // carries a materialised array rather than a lazy sequence.
        return new GetAllCashControlSettingsResponse()
        {
            All = all.ToArray()
        };
    }
}
