/*
 * Posts an invoice, sales order or delivery note as indented JSON to the submit URL in the server
 * settings. It reads the JSON reply's Status field: an accepted reply returns its additional data
 * and print data. A rejection, an unknown status, a non-success HTTP status and a transport
 * failure all end as a DomainException. Every instance shares one static HttpClient.
 */
using System;
using System.Net.Http;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Common.Documents;
using CALVILIO.POS.Common.Exceptions;
using CALVILIO.POS.Common.Localization;
using CALVILIO.POS.Domain.Documents;
using CALVILIO.POS.Infrastructure.Configuration;
using CALVILIO.POS.Infrastructure.Http;
using CALVILIO.POS.Infrastructure.System;
using CALVILIO.POS.Server.IntegrationServices.Impl;
using log4net;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using CALVILIO.POS.Domain.Ordering;
using CALVILIO.POS.Server.Extensions;

namespace CALVILIO.POS.Server.Services.Impl
{
	public class DocumentExternalInfoAPI : IDocumentExternalInfoAPI
	{
		// se reutilizan las instancias del httpClient
		private static readonly HttpClient httpClient = HttpClientFactory.Create(x => x.Timeout = TimeSpan.FromMilliseconds(REQUEST_TIMEOUT_MS), null);
		/// <summary>
		/// The timeout of 120000 ms is two minutes. It is set once on the shared client, so it
		/// applies to every submit.
		/// </summary>
		private const int REQUEST_TIMEOUT_MS = 120000;
		private const string SUBMIT_RESULT_STATUS_FIELD = "Status";
		private const string SUBMIT_RESULT_STATUS_ACCEPTED = "accepted";
		private const string SUBMIT_RESULT_STATUS_REJECTED = "rejected";
		private const string SUBMIT_RESULT_PRINTDATA_FIELD = "PrintData";
		private const string SUBMIT_RESULT_ADDITIONALDATA_FIELD = "AdditionalData";
		private const string SUBMIT_RESULT_REJECTREASON_FIELD = "RejectReason";
		private readonly IObjectPersister<ServerSettings> settingsPersister;
		private readonly ISystemEnvironment environment;
		private readonly ILog log;
		private readonly ITelemetry telemetry;

		public DocumentExternalInfoAPI(IObjectPersister<ServerSettings> settingsPersister, ISystemEnvironment environment, ILog log, ITelemetry telemetry)
		{
			this.environment = environment;
			this.log = log;
			this.telemetry = telemetry;
			this.settingsPersister = settingsPersister;
		}

		public DocumentExternalInfoInvoiceSubmitResult Submit(DocumentExternalInfoAction action, IHaveExternalInfo document)
		{
			var watchDog = System.Diagnostics.Stopwatch.StartNew();
			// The settings are loaded on every call, so a changed URL takes effect on the next
			// submit. This load and GetModel run outside the try, so their exceptions are not
			// wrapped.
			string submitUrl = settingsPersister.Load().DocumentExternalInfoSubmitUrl;
			string payload = GetModel(action, document).Serialize().ToString(Formatting.Indented);
			// Starts empty so the HttpRequestException handler can append whatever body was read,
			// or nothing.
			string response = "";
			try
			{
				using (var request = new HttpRequestMessage(HttpMethod.Post, submitUrl))
				{
					request.Content = new StringContent(payload, System.Text.Encoding.UTF8, "application/json");
					request.Headers.Accept.Add(new System.Net.Http.Headers.MediaTypeWithQualityHeaderValue("application/json"));
					request.Headers.TryAddWithoutValidation("Agora-Version", environment.ApplicationVersion);
					log.DebugFormat("Subiendo a sistema externo '{0}' documento:\r\n{1}", submitUrl, payload);

					using (HttpResponseMessage httpResponse = httpClient.Send(request))
					{
						// The body is read before EnsureSuccessStatusCode, so the body of a
						// failing response is still captured for the error message.
						using (var responseStream = httpResponse.Content.ReadAsStream())
						using (var responseReader = new System.IO.StreamReader(responseStream, detectEncodingFromByteOrderMarks: true))
						{
							response = responseReader.ReadToEnd();
						}
						httpResponse.EnsureSuccessStatusCode();
						var result = JsonConvert.DeserializeObject<JObject>(response);
						string status = (string)result[SUBMIT_RESULT_STATUS_FIELD];
						// Telemetry is recorded for every parsed reply, before the status is
						// judged.
						telemetry.DocumentExternallySubmitted(submitUrl, action, document.DocumentType, status, watchDog.ElapsedMilliseconds);
						if (string.Equals(status, SUBMIT_RESULT_STATUS_REJECTED, StringComparison.InvariantCultureIgnoreCase))
							throw new DomainException((string)result[SUBMIT_RESULT_REJECTREASON_FIELD]);
						if (string.Equals(status, SUBMIT_RESULT_STATUS_ACCEPTED, StringComparison.InvariantCultureIgnoreCase))
							return new DocumentExternalInfoInvoiceSubmitResult((string)result[SUBMIT_RESULT_ADDITIONALDATA_FIELD], (string)result[SUBMIT_RESULT_PRINTDATA_FIELD]);
						// A Status that is missing or holds any other value ends up here.
						throw new DomainException("Estado desconocido: {0}".F(status));
					}
				}
			}
			catch (DomainException)
			{
				// Rejections and unknown statuses pass through unchanged instead of being reported
				// as connection failures.
				throw;
			}
			catch (HttpRequestException ex)
			{
				log.Warn("No se puede conectar con el sistema externo al crear documento", ex);
				throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CONNECT_TO_EXTERNA_DOCUMENT_INFO_SYSTEM, $"HTTP (${ex.StatusCode()}). {ex.Message}.\r\n{response}"));
			}
			catch (Exception ex)
			{
				log.Warn("No se puede conectar con el sistema externo al crear documento", ex);
				// Other failures, such as an unparsable reply, are wrapped with their message and
				// kept as the inner exception.
				throw new DomainException(Localize.Text(Res.Msg.MSG_CANNOT_CONNECT_TO_EXTERNA_DOCUMENT_INFO_SYSTEM, ex.Message), ex);
			}
		}

		/// <summary>
		/// The casts rely on the document's runtime type matching its DocumentType.
		/// </summary>
		private static object GetModel(DocumentExternalInfoAction action, IHaveExternalInfo document)
		{
			if (document.DocumentType.IsInvoice()) return new { Action = action, Invoice = ((Invoice)document).ToModel() };
			if (document.DocumentType == DocumentType.SalesOrder) return new { Action = action, SalesOrder = ((SalesOrder)document).ToModel() };
			if (document.DocumentType == DocumentType.DeliveryNote) return new { Action = action, DeliveryNote = ((DeliveryNote)document).ToModel() };
			throw new ArgumentException($"No se puede enivar a un API Externo el tipo de documento {document.DocumentType}");
		}
	}
}
