/*
 * Wraps each typed request in a unit of work and a domain-event scope, collects out-of-band
 * messages that are raised as events while the request is handled, and returns either the
 * subclass's response or an error set through FailWith. The untyped Handle casts the message to T,
 * so a message of another type throws InvalidCastException before the subclass runs.
 */
using CALVILIO.POS.Bus.Common.Messages;
using CALVILIO.POS.Domain.Events;
using CALVILIO.Stack.Persistence;
using System;
using System.Collections.Generic;
using System.Runtime;

namespace CALVILIO.POS.Server.Handlers.Common
{
	public abstract class AbstractMessageHandler<T> : IMessageHandler
		where T : AbstractMessage
	{
		ErrorMessage error;

		public abstract AbstractMessage Handle(T message);

		/// default handler implementation
		public virtual AbstractMessage Handle(AbstractMessage message)
		{
			using (UnitOfWork.Start(UnitOfWorkNestingOptions.CreateNewOrNestUnitOfWork))
			using (DomainEvents.NewScope())
			{
				var outOfBandMessages = new List<OutOfBandMessageDTO>();

				On<OutOfBandMessageGeneratedEvent>(@event => outOfBandMessages.Add(new OutOfBandMessageDTO
				{
					Message = @event.Message,
					IsBlocking = @event.IsBlocking,
					Severity = @event.Severity
				}));

				var response = Handle((T)message);
				// A recorded error replaces the response entirely, and the collected out-of-band
				// messages are attached to whichever one is returned.
				var result = error ?? response;

				result.OutOfBandMessages = outOfBandMessages.ToArray();
				return result;
			}
		}

		/// <summary>
		/// fail with error of type
		/// </summary>
		protected void FailWith<TError>()
			where TError : ErrorMessage, new()
		{
			FailWith<TError>(x => { });
		}

		/// <summary>
		/// fail with error of type and inialization
		/// </summary>
		protected void FailWith<TError>(Action<TError> configureError)
			where TError : ErrorMessage, new()
		{
			error = new TError();
			configureError(error as TError);
		}

		protected void FailWith(ErrorMessage error)
		{
			this.error = error;
		}

		/// helper for easy event subscription
		protected void On<TEvent>(Action<TEvent> action)
			where TEvent : DomainEvent
		{
			DomainEvents.Register(action);
		}
	}
}
