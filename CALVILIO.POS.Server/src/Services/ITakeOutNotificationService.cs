/*
 * Contract for building take-out order mail content in a chosen TakeOutEmailFormat and for sending
 * that notification from a given email account to one address.
 */
using CALVILIO.POS.Domain.Mailing;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services;

public interface ITakeOutNotificationService
{
    void SendNotification(SalesOrder order, EmailAccount emailAccount, string toEmail, TakeOutEmailFormat format);
    string GetMailContent(SalesOrder order, TakeOutEmailFormat format);
}
