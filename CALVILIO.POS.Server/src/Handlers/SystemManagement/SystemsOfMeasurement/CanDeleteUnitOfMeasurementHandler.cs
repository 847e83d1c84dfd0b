/*
 * Reports whether a unit of measurement may be deleted. The request id goes to the repository's
 * unit deletion check, and its answer is copied unchanged into the response, so the rule itself
 * sits in the repository.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class CanDeleteUnitOfMeasurementHandler : AutoCommitMessageHandler<CanDeleteUnitOfMeasurementRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;

        public CanDeleteUnitOfMeasurementHandler(ISystemOfMeasurementRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeleteUnitOfMeasurementRequest request)
        {
            // This handler only reports the answer. It neither deletes the unit nor checks
            // movements itself.
            return new CanDeleteUnitOfMeasurementResponse
            {
                CanBeDeleted = repository.UnitCanBeDeleted(request.Id)
            };
        }
    }
}
