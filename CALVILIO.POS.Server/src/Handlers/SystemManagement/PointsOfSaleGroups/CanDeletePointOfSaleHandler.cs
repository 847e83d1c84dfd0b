/*
 * Answers a yes/no query for one till by Id, passing the repository's verdict through unchanged in
 * a CanDeletePointOfSaleResponse.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.PointsOfSaleGroups
{
    /// <summary>
    /// Leaves the delete rule to the repository and only adds a localized reason when the answer is
    /// no.
    /// </summary>
    public class CanDeletePointOfSaleHandler : AutoCommitMessageHandler<CanDeletePointOfSaleRequest>
    {
        private readonly IPosRepository repository;

        public CanDeletePointOfSaleHandler(IPosRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeletePointOfSaleRequest request)
        {
            var canBeDeleted = repository.CanDelete(request.Id);

            // Reason is an empty string rather than null when deletion is allowed. One message
            // covers both refusal causes, being the last till or being in use, without saying
            // which of them applied.
            return new CanDeletePointOfSaleResponse
            {
                CanBeDeleted = canBeDeleted,
                Reason = canBeDeleted ? string.Empty : Localize.Text(Msg.MSG_CANNOT_DELETE_POS_BECAUSE_IT_IS_LAST_OR_IS_USED)
            };
        }
    }
}
