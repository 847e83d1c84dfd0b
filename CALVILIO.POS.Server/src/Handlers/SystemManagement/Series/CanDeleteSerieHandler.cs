/*
 * Answers whether a serie may be deleted: Process looks the serie up by the request Id and returns
 * the repository's CanDelete verdict in a CanDeleteSerieResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.Series
{
    public class CanDeleteSerieHandler : AutoCommitMessageHandler<CanDeleteSerieRequest>
    {
        private readonly ISerieRepository repository;

        public CanDeleteSerieHandler(ISerieRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeleteSerieRequest request)
        {
            // The result of FindById goes to CanDelete without a check, so an unknown Id gets
            // whatever CanDelete does with that result.
            var serie = repository.FindById(request.Id);
            return new CanDeleteSerieResponse {CanBeDeleted = repository.CanDelete(serie)};
        }
    }
}
