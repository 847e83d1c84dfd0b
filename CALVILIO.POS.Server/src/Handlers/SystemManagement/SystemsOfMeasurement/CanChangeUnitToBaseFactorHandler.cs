/*
 * Answers whether a unit of measurement's base factor may still be changed. The request id goes to
 * the repository's movement check, and the response carries the negated result.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class CanChangeUnitToBaseFactorHandler : AutoCommitMessageHandler<CanChangeUnitToBaseFactorRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;

        public CanChangeUnitToBaseFactorHandler(ISystemOfMeasurementRepository repository)
        {
            this.repository = repository;
        }

        protected override AbstractMessage Process(CanChangeUnitToBaseFactorRequest request)
        {
            // CanBeChanged is true only when the unit appears in no movement. A unit with any
            // movement reports false.
            return new CanChangeUnitToBaseFactorResponse
            {
                CanBeChanged = !repository.UnitIsUsedInMovements(request.Id)
            };
        }
    }
}
