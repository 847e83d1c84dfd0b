/*
 * Queue of message notifications: add them, discard obsolete ones, get the next batch, and delete
 * a batch.
 */
using CALVILIO.POS.Domain;
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public interface IMessageNotificationDAO
	{
		void Add(MessageNotification notification);
		void DiscardObseleteMessages();
		MessageNotificationBatch GetNextMessageBatch();
		void Delete(MessageNotificationBatch batch);
	}
}
