/*
 * Copies an email account into the DTO used to edit it: address, SMTP host, port, SSL flag, user,
 * password, id and name.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class EmailAccountToEmailAccountForEditionDTO :
    IMapper<EmailAccount, EmailAccountForEditionDTO>
{
    public EmailAccountForEditionDTO Map(EmailAccount source)
    {
        // Each call builds a new DTO, so changing its properties leaves the source account as it
        // was.
        return new EmailAccountForEditionDTO
        {
            Address = source.Address,
            EnableSsl = source.EnableSsl,
            Id = source.Id,
            Password = source.Password,
            Port = source.Port,
            Smtp = source.Smtp,
            User = source.User,
            Name = source.Name
        };
    }
}
