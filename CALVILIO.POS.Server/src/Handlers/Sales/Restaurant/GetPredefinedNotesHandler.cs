/*
 * Returns the predefined notes for the sale format given in the request. They are sorted by
 * Priority ascending and mapped to DTOs through the injected mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.Sales.Restaurant.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Server.Mappers;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.Sales.Restaurant;

public class GetPredefinedNotesHandler(
    IPredefinedNoteRepository repository,
    IMapper<Domain.Restaurant.PredefinedNote, PredefinedNoteDTO> mapper) : AutoCommitMessageHandler<GetPredefinedNotesRequest>
{
    private readonly IPredefinedNoteRepository repository = repository;
    private readonly IMapper<Domain.Restaurant.PredefinedNote, PredefinedNoteDTO> mapper = mapper;

    protected override AbstractMessage Process(GetPredefinedNotesRequest request)
    {
        // Sorting happens after the repository filter, so the response order depends only on
        // Priority. Notes with equal Priority keep the order the repository returned them in.
        var predefinedNoteDTOs = repository
            .FindForSaleFormat(request.SaleFormatId)
            .OrderBy(x => x.Priority)
            .Select(x => mapper.Map(x))
            .ToArray();

        return new GetPredefinedNotesResponse
        {
            Notes = predefinedNoteDTOs
        };
    }
}
