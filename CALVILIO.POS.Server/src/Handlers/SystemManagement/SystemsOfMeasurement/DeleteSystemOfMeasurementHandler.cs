/*
 * Deletes a system of measurement and records an audit event. The entity is loaded first so its
 * name can appear in a refusal message. Then the repository's deletion check decides the outcome.
 * On refusal, a DomainException with localized text ends the request before anything is deleted.
 * Otherwise the entity is deleted, and an event built from the request and the entity's audit
 * string is registered.
 */
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    public class DeleteSystemOfMeasurementHandler : AutoCommitMessageHandler<DeleteSystemOfMeasurementRequest>
    {
        private readonly ISystemOfMeasurementRepository systemOfMeasurementRepository;
        private readonly IAuditEventDAO auditory;

        public DeleteSystemOfMeasurementHandler(ISystemOfMeasurementRepository systemOfMeasurementRepository, IAuditEventDAO auditory)
        {
            this.systemOfMeasurementRepository = systemOfMeasurementRepository;
            this.auditory = auditory;
        }

        protected override AbstractMessage Process(DeleteSystemOfMeasurementRequest message)
        {
            var entity = this.systemOfMeasurementRepository.FindById(message.Id);

            // The check runs after the load so that entity.Name is available for the message.
            // CanDeleteSystemOfMeasurementHandler uses the same check.
            if (!systemOfMeasurementRepository.SystemCanBeDeleted(message.Id))
            {
                throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_DELETE_SYSTEM_OF_MEASUREMENT_BECAUSE_IT_HAS_USES, entity.Name));
            }
            this.systemOfMeasurementRepository.Delete(entity);
            // Registration comes after Delete, so a delete that throws leaves no audit record. The
            // audit text is taken from the in-memory entity already passed to Delete.
            auditory.Register(Audit.Event(Bus.Security.DTOs.AuditEventType.SystemOfMeasurement_Delete, message).Text(Res.Msg.MSG_SYSTEM_OF_MEASUREMENT_DELETED, Audit.String(entity)));
            return new DeleteSystemOfMeasurementResponse();
        }
    }
}
