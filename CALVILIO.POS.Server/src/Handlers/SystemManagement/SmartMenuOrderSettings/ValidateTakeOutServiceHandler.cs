/*
 * Checks one take-out service against basic rules and then, only if those pass, against the other
 * services for overlapping schedules. The current service and the others are all turned into
 * TakeOutService objects, so their schedules can be compared. The messages come back in the
 * response type used for settings validation.
 */
using System.Collections.Generic;
using System.Linq;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Bus.SystemManagement.DTOs;
using CALVILIO.POS.Bus.SystemManagement.Messages;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Server.Handlers.Common;

namespace CALVILIO.POS.Server.Handlers.SystemManagement.SmartMenuOrderSettings
{
    public class ValidateTakeOutServiceHandler : AutoCommitMessageHandler<ValidateTakeOutServiceRequest>
    {
        protected override AbstractMessage Process(ValidateTakeOutServiceRequest request)
        {
            var messages = new List<NotificationMessageDTO>();

            // A name made only of spaces passes this check, because the name is not trimmed.
            if (string.IsNullOrEmpty(request.Service.Name))
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_NAME_CANNOT_BE_EMPTY)
                });

            // Equal start and end times are rejected. An end time earlier than the start time is
            // not tested here.
            if (request.Service.StartTime.Equals(request.Service.EndTime))
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "EndTime",
                    MessageText = Localize.Text(Res.Msg.MSG_START_AND_END_TIME_MUST_BE_DIFFERENT)
                });

            var service = request.Service;
            // This message is tagged to Name and takes the service name as its argument.
            if (!service.Monday && !service.Tuesday && !service.Wednesday && !service.Thursday && !service.Friday &&
                !service.Sunday && !service.Saturday)
                messages.Add(new NotificationMessageDTO
                {
                    PropertyName = "Name",
                    MessageText = Localize.Text(Res.Msg.MSG_AT_LEAST_ONE_DAYE_SERVICE_IS_REQUIRED, request.Service.Name)
                });

            // A request therefore yields either basic-rule messages or overlap messages, never
            // both.
            if (!messages.Any())
                ValidateOverlappedServices(request.Service, request.OtherServices, messages);

            return new ValidateSmartMenuOrderSettingsResponse
            {
                Notification = new NotificationDTO
                {
                    Messages = messages.ToArray()
                }
            };
        }

        /// <summary>
        /// Adds one message for each other service whose schedule overlaps the current one.
        /// Overlapping two others gives two messages, each naming both services.
        /// </summary>
        private void ValidateOverlappedServices(TakeOutServiceDTO current, TakeOutServiceDTO[] otherServices,
            IList<NotificationMessageDTO> messages)
        {
            var service = CreateService(current);
            var takeOutServices = otherServices.Select(CreateService).ToArray();
            takeOutServices.Each(x =>
            {
                if (service.Schedule.OverlapsWith(x.Schedule))
                    messages.Add(new NotificationMessageDTO
                    {
                        PropertyName = "Name",
                        MessageText = Localize.Text(Res.Msg.MSG_OVERLAPPED_SERVICE, service.Name, x.Name)
                    });
            });
        }

        /// <summary>
        /// The nested initializer sets properties on the Schedule the new object already holds
        /// rather than replacing it. It copies the times and the seven weekday flags from the DTO.
        /// </summary>
        private TakeOutService CreateService(TakeOutServiceDTO dto)
        {
            return new TakeOutService(dto.Name)
            {
                Schedule =
                {
                    StartTime = dto.StartTime,
                    EndTime = dto.EndTime,
                    Monday = dto.Monday,
                    Tuesday = dto.Tuesday,
                    Wednesday = dto.Wednesday,
                    Thursday = dto.Thursday,
                    Friday = dto.Friday,
                    Sunday = dto.Sunday,
                    Saturday = dto.Saturday
                }
            };
        }
    }
}
