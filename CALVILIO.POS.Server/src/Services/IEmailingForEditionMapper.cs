/*
 * Maps an Emailing to its edition DTO for a given user id.
 */
namespace CALVILIO.POS.Server.Services
{
    using CALVILIO.POS.Bus.Mailing.DTOs;
    using CALVILIO.POS.Domain.Mailing;

    public interface IEmailingForEditionMapper
    {
        EmailingForEditionDTO Map(Emailing emailing, int userId);
    }
}
