/*
 * Builds the edit view of an emailing. It copies the content, subject and header and footer
 * images, then runs the injected list mapper twice: once for the emailing's own account, and once
 * over every account the data service returns for the given user, which fills the choices the form
 * offers.
 */
using System.Linq;
using CALVILIO.POS.Bus.Mailing.DTOs;
using CALVILIO.POS.Common.Mailing;
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Server.Mappers.Impl;

public class EmailingToEmailingForEditionDTOMapper : IEmailingForEditionMapper
{
    private readonly IMapper<EmailAccount, EmailAccountInListDTO> mapper;
    private readonly IDataByUserService service;
    public EmailingToEmailingForEditionDTOMapper(IMapper<EmailAccount, EmailAccountInListDTO> mapper, IDataByUserService service)
    {
        this.mapper = mapper;
        this.service = service;
    }

    public EmailingForEditionDTO Map(Emailing source, int userId)
    {
        return new EmailingForEditionDTO
        {
            Id = source.Id,
            Content = source.Content,
            FooterImage = source.FooterImage,
            HeaderImage = source.HeaderImage,
            Subject = source.Subject,
            EmailAccount = mapper.Map(source.EmailAccount),
            ExistingEmailAccounts = service.GetEmailAccounts(userId).Select(mapper.Map).ToArray()
        };
    }
}
