using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Domain.Repositories
{
    /// <summary>
    /// E-mail accounts used to send mail.
    /// </summary>
    public interface IEmailAccountRepository : IRepository<EmailAccount>
    {
    }
}
