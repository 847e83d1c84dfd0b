using System;
using System.IO;
using CALVILIO.POS.Infrastructure.Configuration.Impl;
using CALVILIO.POS.Infrastructure.System.Impl;

namespace CALVILIO.POS.Server
{
	/// <summary>
	/// Server start-up arguments. With none, both files keep their store defaults and the server
	/// runs as a service; any token not listed below throws.
	/// </summary>
	public class CommandLineArgs
	{
		public const string HIBERNATE_FILE = "--hibernate-file";
		public const string SERVER_SETTINGS_FILE = "--server-settings-file";
		public const string DEBUG = "--debug";
		public const string VERBOSE = "--verbose";

		public CommandLineArgs(string[] args)
		{
			var systemEnvironment = new SystemEnvironment();
			this.SettingsFile = ServerSettingsStore.DefaultSettingsFile;
			this.HibernateFile = HibernateSettingsStore.DefaultNHibernateConfigurationFile;

			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case HIBERNATE_FILE:
						// Resolved against the application folder; a rooted value replaces it.
						this.HibernateFile = Path.Combine(systemEnvironment.ApplicationLocation, args[i + 1]);
						i++;
						break;

					case SERVER_SETTINGS_FILE:
						this.SettingsFile = Path.Combine(systemEnvironment.ApplicationLocation, args[i + 1]);
						i++;
						break;

					case DEBUG:
						this.IsDebug = true;
						break;

					case VERBOSE:
						this.ShowVerbose = true;
						break;

					default:
						throw new ArgumentException($"Parámetro desconocido {args[i]}");
				}
			}
		}

		public string SettingsFile { get; private set; }
		public string HibernateFile { get; private set; }

		/// <summary>
		/// Console run: logs also go to the console, and the administrator and functionality
		/// checks are skipped.
		/// </summary>
		public bool IsDebug { get; private set; }

		/// <summary>
		/// With IsDebug, lowers the log level to Debug.
		/// </summary>
		public bool ShowVerbose { get; private set; }
	}
}
