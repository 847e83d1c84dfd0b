/*
 * Satisfies ITakeOutNotificationService without sending mail: SendNotification ignores all its
 * arguments, and GetMailContent returns an empty string for any order and format.
 */
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services.Impl
{
    public class NullTakeOutNotificationService : ITakeOutNotificationService
    {
        public void SendNotification(SalesOrder order, EmailAccount emailAccount, string toEmail, TakeOutEmailFormat format)
        {
            // do nothing
        }

        public string GetMailContent(SalesOrder order, TakeOutEmailFormat format)
        {
            return string.Empty;
        }
    }
}
