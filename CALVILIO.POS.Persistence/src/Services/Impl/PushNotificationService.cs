/*
 * Keeps device tokens for push notifications in a PushNotificationToken table and sends
 * notifications to users' devices through the Firebase Cloud Messaging HTTP v1 endpoint. Register
 * links a token to a user, updating it or inserting it; Unregister deletes it. Push returns at
 * once and sends on a thread-pool thread inside its own unit of work and transaction. Devices
 * whose send answers with 400 or 404 have their token deleted through Unregister inside that same
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.Messaging;
using CALVILIO.Stack.Persistence;
using log4net;
using Newtonsoft.Json;

namespace CALVILIO.POS.Persistence.Services.Impl
{
	public class PushNotificationService : IPushNotificationService
	{
		/// <summary>
		/// One HttpClient is shared by all instances and background sends.
		/// </summary>
		private static readonly HttpClient httpClient = HttpClientFactory.Create(null, null);
		private readonly ILog logger;
		private readonly INotificationAuthTokenGenerator authTokenGenerator;

		public PushNotificationService(ILog logger, INotificationAuthTokenGenerator authTokenGenerator)
		{
			this.logger = logger;
			this.authTokenGenerator = authTokenGenerator;
		}

		public void Register(string token, int userId)
		{
			CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(token), "El token != null");

			logger.DebugFormat("Registrado token de notificación: {0} para el usuario con Id {1}", token, userId);
			
			// Tries an update first; only when no row has the token is a new one inserted, so one
			// token moves to the latest user that registers it.
			if (UnitOfWork.CurrentSession.CreateSQLQuery(
				"UPDATE PushNotificationToken SET UserId = :userId, CreationDate = :creationDate WHERE Token = :token")
				.SetParameter("token", token)
				.SetParameter("userId", userId)
				.SetParameter("creationDate", CALVILIO.Common.System.SystemTime.NowTruncToSeconds())
				.ExecuteUpdate() == 0)
			{
				UnitOfWork.CurrentSession.CreateSQLQuery(
						"INSERT INTO PushNotificationToken (Token, UserId, CreationDate) VALUES (:token, :userId, :creationDate)")
					.SetParameter("token", token)
					.SetParameter("userId", userId)
					.SetParameter("creationDate", CALVILIO.Common.System.SystemTime.NowTruncToSeconds())
					.ExecuteUpdate();
			}
		}

		public void Unregister(string token)
		{
			CALVILIO.Common.DBC.Check.Require(!string.IsNullOrEmpty(token), "El token != null");

			logger.DebugFormat("Borrando token de notificación: {0}", token);

			UnitOfWork.CurrentSession.CreateSQLQuery(
				"DELETE FROM PushNotificationToken WHERE Token = :token")
				.SetParameter("token", token)
				.ExecuteUpdate();
		}

		public void Push(int[] userIds, PushNotification notification)
		{
			// Sending runs on a thread-pool thread and the caller gets no result; failures are
			// only logged.
			ThreadPool.QueueUserWorkItem(_ =>
			{
				try
				{
					// A new unit of work is opened because the caller's session is not available
					// on the pool thread; Unregister calls during sending use this session.
					using (UnitOfWork.Start())
					using (var tx = UnitOfWork.Current.BeginTransaction())
					{
						var deviceTokens = UnitOfWork.CurrentSession.CreateSQLQuery(
								"SELECT Token FROM PushNotificationToken WHERE UserId in (:userIds)")
							.SetParameterList("userIds", userIds)
							.List<string>();

						// One auth token is generated for the whole batch and reused for every
						// device.
						var authToken = this.authTokenGenerator.Generate();

						// Each device send catches its own errors, so one failing device does not
						// stop the rest.
						deviceTokens.Each(deviceToken => SendNotification(notification, authToken, deviceToken));

						// Committing keeps the token deletions made for rejected devices.
						tx.Commit();
					}
				}
				catch (Exception ex)
				{
					logger.Warn("No se han podido enviar las notificaciónes", ex);
				}
			});
		}

		private void SendNotification(PushNotification notification, string authToken, string deviceToken)
		{
			try
			{
				// Request and response are disposed when the send finishes; Send is synchronous
				// and blocks this pool thread.
				using var req = BuildRequest(notification, authToken, deviceToken);
				using var res = httpClient.Send(req);
				HandleResponse(res, deviceToken);
			}
			catch (Exception ex)
			{
				logger.Warn("No se ha podido enviar la notificación para el dispositivo: {0}".F(deviceToken), ex);
			}
		}

		private HttpRequestMessage BuildRequest(PushNotification notification, string authToken, string deviceToken)
		{
			var url = "https://fcm.googleapis.com/v1/projects/your-firebase-project-id/messages:send";

			// The body is a JSON object whose message holds the device token and the notification
			// object as it serialises.
			var data = JsonConvert.SerializeObject(new
			{
				message = new
				{
					token = deviceToken,

					notification = notification
				}
			});

			var req = new HttpRequestMessage(HttpMethod.Post, url)
			{
				Headers = { Authorization = new AuthenticationHeaderValue("Bearer", authToken) },
				Content = new StringContent(data, Encoding.UTF8, "application/json")
			};

			return req;
		}

		private void HandleResponse(HttpResponseMessage res, string deviceToken)
		{
			// The whole response body is read and logged at debug level, whatever the status.
			using var stream = res.Content.ReadAsStream();
			using var sr = new StreamReader(stream);

			var response = sr.ReadToEnd();

			logger.DebugFormat("Resultado de notificación: {0}", response);

			//Necesitamos gestionar los tokens erróneos
			//  https://firebase.google.com/docs/cloud-messaging/manage-tokens?hl=es-419#detect-invalid-token-responses-from-the-fcm-backend
			
			var code = (int)res.StatusCode;
			// A 400 or 404 answer is treated as a bad device token and the token is deleted; any
			// other non-success code throws, and SendNotification catches and logs it.
			if (code == 400 || code == 404)
			{
				logger.WarnFormat("Error en la notificación: {0}", response);
				Unregister(deviceToken);
			}
			else
			{
				res.EnsureSuccessStatusCode();
			}
		}
	}
}
