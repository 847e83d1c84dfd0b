/*
 * Summarises an emailing for its statistics view. It copies dates, state and subject, counts the
 * deliveries by result, and lists each delivery through MapDelivery.
 */
using System.Linq;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common.Mailing;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class EmailingToEmailingStatsDTOMapper : IMapper<Emailing, EmailingStatsDTO>
{
    public EmailingStatsDTO Map(Emailing source)
    {
        return new EmailingStatsDTO
        {
            EndDate = source.EndDate,
            StartDate = source.StartDate,
            State = source.State,
            Subject = source.Subject,
            PendingCount = source.Emails.Count(x => x.Result == EmailDeliveryResult.Pending),
            ErrorCount = source.Emails.Count(x => x.Result == EmailDeliveryResult.Error),
            SentCount = source.Emails.Count(x => x.Result == EmailDeliveryResult.OK),
            Deliveries = source.Emails.Select(x => MapDelivery(x)).ToArray()
        };
    }

    /// <summary>
    /// Copies a delivery's recipient email, fiscal name, send date, result and error message. It is
    /// static because it uses no injected service.
    /// </summary>
    private static EmailDeliveryDTO MapDelivery(EmailDelivery delivery)
    {
        return new EmailDeliveryDTO
        {
            CustomerEmail = delivery.CustomerEmail,
            CustomerFiscalName = delivery.CustomerFiscalName,
            ErrorMessage = delivery.ErrorMessage,
            SendDate = delivery.SendDate,
            Result = delivery.Result
        };
    }
}
