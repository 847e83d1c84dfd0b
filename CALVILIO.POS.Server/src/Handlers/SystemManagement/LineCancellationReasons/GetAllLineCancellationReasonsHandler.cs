/*
 * Lists every line cancellation reason as a small list DTO carrying Id, text, priority and the
 * GenerateLoss flag. The projection is written inline rather than going through an IMapper as the
 * edit handlers do.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Restaurant;
using System.Linq;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.LineCancellationReasons
{
    public class GetAllLineCancellationReasonsHandler : AutoCommitMessageHandler<GetAllLineCancellationReasonsRequest>
    {
        private readonly ILineCancellationReasonRepository repository;

        public GetAllLineCancellationReasonsHandler(ILineCancellationReasonRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(GetAllLineCancellationReasonsRequest request)
        {
            // ToArray runs the projection inside Process, so the response holds a finished array
            // rather than a deferred query. An empty repository gives an empty array.
            return new GetAllLineCancellationReasonsResponse
            {
                All = repository.FindAll().Select(note => new LineCancellationReasonInListDTO
                {
                    Id = note.Id,
                    Text = note.Text,
                    Priority = note.Priority,
                    GenerateLoss = note.GenerateLoss
                }).ToArray()
            };
        }
    }
}
