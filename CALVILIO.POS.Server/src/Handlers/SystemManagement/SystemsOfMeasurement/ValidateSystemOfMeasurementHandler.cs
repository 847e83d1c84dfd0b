/*
 * Validates the Name of a system-of-measurement edition DTO. Handle opens a transaction, collects
 * messages from GetValidationMessages, wraps them in a notification on the response, and commits.
 * A name fails if it is blank, or if, ignoring case, it matches the name of another stored system.
 * The DTO's own Id is excluded, so re-saving a system under its current name passes.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Warehouse;
using CALVILIO.POS.Server.Handlers.Common;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SystemsOfMeasurement
{
    /// <summary>
    /// Checks an edition DTO and returns a notification list; an empty list means the system can be
    /// saved.
    /// </summary>
    public class ValidateSystemOfMeasurementHandler : AbstractMessageHandler<ValidateSystemOfMeasurementRequest>
    {
        private readonly ISystemOfMeasurementRepository repository;

        public ValidateSystemOfMeasurementHandler(ISystemOfMeasurementRepository repository)
        {
            this.repository = repository;
        }

        public override AbstractMessage Handle(ValidateSystemOfMeasurementRequest message)
        {
            using (var transaction = UnitOfWork.Current.BeginTransaction())
            {
                var dto = message.Data;
                var validations = GetValidationMessages(dto);

                var response = new ValidateSystemOfMeasurementResponse
                {
                    Notification = new NotificationDTO
                    {
                        Messages = validations.ToArray()
                    }
                };
                
                transaction.Commit();

                return response;
            }
        }

        /// <summary>
        /// Public so the checks can run without a request message.
        /// </summary>
        public IList<NotificationMessageDTO> GetValidationMessages(SystemOfMeasurementForEditionDTO dto)
        {
            var messages = new List<NotificationMessageDTO>();

            var allSystems = repository.FindAll();

            // A null name or a name of only spaces counts as empty.
            if (string.IsNullOrWhiteSpace(dto.Name))
            {
                // A blank name skips the uniqueness check, so at most one Name message is ever
                // returned.
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Msg.MSG_NAME_CANNOT_BE_EMPTY),
                });
            }
            else if (allSystems.Any(SystemOfMeasurement => SystemOfMeasurement.Name.ToLower() == dto.Name.Trim().ToLower() 
            && !(dto.Id == SystemOfMeasurement.Id)))
            {
                // This message is added when a stored name, lower-cased, equals the trimmed,
                // lower-cased DTO name under a different Id. For example, DTO {Id 3, Name " Metric
                // "} against stored {Id 5, "METRIC"} gives "metric" == "metric" with 3 != 5, so
                // the message is added. Stored {Id 3, "Metric"} would pass. Only the DTO side is
                // trimmed.
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Msg.MSG_NAME_MUST_BE_UNIQUE),
                });

            }

            return messages;
        }
    }
}
