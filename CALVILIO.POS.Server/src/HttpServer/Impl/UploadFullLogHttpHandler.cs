/*
 * Accepts a whole client log as one JSON string and saves it as client.<id>.native.log.txt in a
 * fixed folder under the user's roaming ApplicationData. It overwrites any earlier upload for that
 * id. It shares the CORS and OPTIONS handling and the id check of LogHttpHandler, and any failure
 * ends in a 500 with the exception message.
 */
using System;
using System.IO;
using CALVILIO.POS.Infrastructure.Http;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.HttpServer.Impl;

public class UploadFullLogHttpHandler  : HttpHandler
{
	protected override void Process()
	{
		base.Cacheable = false;
		try
		{
			this.AddCorsHeaders();
			if (!this.IsOptionsRequest())
			{
				using (base.Request.InputStream)
				{
					using StreamReader streamReader = new StreamReader(base.Request.InputStream);
					LogContent logContent = JsonConvert.DeserializeObject<LogContent>(
						streamReader.ReadToEnd(), new JsonSerializerSettings()
						{
							DateTimeZoneHandling = DateTimeZoneHandling.Local
						});
					// The shared check allows only digits with an optional kds- prefix, so the
					// file name cannot contain path separators.
					LogHttpHandler.AssertLogIdIsValid(logContent.LogId);
					string fileName = "client." + logContent.LogId +".native.log.txt";
					var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), @"CALVILIO Microelectronics\Agora", fileName);
					// Throws if the folder does not exist, which surfaces as the 500 below.
					File.WriteAllText(path, logContent.Content);
					ReturnResponse(string.Empty, string.Empty);
				}
			}
		}
		catch (Exception ex)
		{
			base.Log.Warn("Error al procesar la petición a la Url: " + base.Request.Url.LocalPath, ex);
			ReturnInternalServerError(ex.Message);
		}
	}

	private void AddCorsHeaders()
	{
		base.Response.AddHeader("Access-Control-Allow-Origin", "*");
		base.Response.AddHeader("Access-Control-Allow-Headers", "content-type, accept");
	}

	private bool IsOptionsRequest()
	{
		if (base.Request.HttpMethod == "OPTIONS")
		{
			ReturnResponse(string.Empty, string.Empty);
			return true;
		}
		return false;
	}

	private class LogContent
	{
		public string LogId { get; set; }

		public string Content { get; set; }
	}
}
