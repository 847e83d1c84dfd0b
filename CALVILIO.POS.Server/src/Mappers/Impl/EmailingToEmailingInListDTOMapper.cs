/*
 * Turns an emailing into a list row holding only id, subject, state and start and end dates, with
 * no content, images, account or deliveries.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class EmailingToEmailingInListDTOMapper : IMapper<Emailing, EmailingInListDTO>
{
    public EmailingInListDTO Map(Emailing source)
    {
        return new EmailingInListDTO
        {
            Id = source.Id,
            EndDate = source.EndDate,
            StartDate = source.StartDate,
            State = source.State,
            Subject = source.Subject
        };
    }
}
