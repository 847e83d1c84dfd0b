/*
 * Reports whether a system of measurement may be deleted. The request id goes to the repository's
 * deletion check, whose answer is copied unchanged into the response, so the deciding rule sits
 * entirely in the repository.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class CanDeleteSystemOfMeasurementHandler : AutoCommitMessageHandler<CanDeleteSystemOfMeasurementRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;

        public CanDeleteSystemOfMeasurementHandler(ISystemOfMeasurementRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanDeleteSystemOfMeasurementRequest request)
        {
            // DeleteSystemOfMeasurementHandler runs this same repository check before deleting.
            // Both handlers therefore give the same answer for the same stored data.
            return new CanDeleteSystemOfMeasurementResponse
            {
                CanBeDeleted = repository.SystemCanBeDeleted(request.Id)
            };
        }
    }
}
