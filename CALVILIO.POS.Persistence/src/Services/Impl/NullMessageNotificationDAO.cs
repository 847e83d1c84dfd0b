/*
 * A message notification store that does nothing: writes are ignored and each batch request gets a
 * new empty batch.
 */
using CALVILIO.POS.Infrastructure.Proxies;
using CALVILIO.POS.Server.Services;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class NullMessageNotificationDAO : IMessageNotificationDAO
	{
		public void Add(MessageNotification notification)
		{ }

		public void DiscardObseleteMessages()
		{ }

		public MessageNotificationBatch GetNextMessageBatch()
		{
			return new MessageNotificationBatch();
		}

		public void Delete(MessageNotificationBatch batch)
		{ }
	}
}
