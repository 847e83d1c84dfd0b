/*
 * Runs Process in a transaction on the current unit of work and commits only if Process returns
 * without throwing.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.Stack.Persistence;

namespace CALVILIO.POS.Server.Handlers.Common
{
	public abstract class AutoCommitMessageHandler<T> : AbstractMessageHandler<T>
		where T : AbstractMessage
	{
		public override AbstractMessage Handle(T message)
		{
			using (var tx = UnitOfWork.Current.BeginTransaction())
			{
				var response = Process(message);
				tx.Commit();
				return response;
			}
		}

		protected abstract AbstractMessage Process(T request);
	}
}
