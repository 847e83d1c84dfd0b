/*
 * Returns every predefined note as a list row. Each entity is projected straight into
 * PredefinedNoteInListDTO instead of going through a mapper.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PredefinedNotes
{
    public class GetAllPredefinedNotesHandler(IPredefinedNoteRepository repository) : AutoCommitMessageHandler<GetAllPredefinedNotesRequest>
    {

        private readonly IPredefinedNoteRepository repository = repository;

        protected override AbstractMessage Process(GetAllPredefinedNotesRequest request)
        {
            // Fetch notes and map to DTOs on the server side
            var predefinedNoteDtos = repository.FindAll()
                .Select(note => new PredefinedNoteInListDTO
                {
                    Id = note.Id,
                    Text = note.Text,
                    Priority = note.Priority,
                    ValidForAllGroups = note.ValidForAllGroups,
                    ProductGroupsSummary = string.Join(", ", note.ValidGroups.Select(x => x.Name).ToArray())
                });


            // The Select is lazy, and spreading it into the array runs the query and the
            // projection here, before Process returns. ProductGroupsSummary joins group names with
            // a comma and a space, so groups "Drinks" and "Desserts" give "Drinks, Desserts", and
            // no groups give an empty string.
            return new GetAllPredefinedNotesResponse { All = [.. predefinedNoteDtos] };
        }
    }
}
