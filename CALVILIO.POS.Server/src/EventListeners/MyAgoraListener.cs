/*
 * Queues HTML message notifications with close-out reports. One is queued when the whole system
 * closes the day, and one per POS close-out when a POS closes its day. Each kind is sent only if
 * the workplace configuration enables the integration and that kind of report. Content is the
 * report preview encoded as UTF-8 bytes. The subject is localised in the default application
 * language. Notifications go only to the DAO; nothing is sent directly here.
 */
using CALVILIO.POS.Infrastructure.Logging;
using CALVILIO.POS.Domain.Services;
using CALVILIO.POS.Domain.Accounting;
using CALVILIO.POS.Domain.Events;
using CALVILIO.POS.Domain.EventListeners;
using CALVILIO.POS.Domain.Restaurant;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Server.Services;
using CALVILIO.POS.Common.Localization;
using static CALVILIO.POS.Common.Localization.Res;
using System.Text;

namespace CALVILIO.POS.Server.EventListeners
{
    public class MyAgoraListener: 
        IDomainEventListener<SystemDayClosedEvent>,
        IDomainEventListener<DayClosedEvent>
    {
        private readonly IMessageNotificationDAO dao;
        private readonly INotificationFactory notificationFactory;
        private readonly IDefaultApplicationLanguageStore languageStore;

        public MyAgoraListener(
            IMessageNotificationDAO dao,
            INotificationFactory notificationFactory,
            IDefaultApplicationLanguageStore languageStore)
        {
            this.dao = dao;
            this.languageStore = languageStore;
            this.notificationFactory = notificationFactory;
        }

        public void Notify(SystemDayClosedEvent args)
        {
            if (!ShouldSendSystemCloseOut(args.Workplace))
                return;


            // The factory callback fills in the notification before it is handed to the DAO.
            var notification = notificationFactory.Create<MessageNotification>(x =>
            {
                x.Content = Encoding.UTF8.GetBytes(args.CloseOut.Preview);
                x.Format = MessageFormat.HTML;
                x.Type = MessageType.Unknown;
                x.Subject = Localize.Text(languageStore.GetDefaultLanguageCode(), Msg.MSG_SYSTEM_CLOSEOUT_NOTIFICATION_SUBJECT, args.CloseOut.BusinessDay, args.CloseOut.Number);
            });

            dao.Add(notification);
        }

        private bool ShouldSendSystemCloseOut(Workplace workplace)
        {
            return workplace.MyAgoraConfiguration.Enabled && workplace.MyAgoraConfiguration.SendSystemCloseOut;
        }

        public void Notify(DayClosedEvent args)
        {
            if (!ShouldSendPosCloseOut(args.Workplace))
                return;

            // The body runs only when the event carries a POS close-out; otherwise nothing is
            // queued.
            args.CloseOut.Apply(posCloseOut =>
            {
                // The language code is read once and reused for the base subject and the incident
                // suffix.
                var languageCode = languageStore.GetDefaultLanguageCode();
                
                var notification = notificationFactory.Create<MessageNotification>(x =>
                {
                    x.Content = Encoding.UTF8.GetBytes(posCloseOut.BalanceReportPreview);
                    x.Format = MessageFormat.HTML;
                    x.Type = MessageType.Unknown;
                    x.Subject = Localize.Text(languageCode,
                        Msg.MSG_POS_CLOSEOUT_NOTIFICATION_SUBJECT, 
                        posCloseOut.Pos.Name, posCloseOut.BusinessDay, posCloseOut.CashActualEndAmount);

                    // An incident appends a discrepancy suffix to the subject. Zero or a negative
                    // amount uses the shortage text and a positive amount the surplus text.
                    // Example: -5 reads as a shortage and 12 as a surplus.
                    if (posCloseOut.HasIncident)
                    {
                        x.Subject += Localize.Text(languageCode, 
                            posCloseOut.CashDiscrepancyAmount <= 0 ? Msg.MSG_POS_CLOSEOUT_LACK_DISCREPANCY_AMOUNT_NOTIFICATION_SUBJECT : Msg.MSG_POS_CLOSEOUT_LEFT_OVER_DISCREPANCY_AMOUNT_NOTIFICATION_SUBJECT, 
                            posCloseOut.CashDiscrepancyAmount);
                    }
                });

                dao.Add(notification);
            });
        }

        private bool ShouldSendPosCloseOut(Workplace workplace)
        {
            return workplace.MyAgoraConfiguration.Enabled && workplace.MyAgoraConfiguration.SendPosCloseOut;
        }
    }
}
