/*
 * Creates a Notification subtype T, which must have a parameterless constructor, and configures it
 * through the given action.
 */
using System;
using CALVILIO.POS.Infrastructure.Proxies;

namespace CALVILIO.POS.Server.Services
{
	public interface INotificationFactory
	{
		T Create<T>(Action<T> configureResult) where T : Notification, new();
	}
}
