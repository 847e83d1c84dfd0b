/*
 * Emails a take-out customer when the delivery status of a sales order changes, if the workplace
 * settings for that order type ask for that status. Settings come from the order's POS workplace.
 * The customer is reloaded through the repository for the email address. Sending goes through the
 * notification service with the configured account and email format.
 */
using System;
using System.Collections.Generic;
using CALVILIO.POS.Common.Restaurant;
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Domain.Repositories;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Domain.Mailing;

namespace CALVILIO.POS.Server.EventListeners
{
    public class TakeOutNotificationListener : IDomainEventListener<DeliveryStatusChangedEvent>
    {
        private readonly ICustomerRepository customerRepository;
        private readonly ITakeOutNotificationService notificationService;

        public TakeOutNotificationListener(ICustomerRepository customerRepository, ITakeOutNotificationService notificationService)
        {
            this.customerRepository = customerRepository;
            this.notificationService = notificationService;
        }

        public void Notify(DeliveryStatusChangedEvent args)
        {
            // The body runs only when take-out settings exist for this order type; otherwise no
            // email is considered.
            args.SalesOrder.Pos.Workplace.GetTakeOutSettings(args.SalesOrder.Type).Apply(settings =>
            {
                // Each status maps to its own option flag. Only these seven statuses can be looked
                // up; any other would make the indexer throw. Example: status Accepted with
                // OnAccepted off sends nothing.
                var notificationConditions = new Dictionary<DeliveryStatus, bool>()
                {
                    { DeliveryStatus.New, settings.NotificationOptions.OnReceived },
                    { DeliveryStatus.Accepted, settings.NotificationOptions.OnAccepted },
                    { DeliveryStatus.Preparing, settings.NotificationOptions.OnPreparing },
                    { DeliveryStatus.Prepared, settings.NotificationOptions.OnPrepared },
                    { DeliveryStatus.Delivering, settings.NotificationOptions.OnDelivering },
                    { DeliveryStatus.Delivered, settings.NotificationOptions.OnDelivered },
                    { DeliveryStatus.Rejected, settings.NotificationOptions.OnRejected }
                };

                if (notificationConditions[args.SalesOrder.DeliveryStatus])
                {
                    TakeOutNotificationOptions takeOutNotificationOptions = settings.NotificationOptions;
                    // The customer is fetched by the order customer's id, and the email address
                    // used comes from that loaded record.
                    SendNotification(args.SalesOrder, settings.NotificationOptions.EmailAccount, customerRepository.FindById(args.SalesOrder.Customer.Id), takeOutNotificationOptions.EmailFormat);
                }
            });
        }

        private void SendNotification(SalesOrder order, EmailAccount emailAccount, Customer customer, TakeOutEmailFormat format)
        {
            notificationService.SendNotification(order, emailAccount, customer.Email, format);
        }
    }
}
