/*
 * Reduces an email account to the fields a list row shows (id, name, address and SMTP host),
 * leaving out port, SSL and credentials.
 */
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class EmailAccountToEmailAccountInListDTO : IMapper<EmailAccount, EmailAccountInListDTO>
{
    public EmailAccountInListDTO Map(EmailAccount source)
    {
        return new EmailAccountInListDTO
        {
            Address = source.Address,
            Smtp = source.Smtp,
            Id = source.Id,
            Name = source.Name
        };
    }
}
