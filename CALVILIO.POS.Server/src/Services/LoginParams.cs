/*
 * Bundles the inputs of a login: sender, user name, default language, whether to restore the
 * previous session, and a notification token. It also carries a delegate that yields the User only
 * when invoked.
 */
using System;
using CALVILIO.POS.Bus.Common.DTOs;
using CALVILIO.POS.Domain.Restaurant;

namespace CALVILIO.POS.Server.Services
{
	public class LoginParams
	{
		public LoginParams(SenderDTO sender, string userName, string defaultLanguageCode, 
			bool restorePreviousSession, string notificationToken, Func<User> getUser)
		{
			Sender = sender;
			UserName = userName;
			RestorePreviousSession = restorePreviousSession;
			NotificationToken = notificationToken;
			GetUser = getUser;
			DefaultLanguageCode = defaultLanguageCode;
		}

		/// <summary>
		/// Sender is the only property with a public setter; the others can be set only through the
		/// constructor.
		/// </summary>
		public SenderDTO Sender { get; set; }
		public bool RestorePreviousSession { get; private set; }
		public string NotificationToken { get; private set; }
		public Func<User> GetUser { get; private set; }
		public string DefaultLanguageCode { get; private set; }
		public string UserName { get; private set; }
	}
}
