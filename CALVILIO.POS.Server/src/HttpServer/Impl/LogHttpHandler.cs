/*
 * Receives batches of log lines that browser clients post as JSON and writes each batch into a
 * per-client log4net file. Process parses the body and checks the id. Then, under a per-id lock,
 * it gets or builds the client's logger and passes every line to Write. GetLogger creates an
 * appender only the first time an id is seen, cloning the settings of the root appender named
 * RollingFileAppender, so log4net.config must define that appender. Write passes each line's own
 * timestamp through a thread property that the appender's layout prints.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CALVILIO.Common.Extensions;
using CALVILIO.POS.Common;
using CALVILIO.POS.Infrastructure.Http;
using log4net;
using log4net.Appender;
using log4net.Core;
using log4net.Layout;
using log4net.Repository.Hierarchy;
using Newtonsoft.Json;

namespace CALVILIO.POS.Server.HttpServer.Impl
{
	public class LogHttpHandler : HttpHandler
	{
		/// <summary>
		/// Holds one lock object per log id, made by the factory on first lookup, so requests for
		/// different clients don't block each other.
		/// </summary>
		private static readonly AutoDictionary<string, object> locks = new AutoDictionary<string, object>((string id) => new object());

		public static void AssertLogIdIsValid(string logId)
		{
			// Accepts only digits with an optional kds- prefix: 42 and kds-42 pass, while kds- or
			// ../42 throw. Callers build file names from this id.
			if (!Regex.IsMatch(logId, "^(kds-)?\\d+$"))
			{
				throw new InvalidOperationException("Invalid logId.");
			}
		}

		protected override void Process()
		{
			ILog log;
			base.Cacheable = false;
			try
			{
				// Headers are added before the OPTIONS check so the preflight reply carries them
				// too.
				AddCorsHeaders();
				if (!IsOptionsRequest())
				{
					using (base.Request.InputStream)
					{
						using StreamReader streamReader = new StreamReader(base.Request.InputStream);
						LogContent logContent = JsonConvert.DeserializeObject<LogContent>(streamReader.ReadToEnd(), new JsonSerializerSettings
						{
							DateTimeZoneHandling = DateTimeZoneHandling.Local
						});
						AssertLogIdIsValid(logContent.LogId);
						// Serializes the appender check-and-add and the line writes for one id, so
						// two concurrent requests can't both add an appender or interleave their
						// lines.
						lock (locks[logContent.LogId])
						{
							log = GetLogger(logContent.LogId);
							logContent.Lines.Each(delegate (LogLine line)
							{
								Write(log, line);
							});
						}
						ReturnResponse(string.Empty, string.Empty);
					}
				}
			}
			catch (Exception ex)
			{
				base.Log.Warn("Error al procesar la petición a la Url: " + base.Request.Url.LocalPath, ex);
				// Any failure ends in a 500 with the exception message, including bad JSON, an
				// invalid id, an unsupported level or a missing default appender. Lines written
				// before the failure stay in the file.
				ReturnInternalServerError(ex.Message);
			}
		}

		private ILog GetLogger(string logId)
		{
			string logName = "client." + logId;
			ILog log = LogManager.GetLogger(logName);
			// The appender carries the logger's name, so this finds it once it has been added; for
			// example, id kds-7 gives logger and appender client.kds-7.
			if (!((Logger)log.Logger).Appenders.Cast<IAppender>().Any((IAppender x) => x.Name == logName))
			{
				AddAppender(log);
			}
			((Logger)log.Logger).Level = log4net.Core.Level.Debug;
			return log;
		}

		private void AddAppender(ILog log)
		{
			string name = log.Logger.Name;
			RollingFileAppender defaultRollingAppender = GetDefaultRollingAppender();
			PatternLayout patternLayout = new PatternLayout
			{
				ConversionPattern = "%property{customDate} : %-5level : %message%newline"
			};
			patternLayout.ActivateOptions();
			// Copies the rolling, size, backup and encoding settings of the default appender but
			// writes to the logger name plus .log.txt in the same folder, for example
			// client.kds-7.log.txt.
			RollingFileAppender appender = new RollingFileAppender
			{
				DatePattern = defaultRollingAppender.DatePattern,
				CountDirection = defaultRollingAppender.CountDirection,
				File = Path.Combine(Path.GetDirectoryName(defaultRollingAppender.File), name + ".log.txt"),
				Layout = patternLayout,
				AppendToFile = defaultRollingAppender.AppendToFile,
				RollingStyle = defaultRollingAppender.RollingStyle,
				MaxSizeRollBackups = defaultRollingAppender.MaxSizeRollBackups,
				MaximumFileSize = defaultRollingAppender.MaximumFileSize,
				Encoding = defaultRollingAppender.Encoding,
				Name = name
			};
			appender.ActivateOptions();
			((Logger)log.Logger).AddAppender(appender);
		}

		private RollingFileAppender GetDefaultRollingAppender()
		{
			foreach (IAppender appender in ((Hierarchy)log4net.LogManager.GetRepository()).Root.Appenders)
			{
				if (appender.Name == "RollingFileAppender" && appender is RollingFileAppender result)
				{
					return result;
				}
			}
			throw new ArgumentException("Es necesario configurar un RollingFileAppender con nombre 'RollingFileAppender' en log4net.config");
		}

		private void Write(ILog log, LogLine line)
		{
			// The layout prints this property instead of the server's event time, so each line
			// keeps the client's timestamp; a time of 14:03:07.25 prints as 14:03:07,250 after the
			// day. It is set on the current thread just before each write.
			ThreadContext.Properties["customDate"] = line.Date.ToString("dd/MM/yyyy HH:mm:ss,fff");
			switch (line.Level)
			{
			case LogLevel.Debug:
				log.Debug(line.Message);
				break;
			case LogLevel.Info:
				log.Info(line.Message);
				break;
			case LogLevel.Warn:
				log.Warn(line.Message);
				break;
			case LogLevel.Error:
				log.Error(line.Message);
				break;
			case LogLevel.Fatal:
				log.Fatal(line.Message);
				break;
			default:
				throw new ArgumentException($"El nivel de log {line.Level} no está soportado");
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

		private class LogLine
		{
			public DateTime Date { get; set; }

			public LogLevel Level { get; set; }

			public string Message { get; set; }
		}

		private class LogContent
		{
			public string LogId { get; set; }

			public LogLine[] Lines { get; set; }
		}

		private enum LogLevel
		{
			Debug = 0,
			Info = 1,
			Warn = 2,
			Error = 3,
			Fatal = 4
		}
	}
}
